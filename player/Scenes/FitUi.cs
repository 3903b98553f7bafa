using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The main scene's UI canvas as the editor holds it: the UI component with every panel and every
// child each panel reads, named after the fields. Draw order is hierarchy order (later on top):
// TapArea lowest, then the panels with their dimmings between them, then the blocker, then the fader.
public static class FitUi
{
	public static EventTrigger SwipeArea;
	public static EventTrigger TapArea;

	static readonly Color Clear = new Color(0f, 0f, 0f, 0f);
	static Transform holder;

	public static void Build()
	{
		// Panels and dimmings go under holder. The blocker and fader are later children of the
		// canvas itself, so they draw above everything in holder.
		UI ui = SceneKit.MakeUi("Canvas", null, true, typeof(UI)).GetComponent<UI>();
		ui.holder = SceneKit.MakeUi("holder", ui.transform, true).GetComponent<RectTransform>();
		holder = ui.holder;

		// The round's tap receiver sits under every panel, so a panel's own targets come first.
		TapArea = Trigger("TapArea", holder);

		ui.titleUI = BuildTitle();
		ui.homeUI = BuildHome();
		ui.tutorialUI = BuildTutorial();
		ui.playUI = BuildPlay();
		ui.saveLifeUI = BuildSaveLife();
		ui.resultUI = BuildResult();
		ui.underBannerUI = BuildUnderBanner();
		// The home panel shares the very same under-banner panel.
		ui.homeUI.underBannerUI = ui.underBannerUI;
		ui.coinUI = BuildCoin();
		ui.challengeUI = BuildChallenge();
		// Drawn above every panel made so far and below the setting and language panels;
		// popupDimming does the same for the popups after it.
		ui.dimming = Dim("dimming");
		ui.settingUI = BuildSetting();
		ui.languageUI = BuildLanguage();
		ui.popupDimming = Dim("popupDimming");
		ui.watchAdUI = BuildWatchAd();
		ui.freeGiftUI = BuildFreeGift();
		ui.confirmPopupUI = BuildConfirm();
		ui.cancelPopupUI = BuildCancel();
		ui.pauseUI = BuildPause();

		// Above every panel: the input blocker, then the black fader on top of all.
		ui.blocker = SceneKit.Button("blocker", ui.transform, true);
		ui.blocker.GetComponent<Image>().color = Clear;
		// Solid black; the CanvasGroup's alpha is what fades it.
		GameObject fader = SceneKit.MakeUi("blackFader", ui.transform, true, typeof(CanvasGroup), typeof(Image));
		fader.GetComponent<Image>().color = Color.black;
		ui.blackFader = fader.GetComponent<CanvasGroup>();
	}

	static TitleUI BuildTitle()
	{
		TitleUI p = Panel<TitleUI>("TitleUI");
		p.gameObject.AddComponent<Animator>();
		p.tapListener = SceneKit.Button("tapListener", p.transform, true);
		// Invisible; only its Button matters.
		p.tapListener.GetComponent<Image>().color = Clear;
		p.TitleImage = Img("TitleImage", p.transform);
		p.block = Img("block", p.transform);
		p.hole = Img("hole", p.transform);
		return p;
	}

	static HomeUI BuildHome()
	{
		HomeUI p = Panel<HomeUI>("HomeUI");
		Transform t = p.transform;
		// The swipe area is the home panel's lowest child: the panel's buttons are drawn above it,
		// and it goes away with the panel, so the round's TapArea gets the taps in play.
		SwipeArea = Trigger("SwipeArea", t);
		// Both labels start at "1", as in 1 of 1 themes.
		p.indicatorHolder = SceneKit.MakeUi("indicatorHolder", t, false, typeof(IndicatorHolder)).GetComponent<IndicatorHolder>();
		p.indicatorHolder.currentTheme = SceneKit.Text("currentTheme", p.indicatorHolder.transform, "1");
		p.indicatorHolder.totalTheme = SceneKit.Text("totalTheme", p.indicatorHolder.transform, "1");
		p.leftArrow = UiButton("leftArrow", t);
		// Each arrow carries an EventTrigger as well as its Button.
		p.leftArrow.gameObject.AddComponent<EventTrigger>();
		p.rightArrow = UiButton("rightArrow", t);
		p.rightArrow.gameObject.AddComponent<EventTrigger>();
		p.playButton = UiButton("playButton", t);
		ChallengeIcon icon = TextButton<ChallengeIcon>("challengeIcon", t);
		icon.badge = Img("badge", icon.transform);
		icon.newText = SceneKit.Text("newText", icon.transform, "NEW");
		p.challengeIcon = icon;
		p.unlockButton = TextButton<UITextButton>("unlockButton", t);
		p.facebookButton = TextButton<UITextButton>("facebookButton", t);
		p.instagramButton = TextButton<UITextButton>("instagramButton", t);
		p.challengeButton = TextButton<UITextButton>("challengeButton", t);
		p.settingButton = UiButton("settingButton", t);
		return p;
	}

	static TutorialUI BuildTutorial()
	{
		TutorialUI p = Panel<TutorialUI>("TutorialUI");
		p.makeBiggerPlanet = SceneKit.Text("makeBiggerPlanet", p.transform);
		// One guide object: its CanvasGroup fades it, its Animator plays the tap hand.
		GameObject guide = SceneKit.MakeUi("tapGuide", p.transform, false, typeof(CanvasGroup), typeof(Animator));
		Img("hand", guide.transform);
		p.tapGuideCanvasGroup = guide.GetComponent<CanvasGroup>();
		p.tapGuideAnimator = guide.GetComponent<Animator>();
		return p;
	}

	static PlayUI BuildPlay()
	{
		PlayUI p = Panel<PlayUI>("PlayUI");
		p.currentScore = SceneKit.Text("currentScore", p.transform, "1");
		p.crown = Img("crown", p.transform);
		p.bestScore = SceneKit.Text("bestScore", p.transform, "0");
		LifeIndicator life = SceneKit.MakeUi("lifeIndicator", p.transform, false, typeof(LifeIndicator)).GetComponent<LifeIndicator>();
		life.heartImage = Img("heartImage", life.transform);
		life.remainTimeText = SceneKit.Text("remainTimeText", life.transform, "0");
		// RGB 255, 93, 143 as fractions; 93 / 255 is about 0.365.
		life.highlightColor = new Color(1f, 93f / 255f, 143f / 255f);
		p.lifeIndicator = life;
		return p;
	}

	static SaveLifeUI BuildSaveLife()
	{
		SaveLifeUI p = Panel<SaveLifeUI>("SaveLifeUI");
		Transform t = p.transform;
		p.Diamond = Img("Diamond", t);
		p.DiamondLeft = Img("DiamondLeft", t);
		p.DiamondRight = Img("DiamondRight", t);
		p.DiamondFill = Img("DiamondFill", t);
		p.Count = SceneKit.Text("Count", t, "5");
		p.WatchAdButton = SceneKit.Button("WatchAdButton", t);
		p.WatchAd = SceneKit.Text("WatchAd", p.WatchAdButton.transform);
		p.skipButton = SceneKit.Button("skipButton", t);
		p.TapToExit = SceneKit.Text("TapToExit", p.skipButton.transform);
		return p;
	}

	static ResultUI BuildResult()
	{
		ResultUI p = Panel<ResultUI>("ResultUI");
		Transform t = p.transform;
		// Tap anywhere restarts: the listener is the panel's lowest child, under its buttons.
		p.tapListener = SceneKit.Button("tapListener", t, true);
		p.tapListener.GetComponent<Image>().color = Clear;
		p.squareBannerGuideAbove = SceneKit.MakeUi("squareBannerGuideAbove", t, false).GetComponent<RectTransform>();
		p.squareBannerGuideLower = SceneKit.MakeUi("squareBannerGuideLower", t, false).GetComponent<RectTransform>();
		p.trophy = Img("trophy", t);
		p.Crown = Img("Crown", t);
		p.BestScore = SceneKit.Text("BestScore", t, "0");
		p.CurrentScore = SceneKit.Text("CurrentScore", t, "0");
		p.NewRecord = SceneKit.Text("NewRecord", t);
		p.successText = SceneKit.Text("successText", t);
		p.failText = SceneKit.Text("failText", t);
		p.TapToRestart = SceneKit.Text("TapToRestart", t);
		p.ScoreButton = UiButton("ScoreButton", t);
		p.FreeGiftButton = UiButton("FreeGiftButton", t);
		p.FreeGift = Img("FreeGift", p.FreeGiftButton.transform);
		return p;
	}

	static UnderBannerUI BuildUnderBanner()
	{
		UnderBannerUI p = Panel<UnderBannerUI>("UnderBannerUI");
		p.underBannerFacebook = SocialBanner("underBannerFacebook", p.transform);
		p.underBannerInstagram = SocialBanner("underBannerInstagram", p.transform);
		p.underBannerShare = Banner("underBannerShare", p.transform);
		p.underBannerShareNoReward = Banner("underBannerShareNoReward", p.transform);
		p.underBannerLike = Banner("underBannerLike", p.transform);
		p.underBannerReview = Banner("underBannerReview", p.transform);
		p.underBannerNoAds = Banner("underBannerNoAds", p.transform);
		p.underBannerNoAdsSale = Banner("underBannerNoAdsSale", p.transform);
		p.underBannerRewardAds = Banner("underBannerRewardAds", p.transform);
		return p;
	}

	static CoinUI BuildCoin()
	{
		CoinUI p = Panel<CoinUI>("CoinUI");
		// CoinUI.Start does not hide the panel; it starts clear until a screen shows it.
		p.canvasGroup.alpha = 0f;
		// The labels hold plain integers: CoinUI parses them back.
		p.currentCoin = SceneKit.Text("currentCoin", p.transform, "0");
		p.receivedCoin = SceneKit.Text("receivedCoin", p.transform, "0");
		p.receivedCoin.gameObject.AddComponent<CanvasGroup>();
		p.resultCoin = SceneKit.Text("resultCoin", p.transform, "0");
		p.resultCoin.gameObject.AddComponent<CanvasGroup>();
		return p;
	}

	static ChallengeUI BuildChallenge()
	{
		ChallengeUI p = Panel<ChallengeUI>("ChallengeUI");
		Transform t = p.transform;
		p.challengeText = SceneKit.Text("challengeText", t);
		p.progressText = SceneKit.Text("progressText", t);
		// Ten, the same as DataAssets' ten challenge files.
		const int count = 10;
		p.challengeProgress = new Image[count];
		p.challengeButtons = new ChallengeButton[count];
		for (int i = 0; i < count; i++)
		{
			// Named from 1 with two digits: "challengeProgress01" to "challengeProgress10".
			p.challengeProgress[i] = Img("challengeProgress" + (i + 1).ToString("00"), t);
		}
		for (int i = 0; i < count; i++)
		{
			// Buttons "challenge01" to "challenge10". Their children share the names "trophy",
			// "locked" and "number" and differ only by parent.
			Button b = SceneKit.Button("challenge" + (i + 1).ToString("00"), t);
			ChallengeButton c = b.gameObject.AddComponent<ChallengeButton>();
			c.button = b;
			c.background = b.GetComponent<Image>();
			c.trophy = Img("trophy", b.transform);
			c.locked = Img("locked", b.transform);
			c.number = SceneKit.Text("number", b.transform, (i + 1).ToString("00"));
			p.challengeButtons[i] = c;
		}
		p.closeButton = Close("closeButton", t);
		return p;
	}

	static SettingUI BuildSetting()
	{
		SettingUI p = Panel<SettingUI>("SettingUI");
		Transform t = p.transform;
		p.outLine = Img("outLine", t);
		p.setting = SceneKit.Text("setting", t);
		p.versionText = SceneKit.Text("versionText", t);
		p.facebookLikeButton = TextButton<UITextButton>("facebookLikeButton", t);
		p.noAdsButton = TextButton<UITextButton>("noAdsButton", t);
		p.soundButton = TextButton<UITextButton>("soundButton", t);
		p.languageButton = TextButton<UITextButton>("languageButton", t);
		p.restoreButton = TextButton<UITextButton>("restoreButton", t);
		p.tapticButton = TextButton<UITextButton>("tapticButton", t);
		p.testAdsButton = TextButton<UITextButton>("testAdsButton", t);
		p.closeButton = Close("closeButton", t);
		return p;
	}

	static LanguageUI BuildLanguage()
	{
		LanguageUI p = Panel<LanguageUI>("LanguageUI");
		Transform t = p.transform;
		p.Setting = SceneKit.Text("Setting", t);
		p.Language = SceneKit.Text("Language", t);
		// One fixed button per language, named after it, labelled in that language.
		Array languages = Enum.GetValues(typeof(GameLanguage));
		p.buttons = new LanguageUIButton[languages.Length];
		for (int i = 0; i < languages.Length; i++)
		{
			GameLanguage language = (GameLanguage)languages.GetValue(i);
			// Named after the enum value, for example "Korean".
			Button b = SceneKit.Button(language.ToString(), t);
			LanguageUIButton l = b.gameObject.AddComponent<LanguageUIButton>();
			l.button = b;
			l.language = language;
			l.text = SceneKit.Text("text", b.transform, NativeName(language));
			p.buttons[i] = l;
		}
		p.CloseButton = Close("CloseButton", t);
		return p;
	}

	static WatchAdUI BuildWatchAd()
	{
		WatchAdUI p = Panel<WatchAdUI>("WatchAdUI");
		p.WatchAd = SceneKit.Text("WatchAd", p.transform);
		p.CoinAmount = SceneKit.Text("CoinAmount", p.transform, "0");
		p.PlayButton = UiButton("PlayButton", p.transform);
		p.CloseButton = Close("CloseButton", p.transform);
		return p;
	}

	static FreeGiftUI BuildFreeGift()
	{
		FreeGiftUI p = Panel<FreeGiftUI>("FreeGiftUI");
		p.freeGift = Img("freeGift", p.transform).transform;
		p.coinEffect = SceneKit.Add<ParticleSystem>("coinEffect", p.transform);
		p.ribbon1Effect = SceneKit.Add<ParticleSystem>("ribbon1Effect", p.transform);
		p.ribbon2Effect = SceneKit.Add<ParticleSystem>("ribbon2Effect", p.transform);
		return p;
	}

	static ConfirmPopupUI BuildConfirm()
	{
		ConfirmPopupUI p = Panel<ConfirmPopupUI>("ConfirmPopupUI");
		p.Text = SceneKit.Text("Text", p.transform);
		p.ConfirmButton = TextButton<UITextButton>("ConfirmButton", p.transform);
		return p;
	}

	static CancelPopupUI BuildCancel()
	{
		CancelPopupUI p = Panel<CancelPopupUI>("CancelPopupUI");
		p.Text = SceneKit.Text("Text", p.transform);
		p.ConfirmButton = TextButton<UITextButton>("ConfirmButton", p.transform);
		p.CancelButton = TextButton<UITextButton>("CancelButton", p.transform);
		return p;
	}

	static PauseUI BuildPause()
	{
		PauseUI p = Panel<PauseUI>("PauseUI");
		// While paused this full-screen image takes the tap, so it only resumes (GameController's
		// mouse-down OnTapped) and the round's TapArea beneath does not drop a ring as well.
		SceneKit.MakeUi("resumeTarget", p.transform, true, typeof(Image)).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
		return p;
	}

	// Small shapes

	static T Panel<T>(string name) where T : UIComponent
	{
		T p = SceneKit.Panel<T>(name, holder);
		// CoinUI's Build sets this group's alpha, so the object SceneKit.Panel returns must carry
		// a CanvasGroup.
		p.canvasGroup = p.GetComponent<CanvasGroup>();
		return p;
	}

	static Image Img(string name, Transform parent)
	{
		return SceneKit.MakeUi(name, parent, false, typeof(Image)).GetComponent<Image>();
	}

	static EventTrigger Trigger(string name, Transform parent)
	{
		GameObject go = SceneKit.MakeUi(name, parent, true, typeof(Image), typeof(EventTrigger));
		go.GetComponent<Image>().color = Clear;
		return go.GetComponent<EventTrigger>();
	}

	static Dimming Dim(string name)
	{
		GameObject go = SceneKit.MakeUi(name, holder, true, typeof(Image), typeof(Dimming));
		go.GetComponent<Image>().color = Clear;
		return go.GetComponent<Dimming>();
	}

	static UIButton UiButton(string name, Transform parent)
	{
		Button b = SceneKit.Button(name, parent);
		UIButton u = b.gameObject.AddComponent<UIButton>();
		u.button = b;
		return u;
	}

	static T TextButton<T>(string name, Transform parent) where T : UITextButton
	{
		Button b = SceneKit.Button(name, parent);
		T u = b.gameObject.AddComponent<T>();
		u.button = b;
		// Every text button's label is named "text", lower case; banner labels below use "Text".
		u.text = SceneKit.Text("text", b.transform);
		return u;
	}

	static CloseButton Close(string name, Transform parent)
	{
		Button b = SceneKit.Button(name, parent);
		CloseButton c = b.gameObject.AddComponent<CloseButton>();
		c.button = b;
		return c;
	}

	static UnderBannerButton Banner(string name, Transform parent)
	{
		Button b = SceneKit.Button(name, parent);
		UnderBannerButton u = b.gameObject.AddComponent<UnderBannerButton>();
		u.button = b;
		u.Text = SceneKit.Text("Text", b.transform);
		return u;
	}

	// The Facebook and Instagram offers are found by UnderBannerUI through their two labels.
	static UnderBannerButton SocialBanner(string name, Transform parent)
	{
		Button b = SceneKit.Button(name, parent);
		UnderBannerButton u = b.gameObject.AddComponent<UnderBannerButton>();
		u.button = b;
		// This label is made but not stored; only LikeText goes into the field.
		SceneKit.Text("FreeCharacterText", b.transform);
		u.Text = SceneKit.Text("LikeText", b.transform);
		return u;
	}

	static string NativeName(GameLanguage language)
	{
		// Matched by name; any value not listed, "English" included if present, shows its enum
		// name. "Portugues" is spelled as the enum spells it.
		switch (language.ToString())
		{
			case "Korean": return "한국어";
			case "ChineseSimplified": return "简体中文";
			case "ChineseTraditional": return "繁體中文";
			case "Japanese": return "日本語";
			case "French": return "Français";
			case "German": return "Deutsch";
			case "Spanish": return "Español";
			case "Portugues": return "Português";
			case "Italian": return "Italiano";
			case "Russian": return "Русский";
			case "Arabic": return "العربية";
			default: return language.ToString();
		}
	}
}
