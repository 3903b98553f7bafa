/*
 * Handles an insert attempt, but only in the Waiting phase: it checks whether the current block
 * fits the next one, switches to Inserting and dispatches a success, challenge-success or failure
 * event.
 */
using GaldaBex.MVC;
using UnityEngine;

public class DoInsertBlock : Command {
    public GameController gameController;
    public DataManager dataManager;
    public BlockHolder blockHolder;

    public override void Execute(eDriven.Core.Events.Event evt) {

        //phase in Waiting
        if (gameController.CurrentPhase != GamePhase.Waiting) {
            return;
        }

        // The tolerance grows with the spacing between blocks; a spacing of 2.3 gives 2.3 / 23 +
        // 0.1 = 0.2.
        float succeedUplimit = blockHolder.DistanceBetweenBlocks / 23f + 0.1f;
        bool isSucceed = blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, dataManager.gamePlayData.fitThreshold,succeedUplimit);
        // In the tutorial at score 1, a miss is ignored and the phase stays Waiting, so the player
        // can try again.
        if (dataManager.playerData.tutorialPlayed==false && gameController.CurrentScore==1 && isSucceed == false) {
            return;
        }

        gameController.CurrentPhase = GamePhase.Inserting;
        if (!gameController.dataManager.playerData.tutorialPlayed) {
            gameController.gameSpeed = 1.0f;
            gameController.ui.tutorialUI.StopTapGuide();
        }
        if (isSucceed) {
                        

            // The insert that reaches challengeScore wins; with a challengeScore of 10, this fires
            // at a score of 9.
            if(dataManager.gamePlayData.gamePlayMode==GamePlayData.GamePlayMode.Challenge && gameController.CurrentScore==dataManager.gamePlayData.challengeScore - 1) {
                CommandManager.DispatchEvent(new GamePlayEvent("OnChallengeSucceed"));
            } else {
                CommandManager.DispatchEvent(new GamePlayEvent("OnInsertSucceed"));
            }

        } else {
            CommandManager.DispatchEvent(new GamePlayEvent("OnInsertFailed"));
        }
    }
}
