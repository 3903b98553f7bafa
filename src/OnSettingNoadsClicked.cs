/*
 * Buys the no-ads product only when online; with no connection the click is ignored and input is
 * never blocked.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnSettingNoadsClicked : Command
{
    public GameController gameController;
    public IAPManager iapManager;
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if (!gameController.IsInternetAvailable)
            return;

        ui.Block();
        

        DelayedCaller.DelayedCall(0.2f, () =>
        {
            // The handlers are set inside the delay, just before the purchase. A successful
            // purchase saves the no-ads flag and refreshes the text, and either outcome unblocks
            // input.
            iapManager.OnPurchaseSucceed = () =>
            {
                dataManager.playerData.noads = true;
                dataManager.SaveData();

                ui.DisBlock();
                ui.ResetText();
            };

            iapManager.OnPurchaseFail = () =>
            {
                ui.DisBlock();
            };

            iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
        });
    }
}
