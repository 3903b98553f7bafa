/*
 * Handles a tap. While paused, it hides the pause screen and resumes; otherwise only the Waiting
 * phase reacts, by dispatching DoInsertBlock, and taps in every other phase are ignored.
 */
using UnityEngine;
using GaldaBex.MVC;

public class OnTapped : GaldaBex.MVC.Command
{
    public GameController gameController;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public Method
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // The pause check comes first, so a tap never inserts a block while the game is paused.
        if(gameController.IsPaused)
        {
            gameController.ui.pauseUI.Alpha = 0;
            gameController.Resume();
            return;
        }

        switch(gameController.CurrentPhase)
        {
            case GamePhase.Waiting :
                CommandManager.DispatchEvent(new GamePlayEvent("DoInsertBlock"));
                break;
        }
    }
}
