/*
 * Continues the current run after a rewarded video. The callbacks are set first, and after a 0.2
 * second delay the game pauses and the ad is shown.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSavelifeWatchadClicked : Command
{
    public GameController gameController;
    public ADSManager adsManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();

        adsManager.OnAdsSucceed = () =>
        {
            GameController.Instance.Resume();
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.DoContinueGame));
        };
        // Only a failed ad unblocks input here; a successful ad resumes the game and dispatches
        // the continue event.
        adsManager.OnAdsFailed = () =>
        {
            ui.DisBlock();
            GameController.Instance.Resume();
        };

        DelayedCaller.DelayedCall(0.2f, () =>
        {
            GameController.Instance.Pause();
            adsManager.ShowRewardedVideo();
        });
    }
}
