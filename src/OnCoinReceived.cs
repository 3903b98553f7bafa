/*
 * Offers a coin reward through the confirm popup and credits it only when that popup's confirm
 * callback runs; the amount comes from the event's num field.
 */
using System;
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using GameAnalyticsSDK;

public class OnCoinReceived : GaldaBex.MVC.Command
{
    // Dependencies
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Add coins to playerData.coin in the dataManager
        GamePlayEvent eventObject1 = evt as GamePlayEvent;
        // The coins are logged as an analytics resource source as soon as the popup opens, before
        // the player confirms.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", eventObject1.num, "Reward", "Coin");

        GamePlayEvent eventObject = evt as GamePlayEvent;

        // Input stays blocked during the popup's 0.3-second opening and is released by the delayed
        // DisBlock at the end.
        ui.Block();

        ui.confirmPopupUI.OnConfirmClicked = 
        () =>   {
                    ui.Block();
                    ui.popupDimming.Hide();
                    ui.confirmPopupUI.Hide();

                    ui.coinUI.ShowImmediately();
                    // The counter is set to the stored balance before AddCoin, so with 50 stored
                    // and num 20 the display starts from 50 and adds 20; the stored value is
                    // raised only after that.
                    ui.coinUI.SetCoin((int)dataManager.playerData.coin);
                    ui.coinUI.AddCoin(eventObject.num);

                    dataManager.playerData.coin += eventObject.num;
                    dataManager.SaveData();

                    DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
                };

        ui.popupDimming.Show();
        ui.confirmPopupUI.Show(dataManager.gameTextData.CoinReceived.Text.Replace("<coin>", eventObject.num.ToString()));

        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
