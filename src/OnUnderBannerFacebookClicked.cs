/*
 * Scrolls the home theme list to the first Facebook-type theme and, 0.1 seconds later, dispatches
 * a purchase event for whichever theme is then current.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnUnderBannerFacebookClicked : Command
{
    public UI ui;
    public DataManager dataManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();

        // If no theme has this type, the list does not move and the current theme is dispatched
        // unchanged.
        for (int i = 0; i < dataManager.themeDatas.Length; i++)
        {
            if (dataManager.themeDatas[i].purchaseType == PurchaseType.Facebook)
            {
                ui.homeUI.MoveTo(i);
                break;
            }
        }

        DelayedCaller.DelayedCall(0.1f, () =>
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GameEvents.OnThemePurchased, GameController.Instance.CurrentTheme));
        });
    }
}
