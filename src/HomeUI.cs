/*
 * Runs the home screen's theme carousel. It shows or hides the play, unlock, social and challenge
 * buttons by scaling their cached RectTransforms with DOTween, and reports clicks by dispatching
 * GamePlayEvents. Start caches the transforms and wires the buttons, so it must run before
 * HideAll, ResetUI, HideUI or UnLock. Show sets the starting theme and fades the screen in. After
 * that, Update polls the block holder's CurrentIndex; when a swipe or an arrow changes it, Update
 * adopts the new index and calls ResetUI to show the controls for that theme.
 */
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GaldaBex.Utils;
using TMPro;

public class HomeUI : UIComponent
{
	/// <summary>
	/// Event names dispatched from the button handlers, kept public so listeners can match them.
	/// </summary>
	public const string ON_HOME_CHALLENGE_CLICKED = "OnHomeChallengeClicked";
	public const string ON_HOME_WATCHAD_CLICKED = "OnHomeWatchadClicked";
	public const string ON_HOME_UNLOCK_CLICKED = "OnHomeUnlockClicked";
	public const string ON_HOME_SETTING_CLICKED = "OnHomeSettingClicked";

	public GameController gameController;
	public SceneParticleGenerator sceneParticleGenerator;
	public UnderBannerUI underBannerUI;
	public UIButton settingButton;
	public UITextButton challengeIcon;
	public UIButton playButton;
	public UIButton leftArrow;
	public UIButton rightArrow;
	public UITextButton unlockButton;
	public UITextButton facebookButton;
	public UITextButton instagramButton;
	public UITextButton challengeButton;
	public IndicatorHolder indicatorHolder;
	public SwipeController swipeController;
	public BlockHolder blockHolder;
	public BackGround backGround;

	/// <summary>
	/// Turns on the polling in Update. Show sets it true; Hide and the play and challenge clicks
	/// set it false, so swipes stop re-laying out the UI once the screen is left.
	/// </summary>
	[System.NonSerialized]
	public bool updateEnabled = false;

	/// <summary>
	/// Theme index the buttons were last laid out for; Update compares it with the block holder's
	/// CurrentIndex to detect a change.
	/// </summary>
	private int cursor = 0;
	private int themeCount = 0;
	/// <summary>
	/// Cached in Start and scaled by every show and hide method; zero scale is how a button is
	/// hidden.
	/// </summary>
	private RectTransform playButtonTransform;
	private RectTransform unlockTransform;
	private RectTransform facebookTransform;
	private RectTransform instagramTransform;
	private RectTransform challengeTransform;
	private RectTransform challengeIconTransform;


	public override void Start()
	{
		base.Start();

		playButtonTransform = playButton.GetComponent<RectTransform>();
		unlockTransform = unlockButton.GetComponent<RectTransform>();
		facebookTransform = facebookButton.GetComponent<RectTransform>();
		instagramTransform = instagramButton.GetComponent<RectTransform>();
		challengeTransform = challengeButton.GetComponent<RectTransform>();
		challengeIconTransform = challengeIcon.GetComponent<RectTransform>();

		// Snaps the holder straight to the cursor's theme before starting, so a drag or tween
		// still in progress cannot leave it between blocks.
		playButton.button.onClick.AddListener(() =>
		{
			swipeController.defaultBlockHolder.MoveToImmediately(cursor);
			updateEnabled = false;
			DispatchEvent(new GamePlayEvent("DoStartGame"));
		});
		challengeIcon.button.onClick.AddListener(() => 
		{
			swipeController.defaultBlockHolder.MoveToImmediately(cursor);
			updateEnabled = false;
			DispatchEvent(new GamePlayEvent(ON_HOME_CHALLENGE_CLICKED));
		});
		settingButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_HOME_SETTING_CLICKED));
		});
		unlockButton.button.onClick.AddListener(() => 
		{
			DispatchEvent(new GamePlayEvent(ON_HOME_UNLOCK_CLICKED));
		});
		// Blocks the UI, logs and opens the link after 0.2s, dispatches the banner event at 1.0s
		// and unblocks at 1.5s. Each click schedules its own set of calls.
		facebookButton.button.onClick.AddListener(() => 
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall(0.2f, () =>
			{
				GameAnalytics.NewDesignEvent("Banner:Facebook");
				GameController.Instance.socialManager.OpenFaceBook();
			});
			DelayedCaller.DelayedCall(1.0f, () =>
			{
				DispatchEvent(new GamePlayEvent("OnUnderBannerFacebookClicked"));
				DelayedCaller.DelayedCall(0.5f, () =>
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		});
		instagramButton.button.onClick.AddListener(() => 
		{
			GameController.Instance.ui.Block();
			DelayedCaller.DelayedCall(0.2f, () =>
			{
				GameAnalytics.NewDesignEvent("Banner:Instagram");
				GameController.Instance.socialManager.OpenInstaGram();
			});
			DelayedCaller.DelayedCall(1.0f, () =>
			{
				DispatchEvent(new GamePlayEvent("OnUnderBannerInstagramClicked"));
				DelayedCaller.DelayedCall(0.5f, () =>
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		});
		// The first arrow click ever logs one analytics event; the flag lives on playerData, so
		// later clicks skip it.
		leftArrow.button.onClick.AddListener(() => 
		{
			if (!dataManager.playerData.everButtonClickAtHome)
			{
				dataManager.playerData.everButtonClickAtHome = true;
				GameAnalytics.NewDesignEvent("Home:Button");
			}
			OnLeftButtonClicked();
		});
		rightArrow.button.onClick.AddListener(() => 
		{
			if (!dataManager.playerData.everButtonClickAtHome)
			{
				dataManager.playerData.everButtonClickAtHome = true;
				GameAnalytics.NewDesignEvent("Home:Button");
			}
			OnRightButtonClicked();
		});

		// Pointer down and up on the arrows are forwarded to the swipe controller, so pressing an
		// arrow also starts and ends a drag. The same two entry objects are added to both arrows.
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(swipeController.OnMouseDowned);

		EventTrigger.Entry entry2 = new EventTrigger.Entry();
		entry2.eventID = EventTriggerType.PointerUp;
		entry2.callback.AddListener(swipeController.OnMouseUped);

		leftArrow.GetComponent<EventTrigger>().triggers.Add(entry);
		rightArrow.GetComponent<EventTrigger>().triggers.Add(entry);
		leftArrow.GetComponent<EventTrigger>().triggers.Add(entry2);
		rightArrow.GetComponent<EventTrigger>().triggers.Add(entry2);
		// All buttons start at zero scale until Show lays them out.
		HideAll();
	}

	/// <summary>
	/// Starts the holder moving toward themeIndex, zero-scales every button and then lets
	/// ResetUI(0) choose the set to show. The screen fades to full alpha over 0.5s. The page
	/// counter shows the block holder's current index, not themeIndex.
	/// </summary>
	public void Show(int themeIndex, int themeCount)
	{
		updateEnabled = true;
		cursor = themeIndex;
		swipeController.MoveTo(cursor);
		this.themeCount = themeCount;
		HideAll();
		ResetText();
		indicatorHolder.Reset(themeCount);
		indicatorHolder.SetCursor(blockHolder.defaultBlockHolder.CurrentIndex);
		ResetUI(0.0f);
		this.DoAlpha(1.0f, 0.5f);
	}

	public void Hide()
	{
		updateEnabled = false;
		this.DoAlpha(0.0f, 0.5f);
	}

	/// <summary>
	/// Builds labels with TextMeshPro sprite tags. The unlock price comes from
	/// gameController.CurrentTheme. The challenge label shows ChallengeScore over the length of
	/// challengeCompleted, for example 3/10.
	/// </summary>
	public override void ResetText()
	{
		unlockButton.text.text = dataManager.gameTextData.Unlock.Text + " <sprite=2> " + gameController.CurrentTheme.price;
		facebookButton.text.text = dataManager.gameTextData.Unlock.Text + "    <sprite=0>";
		instagramButton.text.text = dataManager.gameTextData.Unlock.Text + "    <sprite=8>";
		challengeIcon.text.text = dataManager.gameTextData.Challenge.Text;
		challengeButton.text.text = "<sprite=10>" + dataManager.gameTextData.Challenge.Text + " " + dataManager.playerData.ChallengeScore + "/" + dataManager.playerData.challengeCompleted.Length;
	}

	/// <summary>
	/// Does nothing while disabled, fully transparent or with no blocks. When the holder's index
	/// differs from cursor, it plays the swipe sound, updates the counter, adopts the index and
	/// rebuilds the buttons.
	/// </summary>
	private void Update()
	{
		if (!updateEnabled)
		{
			return;
		}
		if (Alpha == 0)
		{
			return;
		}
		if (swipeController.Length == 0)
		{
			return;
		}
		if (cursor != blockHolder.defaultBlockHolder.CurrentIndex)
		{
			soundEffector.PlaySound("Swipe", 1, 1);
			indicatorHolder.SetCursor(blockHolder.defaultBlockHolder.CurrentIndex);
			cursor = blockHolder.defaultBlockHolder.CurrentIndex;
			ResetUI(0.2f);
		}
	}

	/// <summary>
	/// Starts the tween, shrinks the buttons and blocks input. Sound is muted from 0.01s and
	/// restored at 0.1s, when input is unblocked, so a swipe sound Update plays in that window is
	/// silent. cursor is not changed here; Update changes it when the holder's index changes.
	/// </summary>
	public void MoveTo(int index)
	{
		swipeController.MoveTo(index);
		HideUI();
		DispatchEvent(new GamePlayEvent("DoBlockUI"));
		DelayedCaller.DelayedCall(0.01f, () =>
		{
			soundEffector.Mute = true;
		});
		DelayedCaller.DelayedCall(0.1f, () =>
		{
			DispatchEvent(new GamePlayEvent("DoDisblockUI"));
			soundEffector.Mute = false;
		});
	}

	/// <summary>
	/// Does nothing on the first theme; otherwise it follows the same sequence as MoveTo with
	/// cursor - 1.
	/// </summary>
	public void OnLeftButtonClicked()
	{
		if (cursor == 0)
		{
			return;
		}
		swipeController.MoveTo(cursor - 1);
		HideUI();
		DispatchEvent(new GamePlayEvent("DoBlockUI"));
		DelayedCaller.DelayedCall(0.01f, () =>
		{
			soundEffector.Mute = true;
		});
		DelayedCaller.DelayedCall(0.1f, () =>
		{
			DispatchEvent(new GamePlayEvent("DoDisblockUI"));
			soundEffector.Mute = false;
		});
	}

	/// <summary>
	/// Returns when cursor equals themeCount; otherwise it follows the MoveTo sequence with cursor
	/// + 1.
	/// </summary>
	public void OnRightButtonClicked()
	{
		if (cursor == themeCount)
		{
			return;
		}
		swipeController.MoveTo(cursor + 1);
		HideUI();
		DispatchEvent(new GamePlayEvent("DoBlockUI"));
		DelayedCaller.DelayedCall(0.01f, () =>
		{
			soundEffector.Mute = true;
		});
		DelayedCaller.DelayedCall(0.1f, () =>
		{
			DispatchEvent(new GamePlayEvent("DoDisblockUI"));
			soundEffector.Mute = false;
		});
	}

	public void HideAll()
	{
		playButtonTransform.localScale = Vector3.zero;
		unlockTransform.localScale = Vector3.zero;
		facebookTransform.localScale = Vector3.zero;
		instagramTransform.localScale = Vector3.zero;
		challengeTransform.localScale = Vector3.zero;
		challengeIconTransform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Kills running tweens on all six transforms first, so a leftover HideUI shrink cannot
	/// overwrite the scales set here. The theme counts as unlocked when its ID is in
	/// availableThemes. Arrows hide at the ends: with themeCount 5, cursor 0 hides the left arrow
	/// and cursor 4 hides the right. ResetText runs after OnThemeChanged is dispatched.
	/// </summary>
	public void ResetUI(float duration)
	{
		DOTween.Kill(unlockTransform);
		DOTween.Kill(facebookTransform);
		DOTween.Kill(instagramTransform);
		DOTween.Kill(playButtonTransform);
		DOTween.Kill(challengeTransform);
		DOTween.Kill(challengeIconTransform);
		if (dataManager.playerData.availableThemes.Contains(dataManager.themeDatas[cursor].ID))
		{
			ShowUnlockedUI();
		}
		else
		{
			ShowLockedUI();
		}
		if (cursor == 0)
		{
			leftArrow.gameObject.SetActive(false);
		}
		else
		{
			leftArrow.gameObject.SetActive(true);
		}
		if (cursor == themeCount - 1)
		{
			rightArrow.gameObject.SetActive(false);
		}
		else
		{
			rightArrow.gameObject.SetActive(true);
		}
		DispatchEvent(new GamePlayEvent("OnThemeChanged", dataManager.themeDatas[cursor]));
		ResetText();
	}

	/// <summary>
	/// Shrinks every button to zero over 0.15s while the carousel moves; the next ResetUI kills
	/// these tweens.
	/// </summary>
	private void HideUI()
	{
		playButtonTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		unlockTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		facebookTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		instagramTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		challengeTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		challengeIconTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
	}
	/// <summary>
	/// Hides the play button and the challenge icon with zero-length tweens. Only the unlock button
	/// matching the theme's purchaseType grows to full size over 0.1s; the others are zeroed at
	/// once. The banner depends on purchaseType and internet availability, and Challenge always
	/// uses ShowShareNoReward. A purchaseType outside these four cases changes only the play button
	/// and the challenge icon.
	/// </summary>
	private void ShowLockedUI()
	{
		playButtonTransform.DOScale(Vector3.zero, 0.0f).SetEase(Ease.InSine);
		challengeIconTransform.DOScale(Vector3.zero, 0.0f).SetEase(Ease.InSine);
		switch (dataManager.themeDatas[cursor].purchaseType)
		{
			case PurchaseType.Coin:
				unlockTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutSine);
				facebookTransform.localScale = Vector3.zero;
				instagramTransform.localScale = Vector3.zero;
				challengeTransform.localScale = Vector3.zero;
				if (gameController.IsInternetAvailable)
				{
					underBannerUI.ShowRewardAds();
				}
				else
				{
					underBannerUI.ShowShareNoReward();
				}
				break;
			case PurchaseType.Facebook:
				unlockTransform.localScale = Vector3.zero;
				facebookTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutSine);
				instagramTransform.localScale = Vector3.zero;
				challengeTransform.localScale = Vector3.zero;
				if (gameController.IsInternetAvailable)
				{
					underBannerUI.ShowFacebook();
				}
				else
				{
					underBannerUI.ShowShareNoReward();
				}
				break;
			case PurchaseType.Instagram:
				unlockTransform.localScale = Vector3.zero;
				facebookTransform.localScale = Vector3.zero;
				instagramTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutSine);
				challengeTransform.localScale = Vector3.zero;
				if (gameController.IsInternetAvailable)
				{
					underBannerUI.ShowInstagram();
				}
				else
				{
					underBannerUI.ShowShareNoReward();
				}
				break;
			case PurchaseType.Challenge:
				unlockTransform.localScale = Vector3.zero;
				facebookTransform.localScale = Vector3.zero;
				instagramTransform.localScale = Vector3.zero;
				challengeTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutSine);
				underBannerUI.ShowShareNoReward();
				break;
		}
	}

	/// <summary>
	/// Grows the play button to 1.1 scale and the challenge icon to full scale, zeroes every
	/// unlock-style button and shows a random banner.
	/// </summary>
	private void ShowUnlockedUI()
	{
		playButtonTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.1f).SetEase(Ease.OutSine);
		challengeIconTransform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InSine);
		unlockTransform.localScale = Vector3.zero;
		facebookTransform.localScale = Vector3.zero;
		instagramTransform.localScale = Vector3.zero;
		challengeTransform.localScale = Vector3.zero;

		underBannerUI.ShowRandom();
	}

	/// <summary>
	/// Moves from the locked layout to the unlocked one in place. The unlock buttons shrink over
	/// 0.15s, and the play button starts growing only after a 0.2s delay. The banner is reached
	/// through GameController.Instance rather than the underBannerUI field.
	/// </summary>
	public void UnLock()
	{
		unlockTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		facebookTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		instagramTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		challengeTransform.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InSine);
		playButtonTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f).SetDelay(0.2f).SetEase(Ease.OutSine);
		challengeIconTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InSine);

		GameController.Instance.ui.underBannerUI.ShowShareNoReward();
	}

	/// <summary>
	/// Theme index the buttons are currently laid out for.
	/// </summary>
	public int Index
	{
		get
		{
			return cursor;
		}
	}
}
