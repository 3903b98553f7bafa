/*
 * Enters the save-life phase after a failed move. It cancels pending timers, marks the save-life
 * as used and resets speed, shows its UI, sets the current and next blocks Active, and unblocks
 * input after 0.3 s.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoShowSaveLife : Command {

	public GameController gameController;
	public UI ui;
	public BlockHolder blockHolder;

	public override void Execute(eDriven.Core.Events.Event evt) {
		DelayedCaller.KillEvery ();

		gameController.CurrentPhase = GamePhase.SaveLife;
		gameController.SaveLifeUsed = true;
		gameController.ResetSpeed ();
		ui.saveLifeUI.Show ();

		blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
		blockHolder.NextBlock.currentStatus = BlockStatus.Active;

		// Queued after KillEvery; scheduled before it, this unblock would be cancelled and the UI
		// would stay blocked.
		DelayedCaller.DelayedCall (0.3f, ui.DisBlock);
	}
}
