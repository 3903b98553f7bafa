/*
 * Runs the first-play tutorial in place of the normal start. It blocks input, shows the
 * make-bigger hint for 3 s, hides it, and waits another second. Then it builds the initial blocks,
 * attaches the first creature, starts the game, and moves the tower, background and camera into
 * play position. Unlike DoStartGame it does not reset play data or save the theme. Input is
 * unblocked with the tap guide 0.5 s later, but the phase only becomes Waiting a further second
 * after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoStartTutorial : Command {
	public GameController gameController;
	public DataManager dataManager;
	public BlockHolder blockHolder;
	public SoundEffector soundEffector;
	public SnapFitCamera snapFitCamera;
	public CreatureManager creatureManager;
	public CreatureHolder creatureHolder;
	public BackGround background;
	public UI ui;

	public override void Execute(eDriven.Core.Events.Event evt) {
		StartCoroutine (ExecuteCoroutine ());
	}

	private IEnumerator ExecuteCoroutine() {
		DelayedCaller.KillEvery ();
		gameController.CurrentPhase = GamePhase.Starting;

		ui.Block ();
		ui.tutorialUI.ShowMakeBiggerPlanet ();
		yield return new WaitForSeconds (3f);

		ui.tutorialUI.HideMakeBiggerPlanet ();
		yield return new WaitForSeconds (1f);

		Debug.Log (dataManager.gamePlayData.blockMovements);

		blockHolder.CreateInitialBlocks (gameController.CurrentTheme);
		// Destroys the home blocks at once, with no spread animation as in DoStartGame.
		blockHolder.defaultBlockHolder.DestroyBlocks ();
		creatureHolder.Target = blockHolder.CurrentBlock;
		creatureHolder.AddCreature (blockHolder.CurrentBlock.creature);

		gameController.StartGame ();

		DOTween.Kill (blockHolder.CurrentBlock.transform);
		blockHolder.CurrentBlock.transform.DOLocalMoveY (dataManager.blockFormatData.blockFormats [0].location, 0.5f).SetEase (Ease.InOutSine);
		DOTween.To (() => {return background.Y;}, x => {background.Y = x;}, background.Y - 0.7f, 1f).SetEase (Ease.InOutSine);

		snapFitCamera.MoveToDefault ();

		blockHolder.GetBlock (0).creature.MakeHappy ();

		yield return new WaitForSeconds (0.5f);
		ui.tutorialUI.ShowTapGuide ();
		ui.DisBlock ();

		yield return new WaitForSeconds (1f);
		// Until this point the phase is still Starting, even though the UI is already unblocked.
		gameController.CurrentPhase = GamePhase.Waiting;
	}
}
