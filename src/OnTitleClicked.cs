/*
 * Plays the title press sequence, then starts either the home screen or the tutorial, depending on
 * whether the tutorial has been played.
 */
using UnityEngine;
using System.Collections;
using GaldaBex.MVC;
using DG.Tweening;
using GaldaBex.Utils;

public class OnTitleClicked : GaldaBex.MVC.Command
{
    // Dependencies
    public GameController gameController;
    public SnapFitCamera snapFitCamera;
    public DataManager dataManager;
    public UI ui;
    public SoundEffector soundEffector;
    public ADSManager adsManager;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public Method
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        DelayedCaller.KillEvery();

        // Input is blocked for the whole sequence, and this coroutine itself does not release it.
        ui.Block();
        ui.titleUI.PlayPressAnimation();
        yield return new WaitForSeconds(0.3f);

        soundEffector.PlaySound("Fit");
        soundEffector.PlayMelody(1);
        // With From, the fader jumps to 0.5 intensity and eases back to its current value over 0.3
        // seconds.
        DOTween.To( () => snapFitCamera.cameraFader.intensity, 
                    x => snapFitCamera.cameraFader.intensity = x, 0.5f, 0.3f).From().SetEase(Ease.InSine);
        // The 0.5-second wait lets the fade finish before the title hides and the next screen is
        // chosen.
        yield return new WaitForSeconds(0.500f);
        ui.titleUI.Hide();

        if(dataManager.playerData.tutorialPlayed)
            CommandManager.DispatchEvent(new GamePlayEvent("DoStartHome"));
        else
            CommandManager.DispatchEvent(new GamePlayEvent("DoStartTutorial"));
    }
}
