/*
 * Handles a returning-player coin reward. It logs the amount to GameAnalytics as a design event
 * and a coin source, shows the dimming layer with input briefly blocked, and sets a confirm
 * handler that credits the coins.
 */
using GameAnalyticsSDK;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using DG.Tweening;


public class OnReturnCoinReceived : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent pl = evt as GamePlayEvent;
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ReturnReward", pl.num);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", pl.num, "Reward", "Coin");


        GamePlayEvent e = evt as GamePlayEvent;
        ui.Block();

        // On confirm, the counter is first set to the old balance so that AddCoin animates the
        // gain, and the stored balance is raised by the same amount and saved.
        ui.confirmPopupUI.OnConfirmClicked = () =>
        {
            ui.Block();
            ui.popupDimming.Hide();
            ui.confirmPopupUI.Hide();
            ui.coinUI.ShowImmediately();
            ui.coinUI.SetCoin((int)dataManager.playerData.coin);
            ui.coinUI.AddCoin(e.num);
            dataManager.playerData.coin += e.num;
            dataManager.SaveData();
            DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
        };

        ui.popupDimming.Show();
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
