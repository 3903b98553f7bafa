using UnityEngine;
using UnityEngine.UI;
using System;
using GaldaBex.MVC;

/// <summary>
/// Only the rewarded video path does anything; the other public ad methods have empty bodies.
/// </summary>
public class ADSManager : MonoBehaviour
{
    public const string DO_SHOW_ADS = "DoShowAds";
    public const string DO_SHOW_BANNER = "DoShowBanner";
    public const string DO_HIDE_BANNER = "DoHideBanner";
    public const string ON_ADS_SUCCEED = "OnAdsSucceed";
    public const string ON_ADS_FAILED = "OnAdsFailed";

    public DataManager dataManager;

    public Action OnAdsSucceed;
    public Action OnAdsFailed;

    private bool isShowingSquareBanner;

    public void Initialize(ConfigurationData configurationData)
    {
    }

    public void ShowCrossPromotionBanner()
    {
    }

    public void FetchSquareBanner()
    {
    }
    public void ShowSquareBanner(float x,float y)
    {
    }
    public void HideSquareBanner()
    {
    }

    public void ShowBanner()
    {
    }
    public void HideBanner()
    {
    }
    public void DestoryBanner()
    {
    }
    
    public void ShowInterstitial()
    {
    }

    public void ShowVideo()
    {
    }

    /// <summary>
    /// The result is routed through OnAdsResult, which forwards only rewarded-video outcomes to
    /// OnAdsSucceed or OnAdsFailed.
    /// </summary>
    public void ShowRewardedVideo()
    {
        MyAdsManager.Instance.SetCallback(OnAdsResult);
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.RewardVedio, "RESERVED");
    }

    private void HandleAdvisoryAdCallbackAPI(string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            if (OnAdsSucceed != null)
                OnAdsSucceed();
        }

        if (adState.Equals("incentivized_result_incomplete"))
        {
            if (OnAdsFailed != null)
                OnAdsFailed();
        }
    }

    private void HandleVideoAdCallbackAPI(string adState, string adTag)
    {
        if (adState.Equals("show"))
        {
        }

        // Hiding the video counts as success, so the reward is granted whether or not it was
        // watched to the end.
        if (adState.Equals("hide"))
        {
            if (OnAdsSucceed != null)
                OnAdsSucceed();
        }

        if (adState.Equals("click"))
        {
        }

        // A failed video also raises OnAdsSucceed, not OnAdsFailed.
        if (adState.Equals("failed"))
        {
            if (OnAdsSucceed != null)
                OnAdsSucceed();
        }

        if (adState.Equals("available"))
        {
        }

        if (adState.Equals("fetch_failed"))
        {
        }

        if (adState.Equals("audio_starting"))
        {
        }

        if (adState.Equals("audio_finished"))
        {
        }
    }

    /// <summary>
    /// Success returns early, so at most one of the two callbacks runs per result; a missing
    /// handler means nothing is raised.
    /// </summary>
    public void OnAdsResult(eMyAdsTypes adsType, bool ret)
    {
        if (adsType != eMyAdsTypes.RewardVedio)
            return;

        if(ret && OnAdsSucceed != null)
        {
            OnAdsSucceed();
            return;
        }
        
        if(!ret && OnAdsFailed != null)
        {
            OnAdsFailed();
        }
    }
}
