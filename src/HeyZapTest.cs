/*
 * Initializes the ads manager from configuration, then shows a banner after 5 seconds and a
 * cross-promotion banner after 10.
 */
using UnityEngine;
using GaldaBex.Utils;

public class HeyZapTest : MonoBehaviour {
    public ADSManager adsManager;
    public DataManager dataManager;

	void Start () {
        adsManager.Initialize(dataManager.configurationData);
        DelayedCaller.DelayedCall(5, () =>
        {
            adsManager.ShowBanner();
        });
        DelayedCaller.DelayedCall(10, () =>
        {
            adsManager.ShowCrossPromotionBanner();
        });
    }
}
