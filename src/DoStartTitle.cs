/*
 * Plays the title sequence at launch. It sets the Title phase, fades out and blocks the UI, and
 * starts the music fading up. A cross-promotion banner appears only with internet and no ad
 * removal. After 0.5 s it resets the game, builds the home blocks at the saved theme, and raises
 * them from y -2 to 0 over 5.5 s. It shows the title and fades in 0.1 s later, and unblocks input
 * at 0.6 s.
 */
using UnityEngine;
using DG.Tweening;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoStartTitle : Command {

	public GameController gameController;
	public DataManager dataManager;
	public UI ui;
	public SnapFitCamera snapFitCamera;
	public BlockHolder blockHolder;
	public BackGround backGround;
	public BGMPlayer bgmPlayer;
	public ADSManager adsManager;

	public override void Execute(eDriven.Core.Events.Event evt) {
		DelayedCaller.KillEvery ();
		gameController.CurrentPhase = GamePhase.Title;
		ui.FadeOut (0.5f);
		ui.Block ();
		bgmPlayer.Play ();
		bgmPlayer.Fade (1f, 1f);

		if (!dataManager.playerData.noads && gameController.IsInternetAvailable) {
			adsManager.ShowCrossPromotionBanner ();
		}

		// The 0.5 s delay matches FadeOut, so the scene is rebuilt behind a fully faded screen.
		DelayedCaller.DelayedCall (0.5f, delegate() {
			CommandManager.DispatchEvent (new GamePlayEvent ("DoResetGame"));

			backGround.fallSpeed = 0.0005f;

			blockHolder.CreateHomeBlocks(dataManager.themeDatas);
			blockHolder.defaultBlockHolder.MoveToImmediately (dataManager.playerData.currentThemeIndex);
			// Keeps the holder's X and starts it two units low.
			blockHolder.defaultBlockHolder.transform.localPosition = new Vector3(blockHolder.defaultBlockHolder.X, -2, 0);
			blockHolder.defaultBlockHolder.transform.DOLocalMoveY (0, 5.5f).SetEase (Ease.OutSine);

			snapFitCamera.MoveToHome (0f);

			// Nested calls count from this callback, so the title appears at 0.6 s and the unblock
			// comes at 1.1 s after Execute.
			DelayedCaller.DelayedCall(0.1f, delegate() {
				blockHolder.defaultBlockHolder.SpreadBlockByIndex (dataManager.playerData.currentThemeIndex, 0f);
				ui.titleUI.Show();
				ui.FadeIn (0.5f);
			});

			DelayedCaller.DelayedCall (0.6f, delegate() {
				ui.DisBlock ();
			});
		});
	}
}
