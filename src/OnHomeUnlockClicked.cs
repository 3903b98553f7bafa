/*
 * Handles a coin unlock of the current theme. Without enough coins it only beeps the coin counter;
 * otherwise it shows an ad and a confirm popup whose confirm button dispatches the purchase event.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnHomeUnlockClicked : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // When the coin balance equals the price the check passes, so a purchase can leave a
        // balance of zero.
        if (dataManager.playerData.coin < gameController.CurrentTheme.price)
        {
            DelayedCaller.DelayedCall(0.05f, ui.coinUI.Beep);
            return;
        }

        UnityEngine.UI.MyAdsManager.Instance.ShowAds(UnityEngine.UI.eMyAdsTypes.ETIMED_INTERSTITIAL, "");

        ui.popupDimming.Show();

        // The popup's callbacks are reassigned on every request, so only this request's handlers
        // remain on the shared popup.
        ui.cancelPopupUI.OnConfirmClicked = () =>
        {
            ui.popupDimming.Hide();
            ui.cancelPopupUI.Hide();
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnThemePurchased, gameController.CurrentTheme));
        };

        ui.cancelPopupUI.OnCancelClicked = () =>
        {
            ui.popupDimming.Hide();
        };

        ui.cancelPopupUI.Show(dataManager.gameTextData.UnlockByCoin.Text.Replace("<coin>", gameController.CurrentTheme.price.ToString()));
    }

}
