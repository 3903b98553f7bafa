/*
 * Restores earlier store purchases in a coroutine, only when online. Input is blocked and focus
 * auto-pause is turned off; after 0.2 seconds the game pauses and a native loading indicator shows
 * until the restore reports back.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using System.Collections;


public class OnSettingRestoreClicked : Command
{
    public IAPManager iapManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    private IEnumerator ExecuteCoroutine()
    {
        if (!GameController.Instance.IsInternetAvailable)
            yield break;

        GameController.Instance.ui.Block();
        GameController.Instance.AutoPauseOnFocus = false;

        yield return new WaitForSeconds(0.2f);

        GameController.Instance.Pause();

        MobileNative.ShowLoading();

        // Success and failure run identical cleanup, undoing the loading indicator, the pause, the
        // auto-pause flag and the input block in turn.
        iapManager.OnRestoreSucceed = () =>
        {
            MobileNative.HideLoading();
            GameController.Instance.Resume();
            GameController.Instance.AutoPauseOnFocus = true;
            GameController.Instance.ui.DisBlock();
        };

        iapManager.OnRestoreFailed = () =>
        {
            MobileNative.HideLoading();
            GameController.Instance.Resume();
            GameController.Instance.AutoPauseOnFocus = true;
            GameController.Instance.ui.DisBlock();
        };

        iapManager.RestorePurchases();
    }
}
