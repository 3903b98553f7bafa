/*
 * Hides the language panel, reopens settings after half a second, and keeps input blocked until
 * 0.8 seconds have passed.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnLanguageCloseClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.languageUI.Hide();

        DelayedCaller.DelayedCall(0.5f, () =>
        {
            ui.settingUI.Show();
        });

        DelayedCaller.DelayedCall(0.8f, ui.DisBlock);
    }

}
