/*
 * Resumes a round after a saved life: it hides the save-life screen, blocks input, eases the
 * current block back to local y 0 and sets both blocks active again.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoContinueGame : Command {
    public UI ui;
    public SoundEffector soundEffector;
    public BlockHolder blockHolder;
    public GameController gameController;

    public override void Execute(eDriven.Core.Events.Event evt) {
        GameAnalytics.NewDesignEvent("SaveLife:Ads");
        DelayedCaller.KillEvery();
        ui.Block();
        ui.saveLifeUI.Hide();
        gameController.ResetSpeed();

        blockHolder.CurrentBlock.transform.DOLocalMoveY(0, 0.5f).SetEase(Ease.InOutSine);
        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
        blockHolder.NextBlock.currentStatus = BlockStatus.Active;

        // The 0.5 s delay matches the tween, so the Waiting phase that DoInsertBlock needs comes
        // back only once the block has settled.
        DelayedCaller.DelayedCall(0.5f, delegate () {
            gameController.CurrentPhase = GamePhase.Waiting;
            ui.DisBlock();
        }, false, false);
    }
}
