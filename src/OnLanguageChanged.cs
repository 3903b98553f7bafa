/*
 * Reports the newly chosen language to GameAnalytics as a design event, then refreshes all UI
 * text.
 */
using GameAnalyticsSDK;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnLanguageChanged : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeLanguage:" + dataManager.playerData.language);
        ui.ResetText();
    }
}
