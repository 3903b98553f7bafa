/*
 * Starts a game from home after a rewarded video. Input is blocked, and after 0.2 seconds the game
 * pauses, the ad callbacks are set and the video is shown.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnHomeWatchadClicked : Command
{
    public GameController gameController;
    public ADSManager adsManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        DelayedCaller.DelayedCall(0.2f, () =>
        {
            GameController.Instance.Pause();

            // A failed ad unblocks input and resumes the game; a successful ad resumes and starts
            // the game without unblocking input here.
            adsManager.OnAdsFailed = () =>
            {
                ui.DisBlock();
                GameController.Instance.Resume();
            };
            adsManager.OnAdsSucceed = () =>
            {
                GameController.Instance.Resume();
                CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.DoStartGame));
            };
            adsManager.ShowRewardedVideo();
        });
    }
}
