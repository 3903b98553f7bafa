/*
 * Grants the no-ads purchase: the flag is saved, the settings text is refreshed, an unlock sound
 * plays and the banner is hidden through the DoHideBanner event. When the event carries product
 * data, analytics and a revenue transaction are sent afterwards.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using GaldaBex.MVC;
using GaldaBex.Utils;
using GameAnalyticsSDK;

public class OnIapPurchaseSucceed : GaldaBex.MVC.Command
{
    // Dependencies
    public DataManager dataManager;
    public UI ui;
    public ADSManager adsManager;
	
    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        Debug.Log("[OnIapPurchaseSucceed] : Execute");

        IAPEvent eventObject = evt as IAPEvent;
        ProductData pd = eventObject.productData;

        // Save Purchase Data
        dataManager.playerData.noads = true;
        // Saving right after setting noads keeps the flag even if the reporting steps below fail
        // or are skipped for lack of product data.
        dataManager.SaveData();

        ui.settingUI.ResetText();

        GameController.Instance.soundEffector.PlaySound("Unlock");
        CommandManager.DispatchEvent(new GamePlayEvent("DoHideBanner"));

        // Sending Analytics
        if(pd == null) return;

        {
            // The empty catch keeps a failure in these two play-stat events from stopping the
            // purchase event and the transaction that follow.
            try
            {
                GameAnalytics.NewDesignEvent(       "NoAds:PlayTime", dataManager.playerData.playedTime);
                GameAnalytics.NewDesignEvent(       "NoAds:PlayCount", dataManager.playerData.playCount);
            }
            catch
            {}
                                                    
            GameAnalytics.NewDesignEvent(           "NoAds:Purchase:" + pd.playstoreID);
            // The transaction reports the product type name as the product, in USD, with quantity
            // 1 and the product's price.
            Tenjin.getInstance(dataManager.configurationData.tenjinApiKey)
                .Transaction(                       pd.productDataType.ToString(), 
                                                    "USD",
                                                    1,
                                                    pd.price,
                                                    null,
                                                    null,
                                                    null);
		}
	}
}
