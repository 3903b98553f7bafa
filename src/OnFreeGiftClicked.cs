/*
 * Plays the free-gift reward sequence as a coroutine. Input stays blocked from the click until the
 * coin grant has been dispatched, and then the gift panel is faded out.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using System.Collections;


public class OnFreeGiftClicked : Command
{
    public UI ui;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    private IEnumerator ExecuteCoroutine()
    {
        ui.Block();
        adsManager.HideSquareBanner();
        yield return new WaitForSeconds(0.3f);
        ui.resultUI.HideFreeGift();
        ui.popupDimming.Show();
        ui.freeGiftUI.Alpha = 1;
        ui.freeGiftUI.PlayAnimation();
        yield return new WaitForSeconds(1.3f);

        // The reward starts at 100 and drops by 10 for every 15 plays, with a floor of 40. For
        // example, playCount 37 gives 100 - 2*10 = 80, and playCount 100 gives 100 - 6*10 = 40.
        float value = 100f - Mathf.Floor(GameController.Instance.dataManager.playerData.playCount / 15f) * 10f;
        if (value < 40f)
            value = 40;

        GameController.Instance.DispatchEvent(new GamePlayEvent(GameEvents.OnCoinReceived, value.ToInt()));
        yield return new WaitForSeconds(0.5f);
        ui.DisBlock();
        yield return new WaitForSeconds(0.5f);
        ui.freeGiftUI.Alpha = 0;
    }


}
