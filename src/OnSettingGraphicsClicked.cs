/*
 * Steps the saved graphics quality one level per click in a loop: Best to Medium, Medium to Low,
 * and Low back to Best. Each step saves, refreshes the settings text, logs a GameAnalytics design
 * event and dispatches OnQualityChanged to apply the new level.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using GameAnalyticsSDK;

public class OnSettingGraphicsClicked : Command
{
    public UI ui;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Each branch returns early; without that, Low would become Best and then Medium within
        // one click, because the Best check comes later. A value matching none of the three
        // branches, such as Lower, is left unchanged.
        if (dataManager.playerData.quality == GameQuality.Low)
        {
            dataManager.playerData.quality = GameQuality.Best;
            dataManager.SaveData();
            ui.settingUI.ResetText();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnQualityChanged));
            return;
        }

        if (dataManager.playerData.quality == GameQuality.Medium)
        {
            dataManager.playerData.quality = GameQuality.Low;
            dataManager.SaveData();
            ui.settingUI.ResetText();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnQualityChanged));
            return;
        }

        if (dataManager.playerData.quality == GameQuality.Best)
        {
            dataManager.playerData.quality = GameQuality.Medium;
            dataManager.SaveData();
            ui.settingUI.ResetText();
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeQuality:" + dataManager.playerData.quality.ToString());
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnQualityChanged));
            return;
        }
    }
}
