/*
 * Shows the dimming layer and the settings panel from home, with input blocked for 0.3 seconds
 * meanwhile.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnHomeSettingClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.dimming.Show();
        ui.settingUI.Show();
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
