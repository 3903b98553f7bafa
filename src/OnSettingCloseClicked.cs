/*
 * Hides the settings panel and its dimming layer, keeping input blocked for 0.3 seconds.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSettingCloseClicked : Command
{
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.dimming.Hide();
        ui.settingUI.Hide();
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
