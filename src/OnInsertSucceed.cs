/*
 * Plays out a successful insert as a coroutine. The current block rotates and drops into the next
 * block, then the score, speed, theme, coin and combo rules are applied, effects and creatures are
 * updated, and the holder moves on to a new block. The phase goes from Inserting to Moving to
 * Waiting, and OnTapped dispatches DoInsertBlock only in Waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GaldaBex.MVC;
using GaldaBex.Utils;
using DG.Tweening;

public class OnInsertSucceed : GaldaBex.MVC.Command
{
    // Dependencies
    public GameController       gameController;
    public UI                   ui;
    public DataManager          dataManager;
    public BlockHolder          blockHolder;
    public SoundEffector        soundEffector;
    public BackGround           backGround;
    public SnapFitCamera        snapFitCamera;
    public CreatureManager      creatureManager;
    public CreatureHolder       creatureHolder;
    public GameObject           fittingEffectPrefab;
    public GameObject           swapEffectPrefab;
    public GameObject           coinEffectPrefab;
    public SceneParticleGenerator sceneParticleGenerator;
    public BackGround           background;

    private ParticleEffector    coinEffect;
    private ParticleEffector    fittingEffect;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public Method
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        // Cancels any pending delayed calls, such as the melody scheduled by a previous fit.
        DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Inserting;

        float swapDuration = 0.4f;
        float rotationTime = 0;

        Block currentBlock = blockHolder.CurrentBlock;
        Block nextBlock = blockHolder.NextBlock;

        // Rotation time grows with the gap between blocks: a distance of 5 gives 5 / 25 + 0.06 =
        // 0.26 seconds, used for both the rotation and the drop.
        rotationTime = blockHolder.DistanceBetweenBlocks / 25f + 0.06f;

        // This height is captured before the drop tween because it is the base height later passed
        // to MoveToNext.
        float originalY = currentBlock.transform.localPosition.y;

        currentBlock.currentStatus = BlockStatus.Inactive;
        nextBlock.currentStatus = BlockStatus.Active;
        nextBlock.AddChild(currentBlock);
        nextBlock.Color = Color.grey;
        nextBlock.FitGuideAlpha = 0;

        // Existing tweens on both blocks and on the creature holder are killed so they do not
        // compete with the new rotation and move.
        DOTween.Kill(currentBlock);
        DOTween.Kill(nextBlock);
        DOTween.Kill(nextBlock.transform);
        DOTween.Kill(currentBlock.transform);
        DOTween.Kill(creatureHolder.transform);

        currentBlock.transform.DOLocalRotate(nextBlock.GetNearestFittingAngle(currentBlock), rotationTime).SetEase(Ease.Linear);
        currentBlock.transform.DOLocalMoveY(0, rotationTime).SetEase(Ease.InSine);

        yield return new WaitForSeconds(rotationTime + 0.01f);

        creatureHolder.transform.parent = null;
        currentBlock.transform.localEulerAngles = Vector3.zero;

        gameController.FitCombo += 1;
        gameController.CumulativeFit++;

        // Every slowerSpeedAtEvery fits, the speed stage changes and the combo restarts at 1; with
        // a setting of 10, the 20th fit calls ChangeSpeed(2). The setting is a divisor and must be
        // non-zero.
        if(gameController.CumulativeFit % dataManager.gamePlayData.slowerSpeedAtEvery == 0)
        {
            gameController.ChangeSpeed((int)gameController.CumulativeFit / dataManager.gamePlayData.slowerSpeedAtEvery);
            gameController.FitCombo = 1;
        }

        // Both theme checks use the score before it is incremented: with changeThemeAtEvery set to
        // 20, the block skin advances at score 16 and OnThemeChanged fires at score 20, including
        // at score 0 on the first fit.
        if((gameController.CurrentScore + 4) % dataManager.gamePlayData.changeThemeAtEvery == 0)
            gameController.CurrentTheme.NextBlockSkin();

        if(gameController.CurrentScore % dataManager.gamePlayData.changeThemeAtEvery == 0)
            CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", gameController.CurrentTheme));

        gameController.CurrentScore++;
        ui.playUI.SetScore(gameController.CurrentScore);

        // Earned coins accumulate on the game controller and are only displayed here as stored
        // coins plus earned coins; no-ads players get double.
        if( gameController.CurrentScore % dataManager.gamePlayData.giveCoinEvery == 0 
            && dataManager.gamePlayData.giveCoinEnabled)
        {
            gameController.EarnedCoin += dataManager.gamePlayData.coinAmount * (dataManager.playerData.noads ? 2 : 1);
            ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);
        }

        // Bonus coins come at combos 8, 15, 22 and so on, since the combo minus one must be a
        // multiple of 7 and the combo must exceed 5.
        if(gameController.FitCombo > 5
            && ((gameController.FitCombo - 1) % 7 == 0)
            && dataManager.gamePlayData.giveCoinEnabled)
        {
            gameController.EarnedCoin += dataManager.gamePlayData.bonusCoinAmount * (dataManager.playerData.noads ? 2 : 1);
            ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);
            
            soundEffector.PlaySound("Coins");

            if(coinEffect == null)
                coinEffect = Instantiate(coinEffectPrefab).GetComponent<ParticleEffector>();
            
            coinEffect.transform.position = nextBlock.transform.position + new Vector3(0, 1, 0);
            coinEffect.Burst(15);
        }

        soundEffector.PlaySound("Fit");
        // The melody is chosen by FitCombo as it reads when the call fires 0.11 seconds later.
        DelayedCaller.DelayedCall(0.11f, () => soundEffector.PlayMelody(gameController.FitCombo) );

        if(dataManager.CurrentQualityData.emitFittingParticle)
        {
            if(fittingEffect == null)
                fittingEffect = Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
            
            fittingEffect.transform.position = nextBlock.transform.position + new Vector3(0, 1, 0);
            fittingEffect.Burst(gameController.FitParticleAmount);
        }

        // The block dips by 0.3 and then rises by 0.3 after 0.05 seconds; both moves are relative,
        // so the block ends at its original offset.
        nextBlock.DOBlockOffsetY(-0.3f, 0.05f).SetRelative(true).SetEase(Ease.OutSine);
        nextBlock.DOBlockOffsetY(0.3f, 0.2f).SetDelay(0.05f).SetEase(Ease.OutSine).SetRelative(true);
        
        var line = nextBlock.fittingLine;
        var line2 = nextBlock.fittingLine2;
        
        // Below fit level 5 the main line flashes from full alpha. From level 9 it flashes from
        // (level - 8) / 5, so level 10 starts at 0.4, and levels 5 to 8 skip the flash.
        if(gameController.FitLevel < 5)
        {
            line.DoAlpha(1, 0.25f).From().SetEase(Ease.InSine);
        }
        else
        {
            if(gameController.FitLevel > 8)
                line.DoAlpha((gameController.FitLevel - 8) / 5f, 0.25f).From().SetEase(Ease.InSine);

            line2.transform.localScale = line.transform.localScale;
            line2.alpha = gameController.FitLevel >= 5 ? 0.6f : 0;

            // In this branch the second line starts at 0.6 alpha with the main line's scale, then
            // grows to 1 + level / 8 (2 at level 8) while it fades out.
            line2.transform.DOScale(1 + gameController.FitLevel / 8f, 0.7f).SetEase(Ease.OutCubic);
            line2.DoAlpha(0, 0.6f).SetEase(Ease.OutSine);
        }

        // Destroy Last block if there are too many blocks.
        if(blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
            blockHolder.CurrentBlock.GetLastBlock().Destroy();

        // The new block height is the pre-drop height plus a fixed gain plus a share of the
        // falling speed.
        blockHolder.MoveToNext(swapDuration, originalY + dataManager.gamePlayData.AddHeightWhenSucceed + 
            (gameController.CalculatedFallingSpeed * dataManager.gamePlayData.additionalHeightRatioWhenSucceed));

        sceneParticleGenerator.Scroll(swapDuration);

        // Each fit zooms the background by 2 percent, capped at 1.6, and shifts it down by 0.2.
        var scaleTarget = background.Scale * 1.02f;
        
        if(scaleTarget > 1.6f)
            scaleTarget = 1.6f;

        DOTween.To(       () => background.Scale, x => background.Scale = x, scaleTarget, swapDuration).SetEase(Ease.InOutSine);
        DOTween.To(       () => background.Y, x => background.Y = x, background.Y - 0.2f, swapDuration).SetEase(Ease.InOutSine);

        backGround.NextColor();

        // The counter stops the trimming loop after about 1000 passes if the creature count does
        // not drop.
        int preventInfinityLoopCounter = 0;
        
        while(creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
        {
            if(preventInfinityLoopCounter++ > 1000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }
            creatureManager.DestroyStaticCreature();
        }

        // Only one dynamic creature is converted per fit, even if the count exceeds the limit by
        // more than one.
        if(creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
            creatureManager.MakeStaticCreature();

        creatureHolder.Target = nextBlock;
        creatureManager.DestroySadCreature(nextBlock.creature);
        
        Creature newCreature = creatureManager.GenerateDynamicCreature();
        newCreature.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
        newCreature.transform.position =  new Vector3(nextBlock.creature.transform.position.x,
                                                      nextBlock.transform.position.y,
                                                      nextBlock.creature.transform.position.z);
        newCreature.MakeHappy();
        creatureHolder.AddCreature(newCreature);

        GameObject effect = GameObject.Instantiate(swapEffectPrefab);
        effect.transform.position = newCreature.transform.position;
        effect.transform.parent = newCreature.transform;
        effect.transform.localScale = Vector3.one;
        // The shared Creature.Scale and the holder's scale are both tweened toward the current
        // scale times reduceCreatureScale, so creatures shrink a little with every fit.
        DOTween.To(() => Creature.Scale, x => Creature.Scale = x, Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, 0.4f).SetEase(Ease.InOutSine);
        creatureHolder.transform.DOScale(Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, swapDuration).SetEase(Ease.InOutSine);

        gameController.FallingSpeed += dataManager.gamePlayData.additionalFallingSpeed;
        gameController.RotationSpeed += dataManager.gamePlayData.additionalRotationSpeed;

        // The tutorial ends on the fit that brings the score to 4; the saved flag keeps this from
        // running again.
        if(!dataManager.playerData.tutorialPlayed && gameController.CurrentScore > 3)
        {
            ui.tutorialUI.Hide();
            ui.coinUI.Show();
            ui.playUI.Show();
            ui.playUI.SetScore(gameController.CurrentScore);
            dataManager.playerData.tutorialPlayed = true;
            dataManager.SaveData();
        }

        // The phase stays Inserting for 0.66 of the swap duration, about 0.26 seconds, then Moving
        // for 0.05 seconds more, before the next block is created and Waiting lets taps insert
        // again.
        yield return new WaitForSeconds(swapDuration * 0.66f);

        gameController.CurrentPhase = GamePhase.Moving;

        yield return new WaitForSeconds(0.05f);

        blockHolder.CreateNextBlock(gameController.CurrentTheme);
        gameController.CurrentPhase = GamePhase.Waiting;  
    }
}
