/*
 * Asset of store identifiers, service keys, social links, coin reward amounts and validation
 * switches for the game. storeLink picks one of the two store links from the running platform.
 */
using UnityEngine;

[System.Serializable]
public class ConfigurationData : ScriptableObject {
	public string playStoreGameId = string.Empty;
	public string heyZapPublisherId = string.Empty;
	public string tenjinApiKey = string.Empty;
	public string bestScorePlayStoreId = string.Empty;
	public string bestScoreAppStoreID = string.Empty;
	public string facebookId = string.Empty;
	public string facebookLink = string.Empty;
	public string instagramLink = string.Empty;
	public string verifyUrliOS = string.Empty;
	public string verifyUrlAndroid = string.Empty;

	public int rewardAdCoin = 100;
	public int bannerRewardAdCoin = 100;

	public int rewardShareCoin = 300;
	public int rewardLikeCoin = 300;
	public int rewardReviewCoin = 100;

	public bool logToiOS = true;
	
	public bool validateCertificate = false;
	public bool validateIapPurchase = false;

	public string playStoreLink = string.Empty;
	public string appStoreLink = string.Empty;
	public string reviewPlayStoreLink = string.Empty;
	public string reviewAppStoreLink = string.Empty;

	public string storeLink {
		get {
			// The Windows editor is grouped with Android, so play-mode testing on Windows gets the
			// Play Store link, while every other platform, the macOS editor included, gets the App
			// Store link.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
				return playStoreLink;
			} else {
				return appStoreLink;
			}
		}
	}
}
