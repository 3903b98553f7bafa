/*
 * Prepares freshly loaded player data for play. It zeroes the ad counters, repairs an out-of-range
 * theme index and picks a language from the device unless the player chose one. It then marks
 * which themes are available and pushes the sound, coin and text state to the UI.
 */
using UnityEngine;
using GaldaBex.MVC;


public class OnPlayerDataLoaded : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Both ad counters are zeroed on every load, so any saved values are discarded.
        dataManager.playerData.adsCount = 0;
        dataManager.playerData.squarePromoAdsCount = 0;

        // An index past the end falls back to the first theme; for example, index 7 with five
        // themes becomes 0.
        if (dataManager.playerData.currentThemeIndex >= dataManager.themeDatas.Length)
            dataManager.playerData.currentThemeIndex = 0;

        // A language the player picked is kept; otherwise the language follows the device language
        // on every load.
        if (!dataManager.playerData.languageChangedByUser)
        {
            SystemLanguage systemLanguage = Application.systemLanguage;

            switch (systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    dataManager.playerData.language = GameLanguage.ChineseSimplified;
                    break;

                case SystemLanguage.ChineseTraditional:
                    dataManager.playerData.language = GameLanguage.ChineseTraditional;
                    break;

                case SystemLanguage.English:
                    dataManager.playerData.language = GameLanguage.English;
                    break;

                case SystemLanguage.German:
                    dataManager.playerData.language = GameLanguage.German;
                    break;

                case SystemLanguage.Italian:
                    dataManager.playerData.language = GameLanguage.Italian;
                    break;

                case SystemLanguage.Japanese:
                    dataManager.playerData.language = GameLanguage.Japanese;
                    break;

                case SystemLanguage.Korean:
                    dataManager.playerData.language = GameLanguage.Korean;
                    break;

                case SystemLanguage.Portuguese:
                    dataManager.playerData.language = GameLanguage.Portugues;
                    break;

                case SystemLanguage.Russian:
                    dataManager.playerData.language = GameLanguage.Russian;
                    break;

                case SystemLanguage.Spanish:
                    dataManager.playerData.language = GameLanguage.Spanish;
                    break;

                case SystemLanguage.Arabic:
                    dataManager.playerData.language = GameLanguage.Arabic;
                    break;

                // Device languages with no matching game language, such as French, fall back to
                // English.
                default:
                    dataManager.playerData.language = GameLanguage.English;
                    break;
            }
        }

        // A theme is available when it is a default, already owned according to HasTheme, or of
        // Facebook or Instagram type. Every available theme is also passed to AddTheme, and all
        // others are marked unavailable.
        foreach (var d in dataManager.themeDatas)
        {
            if (d.purchaseType == PurchaseType.Default || dataManager.playerData.HasTheme(d) || d.purchaseType == PurchaseType.Facebook || d.purchaseType == PurchaseType.Instagram)
            {
                d.isAvailable = true;
                dataManager.playerData.AddTheme(d);
            }
            else
                d.isAvailable = false;
        }

        // When sound is off, all audio is paused through the listener.
        AudioListener.pause = !dataManager.playerData.sound;
        ui.coinUI.SetCoin((int)dataManager.playerData.coin);

        ui.ResetText();
    }
}
