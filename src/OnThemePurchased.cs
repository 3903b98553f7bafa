/*
 * Completes a coin purchase of the current theme. Analytics are logged and the displayed block
 * shrinks; after 0.16 seconds the coins are spent, and the theme is marked owned and applied with
 * an unlock effect and a spin. The lock icon is removed at once, and the data is saved one second
 * later.
 */
using GameAnalyticsSDK;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using DG.Tweening;


public class OnThemePurchased : Command
{
    public GameController gameController;
    public SnapFitCamera snapFitCamera;
    public DataManager dataManager;
    public BlockHolder blockHolder;
    public GameObject unlockEffect;
    public SoundEffector soundEffector;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent pl = evt as GamePlayEvent;
        // The analytics use the theme carried by the event, while the deduction below uses the
        // controller's current theme.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", pl.themeData.price, "Theme", pl.themeData.ID);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ThemeUnlock:" + pl.themeData.ID);

        blockHolder.defaultBlockHolder.CurrentBlock.transform.DOScale(0.5f, 0.15f).SetEase(Ease.OutSine);

        // The 0.16 second delay lets the 0.15 second shrink finish before the skin is swapped and
        // the block scales back to 1.
        DelayedCaller.DelayedCall(0.16f, () =>
        {
            // The counter is set to the old balance so that ConsumeCoin can animate the spend
            // before the stored balance is reduced.
            ui.coinUI.SetCoin((int)dataManager.playerData.coin);
            ui.coinUI.ConsumeCoin(gameController.CurrentTheme.price);

            soundEffector.PlaySound("Unlock", 1, 1);

            ui.homeUI.UnLock();

            dataManager.playerData.coin -= gameController.CurrentTheme.price;
            dataManager.playerData.AddTheme(gameController.CurrentTheme);
            gameController.CurrentTheme.isAvailable = true;

            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnThemeChanged, gameController.CurrentTheme));

            blockHolder.defaultBlockHolder.CurrentBlock.ApplyBlockSkin(gameController.CurrentTheme.BlockSkin.blockSkinItemDatas[0]);
            blockHolder.defaultBlockHolder.CurrentBlock.creature.ResetMaterial();

            blockHolder.defaultBlockHolder.CurrentBlock.creature.MakeHappy();

            GameObject eff = (GameObject)GameObject.Instantiate(unlockEffect);
            eff.transform.position = Vector3.Lerp(snapFitCamera.transform.position, blockHolder.defaultBlockHolder.CurrentBlock.transform.position, 0.98f); 

            Block block = blockHolder.defaultBlockHolder.CurrentBlock;
            block.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

            // From() plays the spin from a rotation of 600 back to the current value over two
            // seconds; when the tween is killed, the rotation is set to 10.
            DOTween.To(() => { return block.Rotation; }, x => { block.Rotation = x; }, 600f, 2f)
                .From().SetEase(Ease.OutSine)
                .OnKill(() =>
                {
                    block.Rotation = 10f;
                });
        });


        GameObject.Destroy(blockHolder.defaultBlockHolder.CurrentBlock.creature.transform.Find("LockIcon").gameObject);

        DelayedCaller.DelayedCall(1f, () =>
        {
            dataManager.SaveData();
        }, false, true);
    }

}
