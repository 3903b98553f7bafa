/*
 * Toggles sound, pausing the audio listener whenever sound is off, then saves and refreshes the
 * settings text to show the new state.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSettingSoundClicked : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData.sound = !dataManager.playerData.sound;
        AudioListener.pause = !dataManager.playerData.sound;
        dataManager.SaveData();
        ui.settingUI.ResetText();
    }
}
