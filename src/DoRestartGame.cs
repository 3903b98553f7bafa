/*
 * Returns the game to the home screen. It cancels pending delayed calls, sets the Home phase,
 * hides the square banner, and fades out and blocks the UI. After the 0.5 s fade it resumes the
 * game, dispatches "DoResetGame", rebuilds the home blocks at the home UI's selected index, then
 * snaps the camera home, fades back in and hands off to "DoStartHome".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoRestartGame : Command {
	public GameController gameController;
	public DataManager dataManager;
	public UI ui;
	public SnapFitCamera snapFitCamera;
	public BlockHolder blockHolder;
	public BackGround backGround;
	public ADSManager adsManager;

	public override void Execute(eDriven.Core.Events.Event evt) {
		StartCoroutine (ExecuteCoroutine ());
	}

	private IEnumerator ExecuteCoroutine() {
		DelayedCaller.KillEvery ();

		gameController.CurrentPhase = GamePhase.Home;
		adsManager.HideSquareBanner ();
		ui.FadeOut (0.5f);
		ui.Block ();
		yield return new WaitForSeconds (0.5f);

		// Resuming here undoes any pause left from an interstitial or pause screen before the
		// reset runs.
		GameController.Instance.Resume();
		CommandManager.DispatchEvent (new GamePlayEvent ("DoResetGame"));
		blockHolder.CreateHomeBlocks (dataManager.themeDatas);
		blockHolder.defaultBlockHolder.MoveToImmediately (ui.homeUI.Index);
		yield return new WaitForSeconds (0.1f);

		snapFitCamera.MoveToHome (0f);
		ui.FadeIn (0.5f);
		// Puts the holder at the raised home height immediately; DoStartHome animates to the same
		// 4.7 value, so that tween starts at rest.
		blockHolder.defaultBlockHolder.transform.SetLocalY (4.7f);
		CommandManager.DispatchEvent (new GamePlayEvent ("DoStartHome"));
	}

}
