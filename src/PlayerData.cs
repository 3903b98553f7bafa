/*
 * Player save record, serialized to JSON through JsonUtility: coins, scores, settings, unlocked
 * themes, challenge flags and reward or ad flags. Coins and best score use the anti-cheat
 * toolkit's ObscuredInt. Themes are stored by ID string and added without duplicates.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PlayerData {

	public ObscuredInt coin = 0;

	public int playCount = 0;
	public int adsCount = 0;
	public int squarePromoAdsCount = 0;

	public int playedTime = 0;

	public ObscuredInt bestScore = 0;

	public bool sound = true;
	public bool taptic = true;
	public GameQuality quality = GameQuality.Best;

	public bool tutorialPlayed = false;

	public List<string> availableThemes;

	public bool[] challengeCompleted;
	public bool challengeRewarded = false;

	public bool languageChangedByUser = false;
	public GameLanguage language;
	
	public int currentThemeIndex = 0;

	public bool facebookRewarded = false;
	public bool instagramRewarded = false;
	public bool likeRewarded = false;
	public bool reviewRewarded = false;
	public bool noads = false;
	public bool adsPlayed = false;
	
	public string firstPlayDate = string.Empty;
	public string lastPlayDate = string.Empty;
	
	public bool everButtonClickAtHome = false;
	public bool everSwipedAtHome = false;

	public PlayerData() {
		availableThemes = new List<string>();
		// Ten challenge slots, so ChallengeScore ranges from 0 to 10.
		challengeCompleted = new bool[10];
	}

	/// <summary>
	/// Counts the completed challenges, e.g. three true flags give 3; the count comes back as a
	/// float.
	/// </summary>
	public float ChallengeScore {
		get {
			int value = 0;
			foreach(bool b in challengeCompleted){
				if(b) value++;
			}
			return value;
		}
	}

	public void AddTheme(ThemeData themeData) {
		// The Contains check keeps each theme ID in the list at most once.
		if(!availableThemes.Contains(themeData.ID)) availableThemes.Add(themeData.ID);
	}
	
	public bool HasTheme(ThemeData themeData) {
		return availableThemes.Contains(themeData.ID);
	}
	
	public string ToJSON() {
		return JsonUtility.ToJson(this);
	}
}
