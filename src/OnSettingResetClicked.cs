/*
 * Dispatches the player-data reset event and then quits the application straight away.
 */
using UnityEngine;
using GaldaBex.MVC;

 
public class OnSettingResetClicked : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.DoPlayerDataReset));
        Application.Quit();
    }
}
