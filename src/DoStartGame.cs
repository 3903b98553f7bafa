/*
 * Starts a round from the home screen. Execute chooses the play data from the event, falling back
 * to the normal-mode data, before the coroutine reads it. The coroutine resets that data, saves
 * the chosen theme, swaps the home blocks for the round's initial blocks, and attaches the first
 * creature. After 0.25 s it clears the home blocks and tweens the tower, background and camera
 * into play position. One second later it shows the play HUD and switches to Waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoStartGame : Command {
	public GameController gameController;
	public DataManager dataManager;
	public UI ui;
	public SnapFitCamera snapFitCamera;
	public BlockHolder blockHolder;
	public SoundEffector soundEffector;
	public BackGround background;
	public CreatureManager creatureManager;
	public CreatureHolder creatureHolder;
	public BGMPlayer bgmPlayer;

	public override void Execute(eDriven.Core.Events.Event evt) {
		GamePlayEvent e = evt as GamePlayEvent;
		if (e.gamePlayData != null) {
			// Must happen before the coroutine starts, because analytics and Reset there use
			// dataManager.gamePlayData.
			dataManager.gamePlayData = e.gamePlayData;
		} else {
			dataManager.gamePlayData = dataManager.normalGamePlayData;
		}
		StartCoroutine (ExecuteCoroutine ());
	}

	public IEnumerator ExecuteCoroutine() {
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);

		GameAnalytics.NewDesignEvent ("ThemePlay:" + gameController.CurrentTheme.ID);

		DelayedCaller.KillEvery ();
		dataManager.gamePlayData.Reset ();
		gameController.CurrentPhase = GamePhase.Starting;
		soundEffector.PlaySound ("Start");
		ui.Block ();
		ui.underBannerUI.Hide ();
		ui.challengeUI.Hide ();
		// Persists the theme picked on the home screen so it is reselected on the next launch.
		dataManager.playerData.currentThemeIndex = ui.homeUI.Index;
		dataManager.SaveData ();

		blockHolder.defaultBlockHolder.SpreadBlocks (0.5f);
		blockHolder.CreateInitialBlocks (gameController.CurrentTheme);
		blockHolder.CurrentBlock.transform.DOLocalMoveX (0f, 0.25f);
		blockHolder.CurrentBlock.Rotation = 0f;

		creatureHolder.Target = blockHolder.CurrentBlock;
		creatureHolder.AddCreature (blockHolder.CurrentBlock.creature);

		gameController.StartGame ();
		yield return new WaitForSeconds (0.25f);

		// The 0.25 s wait lets the spread and the current block's move to x 0 play before the home
		// blocks are destroyed.
		blockHolder.defaultBlockHolder.DestroyBlocks ();
		bgmPlayer.Fade (1f, 0.5f);
		// Kills the earlier X tween so it cannot fight the Y move that follows.
		DOTween.Kill (blockHolder.CurrentBlock.transform);
		// Lifts the current block to the first block format's location.
		blockHolder.CurrentBlock.transform.DOLocalMoveY (dataManager.blockFormatData.blockFormats [0].location, 0.5f).SetEase (Ease.InOutSine);
		DOTween.To (() => {return background.Y;}, x => {background.Y = x;}, background.Y - 0.7f, 1f).SetEase (Ease.InOutSine);

		ui.homeUI.Hide ();
		snapFitCamera.MoveToDefault ();
		yield return new WaitForSeconds (1f);

		blockHolder.GetBlock (0).creature.MakeHappy ();
		ui.coinUI.Show ();
		ui.playUI.bestScore.text = dataManager.playerData.bestScore.ToString ();
		ui.playUI.ShowBestScore ();
		ui.playUI.Show ();
		ui.DisBlock ();
		// Set last, after the one-second settle, so play input only starts once the HUD is shown.
		gameController.CurrentPhase = GamePhase.Waiting;
	}
}
