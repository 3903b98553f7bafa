/*
 * Handles a failed block insertion by running a timed coroutine. It drops the current block onto
 * the next one, greys both, bounces the creature holder and plays a particle burst and a red
 * flash. When the gap between blocks is no larger than ReduceHeightWhenFailed the run ends: combo
 * and life are cleared, the camera shakes, and after a second either the save-life offer or the
 * result screen is dispatched. Otherwise the block is lifted to a lower hover height and play
 * resumes.
 */
using System.Collections;
using UnityEngine;
using eDriven.Core.Events;
using GaldaBex.MVC;
using GaldaBex.Utils;
using UnityEngine.UI;
using DG.Tweening;

public class OnInsertFailed : Command
{
	public GameController gameController;
	public DataManager dataManager;
	public UI ui;
	public BlockHolder blockHolder;
	public SoundEffector soundEffector;
	public SnapFitCamera snapFitCamera;
	public CreatureHolder creatureHolder;
	public BGMPlayer bgmPlayer;

	public GameObject fittingFailEffectPrefab;
	private ParticleEffector fittingFailEffect;

	/// <summary>
	/// Static, so it counts game overs across every instance and run for the whole process.
	/// </summary>
	public static int failCounter = 0;

	public OnInsertFailed ()
	{
	}

	public override void Execute (eDriven.Core.Events.Event evt)
	{
		// Returns at once; the failure sequence plays out over several frames on this component.
		StartCoroutine (ExecuteCoroutine ());
	}

	private IEnumerator ExecuteCoroutine()
	{
		DelayedCaller.KillEvery ();
		// Input stays blocked on the game-over path; only the recoverable path calls ui.DisBlock.
		ui.Block ();
		Block insertingBlock = blockHolder.CurrentBlock;
		Block takingBlock = blockHolder.NextBlock;
		// Fall time grows with the gap, e.g. a gap of 9 gives 0.5 seconds.
		float duration = blockHolder.DistanceBetweenBlocks / 18.0f;
		float lastInsertingBlockDistance = blockHolder.DistanceBetweenBlocks;
		gameController.CurrentPhase = GamePhase.Inserting;
		insertingBlock.currentStatus = BlockStatus.Inactive;
		insertingBlock.transform.DOMoveY (takingBlock.TopPosition + insertingBlock.Height, duration).SetEase(Ease.InSine);

		DOTween.To (() => insertingBlock.Color, x => insertingBlock.Color = x, Color.grey, duration).SetEase(Ease.OutSine);
		DOTween.To (() => takingBlock.Color, x => takingBlock.Color = x, Color.grey, duration).SetEase(Ease.OutSine);

		// Decided from the gap before any move, e.g. gap 1.0 with ReduceHeightWhenFailed 1.5 ends
		// the game.
		bool gameOver = lastInsertingBlockDistance <= dataManager.gamePlayData.ReduceHeightWhenFailed;

		yield return new WaitForSeconds (duration + 0.01f);

		takingBlock.currentStatus = BlockStatus.Inactive;

		// Stops the fall tween and any running creature tween so the new moves do not fight them.
		DOTween.Kill (insertingBlock.transform);
		DOTween.Kill (creatureHolder.transform);

		// Bounce height is the gap divided by three, capped at 0.6: gap 0.9 gives 0.3, gap 3 gives
		// 0.6.
		creatureHolder.transform.DOLocalMoveY (Mathf.Min(0.6f, lastInsertingBlockDistance / 3.0f), 0.15f).SetEase (Ease.OutSine).OnComplete (()=>{
			creatureHolder.transform.DOLocalMoveY (0, 0.4f).SetEase (Ease.OutBounce);
			});

		// Created on first failure and reused afterwards.
		if (fittingFailEffect == null) {
			fittingFailEffect = Instantiate (fittingFailEffectPrefab).GetComponent<ParticleEffector> ();
		}
		fittingFailEffect.material = takingBlock.topMaterial;
		fittingFailEffect.transform.position = insertingBlock.transform.position + new Vector3(0, 1f, 0);
		fittingFailEffect.Burst (15);

		// Fourteen 0.02-second yoyo loops flash for about 0.28 seconds; an even count ends back on
		// grey.
		DOTween.To (() => insertingBlock.Color, x => insertingBlock.Color = x, Color.Lerp(Color.grey, Color.red, 0.8f), 0.02f).SetEase(Ease.Linear).SetLoops(14, LoopType.Yoyo);
		if (gameOver) {
			
			OnInsertFailed.failCounter++;
			// An interstitial every fifth game over.
			if (OnInsertFailed.failCounter % 5 == 0) {
				MyAdsManager.Instance.ShowAds (eMyAdsTypes.INTERSTITIAL, "");
			}

			gameController.FitCombo = 0;
			gameController.ui.playUI.lifeIndicator.FillRate = 0;
			gameController.ui.playUI.lifeIndicator.RemainTime = 0;
            
			insertingBlock.transform.DOLocalMoveY(0.25f, 0.1f).SetRelative().SetEase(Ease.InSine).SetLoops(2, LoopType.Yoyo);
			insertingBlock.transform.DOLocalMoveY(1.5f, 1f).SetRelative().SetEase(Ease.InOutSine).SetDelay(0.3f);

			snapFitCamera.transform.DOLocalMoveX(0.1f, 0.03f).SetEase(Ease.InOutSine).SetLoops(12, LoopType.Yoyo);

			soundEffector.PlaySound ("Fail");
			bgmPlayer.Fade (0.1f, 1f);

			yield return new WaitForSeconds (1);

			//게임 오버!
			
			//생명연장 기능을 쓸 수 있는지 판단

			bool saveLifeEnabled = true;

			if (!gameController.IsInternetAvailable)
				saveLifeEnabled = false;
			if (!dataManager.gamePlayData.saveLifeEnabled)
				saveLifeEnabled = false;
			if (gameController.SaveLifeUsed)
				saveLifeEnabled = false;
			if (gameController.CurrentScore < dataManager.gamePlayData.minimumScoreForSaveLife)
				saveLifeEnabled = false;
			// Score against best, e.g. 80 of 100 gives 0.8.
			if (1.0f * gameController.CurrentScore / dataManager.playerData.bestScore < dataManager.gamePlayData.minimumBestScoreRatioForSaveLife)
				saveLifeEnabled = false;

			// The offer is shown only if none of the five checks above turned it off.
			if (saveLifeEnabled) {
				CommandManager.DispatchEvent (new GamePlayEvent("DoShowSaveLife"));
			} else {
				CommandManager.DispatchEvent (new GamePlayEvent ("DoShowResult"));
			}
		} else {
			
			takingBlock.transform.DOMoveY (-0.5f, .05f).SetEase (Ease.OutSine).SetRelative ().SetLoops (2, LoopType.Yoyo);

			if (dataManager.playerData.tutorialPlayed) {
				// Target height, e.g. gap 3, reduction 1, FitLevel 5: the block hovers 2.05 above
				// resting on the next block.
				float pos = takingBlock.TopPosition + insertingBlock.Height;
				pos += lastInsertingBlockDistance;
				pos -= dataManager.gamePlayData.ReduceHeightWhenFailed;
				pos += gameController.FitLevel * 0.01f;
				insertingBlock.transform.DOMoveY (pos, duration * 1.6f).SetEase (Ease.OutQuad);
			} else {
				insertingBlock.transform.DOMoveY (0, duration * 1.6f).SetEase (Ease.OutQuad);
			}

			soundEffector.PlaySound ("FailSmall");

			yield return new WaitForSeconds (duration);

			gameController.CurrentPhase = GamePhase.Waiting;
			// Reads the holder again rather than the local copies.
			blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
			blockHolder.NextBlock.currentStatus = BlockStatus.Active;
			ui.DisBlock ();
		}

		// Runs on both paths, after the game-over dispatch as well.
		if (dataManager.gamePlayData.resetComboWhenFailed) {
			gameController.FitCombo = 0;
		}
	}

}
