/*
 * Runs a language picker panel. Each LanguageUIButton holds a language value, and clicking one
 * stores it in the player data and marks it as chosen by the user. The click then refreshes this
 * panel's text and button colors, broadcasts ON_LANGUAGE_CHANGED and saves the data. The close
 * button only broadcasts ON_LANGUAGE_CLOSE_CLICKED and leaves the hiding to its listeners. Show
 * refreshes text and colors first, then slides and fades the panel in, and Hide reverses the
 * motion.
 */
using GaldaBex.Utils;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Events;

public class LanguageUI : UIComponent
{
    public const string ON_LANGUAGE_CHANGED = "OnLanguageChanged";
    public const string ON_LANGUAGE_CLOSE_CLICKED = "OnLanguageCloseClicked";
    public CloseButton CloseButton;
    public TextMeshProUGUI Setting;
    public TextMeshProUGUI Language;
    public LanguageUIButton[] buttons;

    public override void Start()
    {
        base.Start();

        // Since C# 5, foreach gives a fresh loop variable on each pass, so every listener captures
        // its own button and applies that button's language.
        foreach (LanguageUIButton button in buttons)
            button.button.onClick.AddListener(delegate
            {
                dataManager.playerData.language = button.language;

                dataManager.playerData.languageChangedByUser = true;

                ResetText();

                ResetColor();

                // Text and colors are already updated when the event goes out, and the save runs
                // only after listeners have handled it.
                DispatchEvent(new GamePlayEvent(ON_LANGUAGE_CHANGED));

                dataManager.SaveData();
            });
        
        CloseButton.button.onClick.AddListener(delegate
        {
            DispatchEvent(new GamePlayEvent(ON_LANGUAGE_CLOSE_CLICKED));
        });
    }

    public override void ResetText()
    {
        Setting.text = dataManager.gameTextData.Setting.Text;
        Language.text = "- " + dataManager.gameTextData.Language.Text + " -";
    }

    public void ResetColor()
    {
        foreach (LanguageUIButton button in buttons)
        {
            // A match gets a pink fill with white text, and every other button goes back to a
            // white fill with grey text, which clears any earlier highlight.
            if (button.language == dataManager.playerData.language)
            {
                button.ButtonColor = ColorExtension.HexToColor("#ff5d8f");
                button.TextColor = Color.white;
            }
            else
            {
                button.ButtonColor = Color.white;
                button.TextColor = ColorExtension.HexToColor("#565656");
            }
        }
    }

    public void Show()
    {
        ResetText();

        ResetColor();

        // The zero-duration move snaps the panel 600 units up, then it drops back to 0 over 0.6 s
        // with an overshooting OutBack ease while fading in over 0.3 s.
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
