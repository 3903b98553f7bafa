/*
 * Ends a run. It reports coins and play time to analytics, sets the Result phase, hides the play
 * UIs, and after 0.2 s shows the result screen for the current mode. It updates the best score,
 * animates the background, the tower and the camera into the result pose, then adds the run's
 * coins and counters to player data and saves. After another 0.3 s it steps an ad cycle driven by
 * adsCount and finally unblocks the UI. The UI stays blocked for the whole sequence, so input
 * cannot reach the result screen mid-animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoShowResult : Command {
	public GameController gameController;
	public DataManager dataManager;
	public ADSManager adsManager;
	public SocialManager socialManager;
	public UI ui;
	public BlockHolder blockHolder;
	public SoundEffector soundEffector;
	public SnapFitCamera snapFitCamera;
	public BackGround background;
	public BGMPlayer bgmPlayer;

	public override void Execute(eDriven.Core.Events.Event evt) {
		StartCoroutine (ExecuteCoroutine ());
	}

	private IEnumerator ExecuteCoroutine() {
		GameAnalytics.NewResourceEvent (GAResourceFlowType.Source, "Coin", (int)gameController.EarnedCoin, "Game", "Coin");
		GameAnalytics.NewDesignEvent ("PlayTime", gameController.PlayedTime);

		// Cancels timers queued during play so none of them fire into the result screen.
		DelayedCaller.KillEvery ();

		gameController.CurrentPhase = GamePhase.Result;
		ui.Block ();
		ui.playUI.Hide ();
		ui.saveLifeUI.Hide ();
		yield return new WaitForSeconds (0.2f);

		// Cuts the music to silence with zero fade time.
		bgmPlayer.Fade (0f, 0f);

		Creature[] creatures = GameObject.FindObjectsOfType<Creature> ();
		switch (dataManager.gamePlayData.gamePlayMode) {
		case GamePlayData.GamePlayMode.Normal:
			// Buckets the score upward to the next multiple of ten: 37 → 3.7 → ceiling 4 →
			// "ScoreGroup:40"; 40 stays 40; 0 gives 0.
			GameAnalytics.NewDesignEvent ("ScoreGroup:" + (System.Math.Ceiling(((int)gameController.CurrentScore/10f))*10));
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
			// Receives the stored best before it is raised below, so the screen can compare
			// against the previous record.
			ui.resultUI.ShowNormalSucceed (dataManager.playerData.bestScore, gameController.CurrentScore);
			ui.coinUI.ShowResultCoin (gameController.EarnedCoin);
			socialManager.ReportBestscore(gameController.CurrentScore);
			foreach (Creature creature in creatures) {
				creature.MakeEnding ();
			}
			soundEffector.PlaySound ("ShowResult");
			soundEffector.PlaySound ("Cheers");
			break;
		case GamePlayData.GamePlayMode.Challenge:
			// A challenge only counts as won on an exact score match; going past the target is
			// treated the same as falling short.
			if (gameController.CurrentScore == dataManager.gamePlayData.challengeScore) {
				GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
				ui.resultUI.ShowChallengeSucceed (gameController.CurrentScore);
				foreach (Creature creature in creatures) {
					creature.MakeEnding ();
				}
				soundEffector.PlaySound ("ShowResult");
				soundEffector.PlaySound ("Cheers");
				// Marks the challenge slot selected by gamePlayModeIndex as done; DoStartHome
				// compares the completion tally against this array's length.
				dataManager.playerData.challengeCompleted [dataManager.gamePlayData.gamePlayModeIndex] = true;
			} else {
				GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
				ui.resultUI.ShowChallengeFailed (gameController.CurrentScore);
				foreach (Creature creature in creatures) {
					creature.MakeSad ();
				}
				soundEffector.PlaySound ("Disappoint");
			}
			break;
		}

		// Strictly greater, so tying the best shows a random banner instead of the share banner.
		if (dataManager.playerData.bestScore < gameController.CurrentScore) {
			dataManager.playerData.bestScore = gameController.CurrentScore;
			ui.underBannerUI.ShowShare ();
		} else {
			ui.underBannerUI.ShowRandom ();
		}

		// Read before playCount is incremented below, so this fires on the result that ends the
		// 101st run.
		if (dataManager.playerData.playCount == 100) {
			if (!dataManager.playerData.noads) {
				ui.underBannerUI.ShowNoAdsSale ();
			}
		}

		// Shrinks the background to 80 % of its current scale over 0.5 s.
		DOTween.To (() => {return background.Scale;}, x => {background.Scale = x;}, background.Scale * 0.8f, 0.5f).SetEase (Ease.InOutSine);

		blockHolder.CurrentBlock.Color = Color.grey;
		blockHolder.CurrentBlock.RotationRatio = 1f;
		blockHolder.CurrentBlock.Rotation = 10f;

		// Sets the top block to Active for the result pose.
		blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;

		// Block 0 settles to local y 0, while blocks 1–4 fall 25, 30, 35 and 40 units below where
		// they are, each starting 0.1 s after the previous one.
		blockHolder.GetBlockRelatively (0).transform.DOLocalMoveY (0f, 0.3f).SetEase (Ease.InOutSine);
		blockHolder.GetBlockRelatively (1).transform.DOLocalMoveY (-25f, 0.5f).SetEase (Ease.InSine).SetRelative ();
		blockHolder.GetBlockRelatively (2).transform.DOLocalMoveY (-30f, 0.5f).SetEase (Ease.InSine).SetRelative ().SetDelay (0.1f);
		blockHolder.GetBlockRelatively (3).transform.DOLocalMoveY (-35f, 0.5f).SetEase (Ease.InSine).SetRelative ().SetDelay (0.2f);
		blockHolder.GetBlockRelatively (4).transform.DOLocalMoveY (-40f, 0.5f).SetEase (Ease.InSine).SetRelative ().SetDelay (0.3f);

		snapFitCamera.MoveToResult ();

		// Loops forever (-1, yoyo), bobbing the top block 0.3 units; it keeps running until a
		// later command kills the transform's tweens.
		blockHolder.CurrentBlock.transform.DOLocalMoveY (0.3f, 0.4f).SetRelative ().SetEase(Ease.InOutSine).SetLoops (-1, LoopType.Yoyo).SetDelay(0.3f);

		Block target = blockHolder.CurrentBlock.Child;
		float childrenDelay = 0f;
		// Walks down the Child chain so the whole stack bobs as a ripple: the first child starts
		// at 0 s, the next at 0.05 s, then 0.1 s, and so on until Child is null.
		while (target != null) {
			target.YoyoMovement (0.15f, 0.4f, childrenDelay);
			target = target.Child;
			childrenDelay += 0.05f;
		}

		dataManager.playerData.coin += (int)gameController.EarnedCoin;
		dataManager.playerData.playCount++;
		dataManager.playerData.adsCount++;
		dataManager.playerData.squarePromoAdsCount++;
		dataManager.playerData.playedTime += gameController.PlayedTime.ToInt ();
		// Everything after this save, including the adsCount reset, is only persisted by a later
		// SaveData call.
		dataManager.SaveData ();

		bool showFreeGift = false;
		ui.resultUI.HideFreeGift ();
		// Uses the already incremented count: a gift on the 5th finished run, then on every 15th
		// (15, 30, 45…), so 29 before this run becomes 30 and qualifies.
		if (dataManager.playerData.playCount == 5) {
			ui.resultUI.ShowFreeGift ();
			showFreeGift = true;
		} else if (dataManager.playerData.playCount % 15 == 0) {
			ui.resultUI.ShowFreeGift ();
			showFreeGift = true;
		}

		yield return new WaitForSeconds (0.3f);

		if (gameController.IsInternetAvailable) {
			// adsCount cycles 1 → 2 → 3 across consecutive results: the first preloads the square
			// banner, the second offers a rewarded-coin popup, and the third forces an
			// interstitial and resets the count to 0.
			if (dataManager.playerData.adsCount == 1 && dataManager.playerData.noads == false) {
				adsManager.FetchSquareBanner ();
			}
			if (dataManager.playerData.adsCount == 2) {
				ui.popupDimming.Show ();
				ui.watchAdUI.OnCloseClicked = delegate () {
					ui.popupDimming.Hide ();
				};
				ui.watchAdUI.Show (dataManager.configurationData.rewardAdCoin);
			}
			if (dataManager.playerData.adsCount == 3) {
				if (dataManager.playerData.noads == false) {

					// Pauses the game while the interstitial plays; the success callback resumes
					// it and brings the banner back.
					GameController.Instance.Pause ();

					GameAnalytics.NewDesignEvent ("Ads:ForceAds");
					adsManager.OnAdsSucceed = delegate () {
						adsManager.ShowBanner ();
						GameController.Instance.Resume ();
					};
					adsManager.OnAdsSucceed = delegate () {
						adsManager.ShowBanner ();
						GameController.Instance.Resume ();
					};
					adsManager.HideBanner ();
					adsManager.ShowInterstitial ();
				}
				dataManager.playerData.adsCount = 0;
			}
		} else if (dataManager.playerData.adsCount >= 3) {
			// Offline the cycle restarts as well, so the next results offer ads again.
			dataManager.playerData.adsCount = 0;
		}
		ui.DisBlock ();
	}
}
