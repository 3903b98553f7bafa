/*
 * Settings panel that fills its labels from the data manager's localized text and player flags,
 * and turns most button clicks into a named GamePlayEvent dispatched to listeners instead of
 * acting on them. The test-ads button is the exception: it opens the Heyzap mediation test suite
 * directly. Start wires the listeners once, while ResetText can be rerun whenever text or flags
 * change. Show calls ResetText before animating in, so the labels match the current settings each
 * time the panel appears. Show and Hide only tween position and alpha and never deactivate the
 * object.
 */
using DG.Tweening;
using eDriven.Core.Events;
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : UIComponent
{
    public Image outLine;
    public TMPro.TextMeshProUGUI setting;
    public TMPro.TextMeshProUGUI versionText;
    public CloseButton closeButton;
    public UITextButton facebookLikeButton;
    public UITextButton noAdsButton;
    public UITextButton soundButton;
    public UITextButton languageButton;
    public UITextButton restoreButton;
    public UITextButton tapticButton;
    public UITextButton testAdsButton;

    /// <summary>
    /// Each string is the type of the GamePlayEvent raised by the matching button, and listeners
    /// must use the same constant to receive it.
    /// </summary>
    public const string ON_SETTING_SOUND_CLICKED = "OnSettingSoundClicked";
    public const string ON_SETTING_FACEBOOK_CLICKED = "OnSettingFacebookClicked";
    public const string ON_SETTING_NOADS_CLICKED = "OnSettingNoadsClicked";
    public const string ON_SETTING_GRAPHICS_CLICKED = "OnSettingGraphicsClicked";
    public const string ON_SETTING_LANGUAGE_CLICKED = "OnSettingLanguageClicked";
    public const string ON_SETTING_RESET_CLICKED = "OnSettingResetClicked";
    public const string ON_SETTING_RESTORE_CLICKED = "OnSettingRestoreClicked";
    public const string ON_SETTING_CLOSE_CLICKED = "OnSettingCloseClicked";
    public const string ON_SETTING_TAPTIC_CLICKED = "OnSettingTapticClicked";

    public override void Start()
    {
        base.Start();
        ResetText();

		noAdsButton.gameObject.SetActive(false);
		// A zero-duration DOLocalMoveX places the restore, taptic and test-ads buttons at local X
		// 5000 at once, and the outline gets a fixed height of 475 while keeping its width.
		restoreButton.GetComponent<RectTransform>().DOLocalMoveX(5000f, 0f);
		tapticButton.GetComponent<RectTransform>().DOLocalMoveX(5000f, 0f);
		outLine.rectTransform.sizeDelta = new Vector2(outLine.rectTransform.sizeDelta.x, 475f);
		
		testAdsButton.GetComponent<RectTransform>().DOLocalMoveX(5000f, 0f);

		closeButton.button.onClick.AddListener(() => {
            DispatchEvent(new GamePlayEvent(ON_SETTING_CLOSE_CLICKED));
        });

        facebookLikeButton.button.onClick.AddListener(() => {
			DispatchEvent(new GamePlayEvent(ON_SETTING_FACEBOOK_CLICKED));
        });

        noAdsButton.button.onClick.AddListener(() => {
            DispatchEvent(new GamePlayEvent(ON_SETTING_NOADS_CLICKED));
        });


        soundButton.button.onClick.AddListener(() => {
            DispatchEvent(new GamePlayEvent(ON_SETTING_SOUND_CLICKED));
        });

        languageButton.button.onClick.AddListener(() => {
            DispatchEvent(new GamePlayEvent(ON_SETTING_LANGUAGE_CLICKED));
        });

		restoreButton.button.onClick.AddListener(() => {
			DispatchEvent(new GamePlayEvent(ON_SETTING_RESTORE_CLICKED));
		});
		
		tapticButton.button.onClick.AddListener(() => {
			DispatchEvent(new GamePlayEvent(ON_SETTING_TAPTIC_CLICKED));
		});

		testAdsButton.button.onClick.AddListener(()=>{
			Heyzap.HeyzapAds.ShowMediationTestSuite();
		} );

    }

    public override void ResetText()
    {
        setting.text = dataManager.gameTextData.Setting.Text;
		versionText.text = "v " + Application.version;

		facebookLikeButton.text.text = "<sprite=0>" + dataManager.gameTextData.FacebookLike.Text;
        noAdsButton.text.text = dataManager.gameTextData.NoAds.Text;
        // The sound and taptic labels append the Off or On word after a bold colored tag, chosen
        // from the player flag; for example, sound false gives the Off text.
        soundButton.text.text = dataManager.gameTextData.Sound.Text + "<b><color=#ff5d8f> " + (!dataManager.playerData.sound? dataManager.gameTextData.Off.Text : dataManager.gameTextData.On.Text) ;
        tapticButton.text.text = dataManager.gameTextData.Taptic.Text + "<b><color=#ff5d8f> " + (!dataManager.playerData.taptic? dataManager.gameTextData.Off.Text : dataManager.gameTextData.On.Text) ;
        languageButton.text.text = dataManager.gameTextData.Language.Text + "<b><color=#ff5d8f> " + dataManager.gameTextData.LanguageText.Text;
        restoreButton.text.text = dataManager.gameTextData.IAPRestore.Text;
        // When no-ads is owned, the button is greyed and its Button component disabled; otherwise
        // it is white and clickable. The object is then deactivated in both cases, so this state
        // shows only if other code activates it.
        if (dataManager.playerData.noads)
        {
            noAdsButton.GetComponent<Image>().color = Color.grey;
            noAdsButton.GetComponent<Button>().enabled = false;
        }
        else
        {
            noAdsButton.GetComponent<Image>().color = Color.white;
            noAdsButton.GetComponent<Button>().enabled = true;
        }
		noAdsButton.gameObject.SetActive(false);
    }

    public void Show()
    {
        ResetText();
        // The instant move to Y 600 sets the starting point, so the 0.6 s OutBack slide always
        // comes in from the same place, while alpha rises to 1 over 0.3 s in parallel.
        GetComponent<RectTransform>().DOLocalMoveY(600f, 0f);
        DOTweenShortcut.DoAlpha(this, 1f, 0.3f).SetEase(Ease.OutSine);
        GetComponent<RectTransform>().DOLocalMoveY(0f, 0.6f).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        GetComponent<RectTransform>().DOLocalMoveY(600f, 0.5f).SetEase(Ease.InBack);
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f).SetEase(Ease.OutSine);
    }

}
