/*
 * Asset of localized UI strings, one GameTextSet per message, each holding a field for every
 * supported language. A caller reads Text, which looks up the player's current language through
 * GameController and returns the matching field. Arabic output is wrapped in a rich-text font tag
 * naming an Arabic font asset. Any language value without its own branch falls back to English.
 */
using UnityEngine;

[System.Serializable]
public class GameTextData : ScriptableObject {
	
	public GameTextSet MakeBiggerPlanet;
	public GameTextSet SaveLife;
	public GameTextSet TapToExit;
	public GameTextSet Record;
	public GameTextSet NewRecord;
	public GameTextSet TapToRestart;
	public GameTextSet Setting;
	public GameTextSet Challenge;
	public GameTextSet Success;
	public GameTextSet Fail;
	public GameTextSet NoAds;
	public GameTextSet Sound;
	public GameTextSet On;
	public GameTextSet Off;
	public GameTextSet Graphic;
	public GameTextSet Low;
	public GameTextSet Medium;
	public GameTextSet Best;
	public GameTextSet IAPRestore;
	public GameTextSet Taptic;
	public GameTextSet Succeed;
	public GameTextSet AlreadyPurchasedItem;
	public GameTextSet Language;
	public GameTextSet LanguageText;
	public GameTextSet WatchAd;
	public GameTextSet Unlock;
	public GameTextSet UnlockByCoin;
	public GameTextSet CoinReceived;
	public GameTextSet Confirm;
	public GameTextSet Cancel;
	public GameTextSet Share;
	public GameTextSet Quit;
	public GameTextSet FreeCharacter;
	public GameTextSet FacebookLike;
	public GameTextSet InstagramLike;
	public GameTextSet UnderBannerShare;
	public GameTextSet UnderBannerShareNoReward;
	public GameTextSet UnderBannerReview;
	public GameTextSet UnderBannerLike;
	public GameTextSet UnderBannerNoAds;
	public GameTextSet UnderBannerNoAdsSale;
	public GameTextSet UnderBannerRewardAds;
}
	
[System.Serializable]
public class GameTextSet {
	/// <summary>
	/// Each default is the language's own name, so an entry left unedited shows the language name
	/// rather than a message.
	/// </summary>
	[Multiline] public string English = "English";
	[Multiline] public string Korean = "한국어";
	[Multiline] public string ChineseSimplified = "简体字";
	[Multiline] public string ChineseTraditional = "繁體字";
	[Multiline] public string Japanese = "日本語";
	[Multiline] public string French = "français";
	[Multiline] public string German = "Deutsch";
	[Multiline] public string Spanish = "Español";
	[Multiline] public string Portugues = "Português";
	[Multiline] public string Italian = "Italiano";
	[Multiline] public string Russian = "русский язык";
	[Multiline] public string Arabic = "العربية";
	
	/// <summary>
	/// Compares the enum against each language in turn and returns the matching field.
	/// </summary>
	public string GetTextByLanguage(GameLanguage gameLanguage) {
		if(gameLanguage==GameLanguage.English){
			return English;
		} else if(gameLanguage==GameLanguage.Korean){
			return Korean;
		} else if(gameLanguage==GameLanguage.ChineseSimplified) {
			return ChineseSimplified;
		} else if(gameLanguage==GameLanguage.ChineseTraditional) {
			return ChineseTraditional;
		} else if(gameLanguage==GameLanguage.Japanese) {
			return Japanese;
		} else if(gameLanguage==GameLanguage.French) {
			return French;
		} else if(gameLanguage==GameLanguage.German) {
			return German;
		} else if(gameLanguage==GameLanguage.Spanish) {
			return Spanish;
		} else if(gameLanguage==GameLanguage.Portugues) {
			return Portugues;
		} else if(gameLanguage==GameLanguage.Italian){
			return Italian;
		} else if(gameLanguage==GameLanguage.Russian){
			return Russian;
		} else if(gameLanguage==GameLanguage.Arabic){
			// Arabic is the only language given a font tag, so the text renders with the named
			// Arabic font asset and not the default one.
			string arabic = "<font=\"NotoKufiArabic-Regular SDF\">" + Arabic + "</font>";
			return arabic;
		} else {
			// Any enum value without a branch above gets English text, not an empty string.
			return English;
		}
	}
	
	public string Text {
		// Reads the saved player language every time, so a language change takes effect on the
		// next access with no cache to refresh.
		get { return GetTextByLanguage(GameController.Instance.dataManager.playerData.language); }
	}
}
