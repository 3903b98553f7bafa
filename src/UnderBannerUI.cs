/*
 * Drives a strip of nine promotional buttons under the banner. Each Show method hides every
 * button, activates one, refreshes the texts and fades the strip in, while ShowRandom picks a
 * button from the internet state and player flags. Start wires each button's click handler, which
 * blocks the global UI at once, does its work 0.2 s later and unblocks it after a further delay,
 * often dispatching a coin or click event. Block and Disblock toggle only this component's canvas
 * group, so a button that called Block stays inert until the next Show call re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using GaldaBex.Utils;
using GameAnalyticsSDK;

public class UnderBannerUI : UIComponent
{
	/// <summary>
	/// Event names dispatched by the Facebook and Instagram handlers 1.0 s after a click, after the
	/// external page has been opened.
	/// </summary>
	public const string ON_UNDERBANNER_FACEBOOK_CLICKED = "OnUnderBannerFacebookClicked";
	public const string ON_UNDERBANNER_INSTAGRAM_CLICKED = "OnUnderBannerInstagramClicked";

	public ShareManager shareManager;
	public IAPManager iapManager;
	public ADSManager adsManager;

	public UnderBannerButton underBannerFacebook;
	public UnderBannerButton underBannerInstagram;
	public UnderBannerButton underBannerShare;
	public UnderBannerButton underBannerShareNoReward;
	public UnderBannerButton underBannerLike;
	public UnderBannerButton underBannerReview;
	public UnderBannerButton underBannerNoAds;
	public UnderBannerButton underBannerNoAdsSale;
	public UnderBannerButton underBannerRewardAds;

	/// <summary>
	/// Random.Range with integers excludes the upper bound, so random is 0, 1 or 2. Without
	/// internet the no-reward share is always shown. A roll of 1 when the review was already
	/// rewarded, or 2 when ads are already removed, also falls back to it, so it appears more often
	/// than one time in three.
	/// </summary>
	public void ShowRandom()
	{
		HideAll ();
		if (!GameController.Instance.IsInternetAvailable)
		{
			ShowShareNoReward ();
		}
		else
		{
			var random = Random.Range (0, 3);
			if (random == 0)
			{
				ShowShareNoReward ();
			}
			else if (random == 1 && dataManager.playerData.reviewRewarded == false)
			{
				ShowReview ();
			}
			else if (random == 2 && dataManager.playerData.noads == false)
			{
				ShowNoAds ();
			}
			else
			{
				ShowShareNoReward ();
			}
		}
	}

	/// <summary>
	/// Disables clicks on this strip only; the global UI block is separate and is lifted by the
	/// handlers' delayed calls.
	/// </summary>
	public void Block()
	{
		canvasGroup.interactable = false;
	}

	public void Disblock()
	{
		canvasGroup.interactable = true;
	}

	/// <summary>
	/// Fills each button's label from the text data; the reward buttons replace the &lt;coin&gt;
	/// placeholder with the configured amount, e.g. a rewardShareCoin of 50 turns "&lt;coin&gt;"
	/// into "50". The Facebook and Instagram labels are found by child name, so renaming those
	/// children makes Find return null here.
	/// </summary>
	public override void ResetText ()
	{
		underBannerFacebook.transform.Find ("FreeCharacterText").GetComponent<TextMeshProUGUI> ().text = dataManager.gameTextData.FreeCharacter.Text;
		underBannerFacebook.transform.Find ("LikeText").GetComponent<TextMeshProUGUI> ().text = dataManager.gameTextData.FacebookLike.Text;
		underBannerInstagram.transform.Find ("FreeCharacterText").GetComponent<TextMeshProUGUI> ().text = dataManager.gameTextData.FreeCharacter.Text;
		underBannerInstagram.transform.Find ("LikeText").GetComponent<TextMeshProUGUI> ().text = dataManager.gameTextData.InstagramLike.Text;
		underBannerShare.Text.text = dataManager.gameTextData.UnderBannerShare.Text.Replace ("<coin>", dataManager.configurationData.rewardShareCoin.ToString ());
		underBannerShareNoReward.Text.text = dataManager.gameTextData.UnderBannerShareNoReward.Text;
		underBannerLike.Text.text = dataManager.gameTextData.UnderBannerLike.Text.Replace ("<coin>", dataManager.configurationData.rewardLikeCoin.ToString ());
		underBannerReview.Text.text = dataManager.gameTextData.UnderBannerReview.Text.Replace ("<coin>", dataManager.configurationData.rewardReviewCoin.ToString ());
		underBannerNoAds.Text.text = dataManager.gameTextData.UnderBannerNoAds.Text;
		underBannerNoAdsSale.Text.text = dataManager.gameTextData.UnderBannerNoAdsSale.Text;
		underBannerRewardAds.Text.text = dataManager.gameTextData.UnderBannerRewardAds.Text.Replace ("<coin>", dataManager.configurationData.bannerRewardAdCoin.ToString ());
	}

	public override void Start ()
	{
		base.Start ();
		// Starts with every button hidden so nothing shows until a Show method runs.
		HideAll ();
		// Click timeline: global UI blocked at 0 s, page opened and this strip blocked at 0.2 s,
		// click event dispatched at 1.0 s, and global UI unblocked at 1.5 s.
		underBannerFacebook.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:Facebook");
				GameController.Instance.socialManager.OpenFaceBook ();
				Block ();
			});
			DelayedCaller.DelayedCall (1.0f, () =>
			{
				DispatchEvent (new GamePlayEvent (ON_UNDERBANNER_FACEBOOK_CLICKED));
				DelayedCaller.DelayedCall (0.5f, () =>
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		};
		underBannerInstagram.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:Instagram");
				GameController.Instance.socialManager.OpenInstaGram ();
				Block ();
			});
			DelayedCaller.DelayedCall (1.0f, () =>
			{
				DispatchEvent (new GamePlayEvent (ON_UNDERBANNER_INSTAGRAM_CLICKED));
				DelayedCaller.DelayedCall (0.5f, () =>
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		}; 
		// Dispatches rewardShareCoin through OnCoinReceived at 1.0 s; nothing here checks a result
		// from the share call before granting it.
		underBannerShare.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:Share");
				shareManager.Share ("OMG! I scored " + GameController.Instance.CurrentScore + " points in #Fit ! Can you beat my score?" + GameController.Instance.dataManager.configurationData.storeLink);
				Block ();
			});
			DelayedCaller.DelayedCall (1.0f, () =>
			{
				GameController.Instance.ui.DisBlock();
				DispatchEvent (new GamePlayEvent ("OnCoinReceived", dataManager.configurationData.rewardShareCoin));
			});
		};
		// Unlike the rewarded share, this one never calls Block, so the strip stays clickable
		// after sharing, and it dispatches no coins.
		underBannerShareNoReward.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:Share");
				shareManager.SharePromotionShot ("Fit shapes and collect characters. " + GameController.Instance.dataManager.configurationData.storeLink);
			});
			DelayedCaller.DelayedCall (1.0f, () =>
			{
				GameController.Instance.ui.DisBlock();
			});
		};
		// likeRewarded is set and saved in the same delayed step that dispatches the coins, so it
		// is persisted only after the 1.0 s delay.
		underBannerLike.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{

				GameAnalytics.NewDesignEvent ("Banner:Like");
				Application.OpenURL (dataManager.configurationData.facebookLink);
				Block ();
			});
			DelayedCaller.DelayedCall (1.0f, () =>
			{
				DispatchEvent (new GamePlayEvent ("OnCoinReceived", dataManager.configurationData.rewardLikeCoin));
				GameController.Instance.ui.DisBlock();
				dataManager.playerData.likeRewarded = true;
				dataManager.SaveData();
			});
		};
		// The reward call is nested inside the 0.2 s step, so coins arrive and reviewRewarded is
		// saved about 1.2 s after the click; ShowRandom reads that flag to stop offering the
		// review.
		underBannerReview.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:Review");
				Application.OpenURL (dataManager.configurationData.reviewPlayStoreLink);
				DelayedCaller.DelayedCall (1.0f, () =>
				{
					DispatchEvent (new GamePlayEvent ("OnCoinReceived", dataManager.configurationData.rewardReviewCoin));
					GameController.Instance.ui.DisBlock();
					dataManager.playerData.reviewRewarded = true;
					dataManager.SaveData();
				});
				Block ();
			});
		};
		// Returns before blocking anything if ads are already removed. The purchase callbacks on
		// the shared iapManager are reassigned on every click, replacing earlier handlers. On
		// failure only the global UI is unblocked, and this strip stays interactive.
		underBannerNoAds.OnUnderBannerClicked = () =>
		{
			if (dataManager.playerData.noads)
			{
				return;
			}
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameAnalytics.NewDesignEvent ("Banner:NoAds");

				iapManager.OnPurchaseSucceed = () =>
				{
					GameController.Instance.ui.DisBlock();
					dataManager.playerData.noads = true;
					dataManager.SaveData ();
					Block ();
				};

				iapManager.OnPurchaseFail = () =>
				{
					GameController.Instance.ui.DisBlock();
				};

				iapManager.PurchaseProduct (dataManager.GetProductDataByType (ProductDataType.NO_ADS));
			});
		};
		// Same flow as the no-ads button, but it buys the NO_ADS_SALE product.
		underBannerNoAdsSale.OnUnderBannerClicked = () =>
		{
			if (dataManager.playerData.noads)
			{
				return;
			}
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				
				GameAnalytics.NewDesignEvent ("Banner:NoAdsSale");

				iapManager.OnPurchaseSucceed = () =>
				{
					GameController.Instance.ui.DisBlock();
					dataManager.playerData.noads = true;
					dataManager.SaveData ();
					Block ();
				};

				iapManager.OnPurchaseFail = () =>
				{
					GameController.Instance.ui.DisBlock();
				};

				iapManager.PurchaseProduct (dataManager.GetProductDataByType (ProductDataType.NO_ADS_SALE));
			});
		};
		// Pauses the game before the rewarded video and resumes it on either outcome; only success
		// dispatches bannerRewardAdCoin. The adsManager handlers are overwritten on each click.
		underBannerRewardAds.OnUnderBannerClicked = () =>
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall (0.2f, () =>
			{
				GameController.Instance.Pause();
				adsManager.OnAdsSucceed = () =>
				{
					GameController.Instance.Resume ();
					GameController.Instance.ui.DisBlock();
					GameAnalytics.NewDesignEvent ("Banner:RewardAds", dataManager.configurationData.rewardAdCoin);
					GameAnalytics.NewDesignEvent ("Ads:UnderBannerRewardAds", dataManager.configurationData.rewardAdCoin);
					DispatchEvent (new GamePlayEvent ("OnCoinReceived", dataManager.configurationData.bannerRewardAdCoin));
				};
				adsManager.OnAdsFailed = () =>
				{
					GameController.Instance.Resume ();
					GameController.Instance.ui.DisBlock();
				};
				adsManager.ShowRewardedVideo ();

			});
		};
	}

	/// <summary>
	/// Refreshes the texts before fading in, so the reward amounts match the current configuration.
	/// </summary>
	public void Show()
	{
		ResetText ();
		this.DoAlpha (1.0f, 0.3f).SetEase (Ease.OutSine);;
	}

	public void Hide()
	{
		this.DoAlpha (0.0f, 0.5f).SetEase (Ease.OutSine);
	}

	/// <summary>
	/// Every Show variant follows this order: re-enable clicks, hide all buttons, activate one,
	/// then fade in.
	/// </summary>
	public void ShowFacebook()
	{
		Disblock ();
		HideAll ();
		this.underBannerFacebook.gameObject.SetActive (true);
		Show ();
	}

	public void ShowInstagram()
	{
		Disblock ();
		HideAll ();
		this.underBannerInstagram.gameObject.SetActive (true);
		Show ();
	}

	public void ShowShare()
	{
		Disblock ();
		HideAll ();
		this.underBannerShare.gameObject.SetActive (true);
		Show ();
	}

	public void ShowShareNoReward()
	{
		Disblock ();
		HideAll ();
		this.underBannerShareNoReward.gameObject.SetActive (true);
		Show ();
	}

	public void ShowLike()
	{
		Disblock ();
		HideAll ();
		this.underBannerLike.gameObject.SetActive (true);
		Show ();
	}

	public void ShowReview()
	{
		Disblock ();
		HideAll ();
		this.underBannerReview.gameObject.SetActive (true);
		Show ();
	}

	public void ShowNoAds()
	{
		Disblock ();
		HideAll ();
		this.underBannerNoAds.gameObject.SetActive (true);
		Show ();
	}

	public void ShowNoAdsSale()
	{
		Disblock ();
		HideAll ();
		this.underBannerNoAdsSale.gameObject.SetActive (true);
		Show ();
	}

	public void ShowRewardAds()
	{
		Disblock ();
		HideAll ();
		this.underBannerRewardAds.gameObject.SetActive (true);
		Show ();
	}

	/// <summary>
	/// Deactivates all nine buttons and leaves alpha and interactability unchanged.
	/// </summary>
	public void HideAll()
	{
		this.underBannerFacebook.gameObject.SetActive (false);
		this.underBannerInstagram.gameObject.SetActive (false);
		this.underBannerShare.gameObject.SetActive (false);
		this.underBannerShareNoReward.gameObject.SetActive (false);
		this.underBannerReview.gameObject.SetActive (false);
		this.underBannerLike.gameObject.SetActive (false);
		this.underBannerNoAdsSale.gameObject.SetActive (false);
		this.underBannerNoAds.gameObject.SetActive (false);
		this.underBannerRewardAds.gameObject.SetActive (false);
	}
}
