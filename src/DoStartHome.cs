/*
 * Shows the home screen. It cancels timers, sets the Home phase, blocks input, and raises and
 * gathers the theme blocks. It sets the music to 0.4 volume and requests a banner unless ads were
 * removed. Which home UI appears depends on challenge progress, and each path queues its own
 * delayed unblock.
 */
using UnityEngine;
using DG.Tweening;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoStartHome : Command {

	public GameController gameController;
	public DataManager dataManager;
	public ADSManager adsManager;
	public UI ui;
	public SnapFitCamera snapFitCamera;
	public BlockHolder blockHolder;
	public SoundEffector soundEffector;
	public BGMPlayer bgmPlayer;

	public override void Execute(eDriven.Core.Events.Event evt) {
		DelayedCaller.KillEvery ();
		gameController.CurrentPhase = GamePhase.Home;
		ui.Block ();

		// Stops any tween still on the holder so the 0.7 s rise to 4.7 starts cleanly.
		DOTween.Kill (blockHolder.defaultBlockHolder.transform);
		blockHolder.defaultBlockHolder.transform.DOLocalMoveY (4.7f, 0.7f).SetEase (Ease.InOutSine);
		blockHolder.defaultBlockHolder.GatherBlocks (0.5f);

		bgmPlayer.Fade (0.4f, 0.5f);
		ui.coinUI.Show ();
		ui.underBannerUI.ShowShareNoReward ();

		if (!dataManager.playerData.noads) {
			CommandManager.DispatchEvent(new GamePlayEvent("DoShowBanner"));
		}
		if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Challenge) {
			// The challenge reward is due only when ChallengeScore equals the number of challenge
			// slots and it has not been granted yet.
			if (dataManager.playerData.ChallengeScore == dataManager.playerData.challengeCompleted.Length) {
				if (!dataManager.playerData.challengeRewarded) {
					// Opens the home carousel on the challenge theme and keeps the UI blocked for
					// a full second while the reward is applied.
					ui.homeUI.Show (dataManager.ChallengeThemeIndex, dataManager.themeDatas.Length);
					DelayedCaller.DelayedCall (0.5f, delegate () {
						// Sets the flag first so a later visit home takes the plain path instead
						// of granting the theme again.
						dataManager.playerData.challengeRewarded = true;
						dataManager.playerData.currentThemeIndex = dataManager.ChallengeThemeIndex;
						CommandManager.DispatchEvent (new GamePlayEvent ("OnThemePurchased", gameController.CurrentTheme));
					});
					DelayedCaller.DelayedCall (1f, delegate() {
						ui.DisBlock ();
					});
				} else {
					ui.homeUI.Show (dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
					ui.challengeUI.Show ();
					DelayedCaller.DelayedCall (0.3f, delegate() {
						ui.DisBlock ();
					});
				}
			} else {
				ui.homeUI.Show (dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
				ui.challengeUI.Show ();
				DelayedCaller.DelayedCall (0.3f, delegate() {
					ui.DisBlock ();
				});
			}
		} else {
			ui.homeUI.Show (dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
			DelayedCaller.DelayedCall (0.3f, delegate() {
				ui.DisBlock ();
			});
		}
	}
}
