/*
 * Swaps the settings panel for the language panel: settings hides, the language panel shows after
 * 0.3 seconds, and input unblocks at 0.6 seconds.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSettingLanguageClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.settingUI.Hide();

        DelayedCaller.DelayedCall(0.3f, () =>
        {
            ui.languageUI.Show();
        });

        DelayedCaller.DelayedCall(0.6f, ui.DisBlock);
    }


}
