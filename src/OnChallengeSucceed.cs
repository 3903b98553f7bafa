/*
 * Runs the sequence that follows a successful fit. The current block snaps onto the next block.
 * Then score, sounds, particles and fit-line effects fire, surplus blocks and creatures are
 * trimmed, a new happy creature is placed and a fresh next block is created. Execute only starts
 * ExecuteCoroutine, which sets the phase to Inserting, waits for the snap tweens and then does the
 * rest in one frame. The fitting particle effect is instantiated on first use and reused
 * afterwards, and the sequence ends by dispatching DoShowResult through CommandManager.
 */
using System.Collections;
using DG.Tweening;
using eDriven.Core.Events;
using GaldaBex.MVC;
using GaldaBex.Utils;
using UnityEngine;
using Event = eDriven.Core.Events.Event;

public class OnChallengeSucceed : Command
{
    public GameController gameController;

    public UI ui;

    public DataManager dataManager;

    public BlockHolder blockHolder;

    public SoundEffector soundEffector;

    public BackGround backGround;

    public SnapFitCamera snapFitCamera;

    public CreatureManager creatureManager;

    public CreatureHolder creatureHolder;

    public GameObject fittingEffectPrefab;

    public GameObject swapEffectPrefab;

    public GameObject coinEffectPrefab;

    public SceneParticleGenerator sceneParticleGenerator;

    public BackGround background;

    private ParticleEffector coinEffect;

    private ParticleEffector fittingEffect;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Inserting;

        Block currentBlock = this.blockHolder.CurrentBlock;
        Block nextBlock = this.blockHolder.NextBlock;
        // Snap duration grows with the gap between blocks: a distance of 4.6 gives 4.6 / 23 + 0.1
        // = 0.3 seconds, shared by the rotate and drop tweens.
        float snapTime = this.blockHolder.DistanceBetweenBlocks / 23f + 0.1f;
        float snapFitPercentage = 0.4f;
        float oldY = currentBlock.transform.localPosition.y;

        currentBlock.currentStatus = BlockStatus.Inactive;
        nextBlock.currentStatus = BlockStatus.Active;
        nextBlock.AddChild(currentBlock);

        nextBlock.Color = Color.grey;
        nextBlock.FitGuideAlpha = 0f;

        // Kills tweens still running on both blocks and on the creature holder so they cannot
        // fight the snap tweens started next.
        DOTween.Kill(currentBlock);
        DOTween.Kill(nextBlock);
        DOTween.Kill(nextBlock.transform);
        DOTween.Kill(currentBlock.transform);
        DOTween.Kill(creatureHolder.transform);

        // Animate Rotating Block
        currentBlock.transform.DOLocalRotate(
                nextBlock.GetNearestFittingAngle(currentBlock), snapTime
            )
            .SetEase(Ease.Linear);

        // Animate Down Block-------------------------------
        currentBlock.transform.DOLocalMoveY(0f, snapTime).SetEase(
            Ease.InSine
        );

        // Waits slightly longer than snapTime so both snap tweens have completed before the
        // rotation is reset and scoring starts.
        yield return new WaitForSeconds(snapTime + 0.01f);

        creatureHolder.transform.parent = null;
        currentBlock.transform.localEulerAngles = Vector3.zero;

        gameController.CurrentScore++;
        ui.playUI.SetScore((int) gameController.CurrentScore);
        soundEffector.PlaySound("Fit");

        // The melody check runs 0.11 seconds later against the already incremented score: reaching
        // challengeScore plays the complete melody, and any other score plays the combo melody.
        DelayedCaller.DelayedCall(0.11f, () =>
            {
                if ((int) gameController.CurrentScore ==
                    this.dataManager.gamePlayData.challengeScore)
                {
                    soundEffector.PlayCompleteMelody();
                }
                else
                {
                    soundEffector.PlayMelody(gameController.FitCombo);
                }
            }
        );

        if (this.dataManager.CurrentQualityData.emitFittingParticle)
        {
            // Created on the first fit that emits particles, then reused for later fits.
            if (this.fittingEffect == null)
            {
                this.fittingEffect = Object
                    .Instantiate(fittingEffectPrefab)
                    .GetComponent<ParticleEffector>();
            }

            // Places the burst one unit above the next block.
            this.fittingEffect.transform.position = nextBlock.transform
                .position +
                                                    new Vector3(0f, 1f, 0f);
            this.fittingEffect.Burst(gameController.FitParticleAmount);
        }

        // The two relative offset tweens dip the block by 0.3 over 0.05 seconds, then raise it by
        // 0.3 once that dip ends, so its net offset is unchanged.
        nextBlock.DOBlockOffsetY(-0.3f, 0.05f)
            .SetRelative(true)
            .SetEase(Ease.OutSine);
        nextBlock.DOBlockOffsetY(0.3f, 0.2f)
            .SetRelative(true)
            .SetEase(Ease.OutSine)
            .SetDelay(0.05f);

        // Animate FitLine

        FittingLine fittingLine = nextBlock.fittingLine;
        FittingLine fittingLine2 = nextBlock.fittingLine2;

        // Below level 5 only the main line flashes from alpha 1. From 5 up the second line plays
        // an expanding fade, and above 8 the main line also flashes from (FitLevel - 8) / 5, so
        // level 10 starts at 0.4.
        if (this.gameController.FitLevel < 5)
        {
            fittingLine.DoAlpha(1f, 0.25f).From().SetEase(Ease.InSine);
        }
        else
        {
            if (this.gameController.FitLevel > 8)
            {
                fittingLine.DoAlpha(
                        (this.gameController.FitLevel - 8) / 5f, 0.25f
                    )
                    .From().SetEase(Ease.InSine);
            }

            fittingLine2.transform.localScale = fittingLine.transform
                .localScale;
            fittingLine2.alpha = this.gameController.FitLevel >= 5 ? 0.6f : 0f;
            // Target scale is 1 + FitLevel / 8, so level 6 expands to 1.75 while alpha fades from
            // 0.6 to 0 over 0.6 seconds.
            fittingLine2.transform
                .DOScale(1f + this.gameController.FitLevel / 8f, 0.7f)
                .SetEase(Ease.OutCubic);
            fittingLine2.DoAlpha(0f, 0.6f).SetEase(Ease.OutSine);
        }

        // Removes at most one trailing block per fit when the stack exceeds the quality limit.
        if (this.blockHolder.CurrentBlock.ChildBlockCount >
            this.dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
        {
            this.blockHolder.CurrentBlock.GetLastBlock().Destroy();
        }

        int j = 0;

        while (this.creatureManager.CreatureCount >
               this.dataManager.CurrentQualityData
                   .maximumDisplayingCreatureAmount)
        {
            // The check first passes on the 1002nd loop, so at most 1001 static creatures are
            // destroyed before the loop gives up with an error.
            if (j++ > 1000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }

            this.creatureManager.DestroyStaticCreature();
        }

        // Converts just one dynamic creature to static per fit, even when the count is over the
        // limit by more.
        if (this.creatureManager.DynamicCreatureCount >
            this.dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
        {
            this.creatureManager.MakeStaticCreature();
        }

        this.creatureHolder.Target = nextBlock;
        this.creatureManager.DestroySadCreature(nextBlock.creature);
        Creature creature = this.creatureManager.GenerateDynamicCreature();
        creature.transform.localScale = new Vector3(
            Creature.Scale, Creature.Scale, Creature.Scale
        );
        // Takes x and z from the next block's creature and y from the next block itself.
        creature.transform.position = new Vector3(
            nextBlock.creature.transform.position.x, nextBlock.transform
                .position.y, nextBlock.creature.transform.position.z
        );
        creature.MakeHappy();
        this.creatureHolder.AddCreature(creature);

        // The spawned effect uses the swap prefab and is parented to the new creature so it
        // follows it, with local scale reset to one.
        GameObject newCoinEffect =
            Object.Instantiate(this.swapEffectPrefab) as GameObject;
        newCoinEffect.transform.position = creature.transform.position;
        newCoinEffect.transform.parent = creature.transform;
        newCoinEffect.transform.localScale = Vector3.one;

        gameController.FitCombo = 0;

        blockHolder.CreateNextBlock(gameController.CurrentTheme);
        blockHolder.AddCursor();

        nextBlock.transform.DOScale(0.9f, 0.3f).SetEase(Ease.InSine)
            .SetDelay(0.2f);
        // Dispatched at once, while the 0.9 scale tween above starts only after 0.2 seconds, so
        // the two overlap.
        CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
    }
}
