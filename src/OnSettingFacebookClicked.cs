/*
 * Opens the configured Facebook link 0.2 seconds after the click, with input blocked from the
 * click until 0.3 seconds have passed.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSettingFacebookClicked : Command
{
    public UI ui;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();

        DelayedCaller.DelayedCall(0.2f, () =>
        {
            Application.OpenURL(dataManager.configurationData.facebookLink);
        });

        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);

    }
}
