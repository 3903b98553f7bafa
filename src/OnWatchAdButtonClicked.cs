/*
 * Grants the configured reward coins after a rewarded video. Input is blocked, and after 0.2
 * seconds the game pauses and the ad callbacks are set before the video is shown.
 */
using GameAnalyticsSDK;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnWatchAdButtonClicked : Command
{
    public UI ui;
    public ADSManager adsManager;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GameController.Instance.ui.Block();
        DelayedCaller.DelayedCall(0.2f, () =>
        {
            GameController.Instance.Pause();

            // A successful ad hides the watch-ad panel and dispatches the coin grant. It records
            // the ad as played and resets the ad count before saving, then resumes the game and
            // unblocks input.
            adsManager.OnAdsSucceed = () =>
            {
                GameAnalytics.NewDesignEvent("Ads:RewardAds", dataManager.configurationData.rewardAdCoin);
                ui.Block();
                ui.watchAdUI.Hide();
                CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnCoinReceived, dataManager.configurationData.rewardAdCoin));
                DelayedCaller.DelayedCall(0.5f, ui.DisBlock);

                dataManager.playerData.adsPlayed = true;
                dataManager.playerData.adsCount = 0;
                dataManager.SaveData();

                GameController.Instance.Resume();
                GameController.Instance.ui.DisBlock();
            };

            // A failed ad hides the panel and the dimming layer and resumes the game without any
            // reward.
            adsManager.OnAdsFailed = () =>
            {
                ui.popupDimming.Hide();
                ui.watchAdUI.Hide();
                GameController.Instance.Resume();
                GameController.Instance.ui.DisBlock();
            };

            adsManager.ShowRewardedVideo();
        });
    }
}
