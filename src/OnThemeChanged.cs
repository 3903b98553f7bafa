/*
 * Applies a new theme carried by the event's themeData: the theme is stored as the current theme
 * and then applied to the background and the camera.
 */
using UnityEngine;
using GaldaBex.MVC;

public class OnThemeChanged : GaldaBex.MVC.Command
{
    // Dependencies
    public GameController gameController;
    public DataManager dataManager;
    public BackGround backGround;
    public SnapFitCamera snapFitCamera;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public Method
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent eventObject = evt as GamePlayEvent;
        // The theme is stored first because both ApplyTheme calls read it back from the game
        // controller.
        gameController.CurrentTheme = eventObject.themeData;
        backGround.ApplyTheme(gameController.CurrentTheme);
        snapFitCamera.ApplyTheme(gameController.CurrentTheme);
    }
}
