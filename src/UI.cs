/*
 * Root UI controller that holds the panels, the two dimming layers, a full-screen black fader and
 * an input blocker. Awake activates the fader and the listed panels so they initialize. It also
 * subscribes to the DoBlockUI and DoDisblockUI command events, so other code can toggle the
 * blocker without a reference to this object. Reset hides panels by zeroing their Alpha rather
 * than deactivating them. ResetText reapplies localized text on the panels it lists.
 */
using UnityEngine;
using DG.Tweening;
using eDriven.Core.Events;

public class UI : MonoBehaviour
{
	public RectTransform holder;
	public CanvasGroup blackFader;

    public TitleUI titleUI;
    public HomeUI homeUI;
    public TutorialUI tutorialUI;
    public CoinUI coinUI;
    public PlayUI playUI;
    public SaveLifeUI saveLifeUI;
    public ResultUI resultUI;
    public SettingUI settingUI;
    public LanguageUI languageUI;
    public WatchAdUI watchAdUI;
    public ConfirmPopupUI confirmPopupUI;
    public CancelPopupUI cancelPopupUI;
    public UnderBannerUI underBannerUI;
    public FreeGiftUI freeGiftUI;
	public ChallengeUI challengeUI;
    public PauseUI pauseUI;

    public Dimming dimming;
    public Dimming popupDimming;

    public UnityEngine.UI.Button blocker;

	public const string DO_BLOCK_UI = "DoBlockUI";
	public const string DO_DISBLOCK_UI = "DoDisblockUI";

    // Awake is called before Start
    void Awake()
    {
		// The fader starts fully opaque, so the screen stays covered until FadeIn is called.
		blackFader.alpha = 1f;

        dimming.gameObject.SetActive(true);
        popupDimming.gameObject.SetActive(true);
        blackFader.gameObject.SetActive(true);
        playUI.gameObject.SetActive(true);
        titleUI.gameObject.SetActive(true);
        saveLifeUI.gameObject.SetActive(true);
        resultUI.gameObject.SetActive(true);
        homeUI.gameObject.SetActive(true);
        tutorialUI.gameObject.SetActive(true);
        settingUI.gameObject.SetActive(true);
        languageUI.gameObject.SetActive(true);
        watchAdUI.gameObject.SetActive(true);
        confirmPopupUI.gameObject.SetActive(true);
        cancelPopupUI.gameObject.SetActive(true);
        underBannerUI.gameObject.SetActive(true);
        freeGiftUI.gameObject.SetActive(true);
		challengeUI.gameObject.SetActive(true);

        pauseUI.gameObject.SetActive(true);

		// Listeners are registered in Awake so they exist before other objects' Start methods in
		// the scene can dispatch these events.
		GaldaBex.MVC.CommandManager.AddEventListener(DO_BLOCK_UI, (eDriven.Core.Events.Event evt)=>{
			this.Block();
		});

		GaldaBex.MVC.CommandManager.AddEventListener(DO_DISBLOCK_UI, (eDriven.Core.Events.Event evt) =>
		{
			DisBlock();
		});

    }

    public void ResetText()
    {
        playUI.ResetText();
        titleUI.ResetText();
        saveLifeUI.ResetText();
        resultUI.ResetText();
        homeUI.ResetText();
        tutorialUI.ResetText();
        settingUI.ResetText();
        watchAdUI.ResetText();
        confirmPopupUI.ResetText();
        cancelPopupUI.ResetText();
        underBannerUI.ResetText();
        challengeUI.ResetText();
        pauseUI.ResetText();
    }

    public void Reset()
    {
        dimming.Hide();
        popupDimming.Hide();

        coinUI.Alpha = 0f;
        playUI.Alpha = 0f;
        titleUI.Alpha = 0f;
        saveLifeUI.Alpha = 0f;
        resultUI.Alpha = 0f;
        homeUI.Alpha = 0f;
        tutorialUI.Alpha = 0f;
        settingUI.Alpha = 0f;
        languageUI.Alpha = 0f;
        watchAdUI.Alpha = 0f;
        confirmPopupUI.Alpha = 0f;
        cancelPopupUI.Alpha = 0f;
        underBannerUI.Alpha = 0f;
        freeGiftUI.Alpha = 0f;
		challengeUI.Alpha = 0f;
        pauseUI.Alpha = 0f;
        coinUI.Reset();
    }

    void Start()
    {
		// The blocker starts inactive, so input stays open until DoBlockUI or Block is used.
		DisBlock();
	}

    public void FadeIn(float time)
    {
        // The fader is deactivated only when the fade to 0 completes. FadeOut reactivates it
        // first, because an inactive fader would not show its alpha.
        DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 0f, time).OnComplete(() => { blackFader.gameObject.SetActive(false); });
    }

    public void FadeOut(float time)
    {
        blackFader.gameObject.SetActive(true);
        DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 1f, time);
    }
    public void Block()
	{
		blocker.gameObject.SetActive(true);
	}
	
	public void DisBlock()
	{
		blocker.gameObject.SetActive(false);
	}
	
	public bool IsBlocked
	{
		get
		{
			// activeSelf reads the blocker's own flag, so this reports the Block/DisBlock state
			// even while a parent is inactive.
			return blocker.gameObject.activeSelf;
		}
	}
}
