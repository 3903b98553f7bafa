using System.Linq;
using System.Text.Json;
using Xunit;
using static PlayerSession;

// Issue 11: settings, language, purchase and restore, keys C and R, back key and focus.
public class SettingTests
{
	// Seeded: every run swings the rings alike. The store logs its own errors.
	static string Run(PlayerSession session, string commands) => session.Checked(commands, setup: Seeded(11), logged: true);

	// The output from command `from` (first after `start`) to the next `to`.
	static string Part(string output, string from, string to, int start = 0)
	{
		int a = output.IndexOf("> " + from + "\n", start);
		return output.Substring(a, output.IndexOf("> " + to + "\n", a + 1) - a);
	}

	static string T(string entry, string language = "English") => PlayerSession.DataText(entry, language);

	// A settings label: name, then the state in the pink tag.
	static string Label(string name, string state, string language = "English") =>
		"\"" + T(name, language) + "<b><color=#ff5d8f> " + T(state, language) + "\"";

	static string Panel(string screen, string name)
	{
		Assert.Contains("[panel] " + name + "\n", screen);
		return screen.Split("[panel] " + name + "\n")[1].Split("\n[")[0];
	}

	// The falling ring's place and turn in the n-th `show scene`.
	static string Ring(string output, int n) => output.Split("> show scene\n")[n].Split('\n').First(l => l.StartsWith("BlockHolder/"));

	[Fact]
	public void SettingsPanelTogglesSoundAndTapticSavedAndOpensTheFacebookLink()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, Home + "click settingButton\nwait 1\nshow\nclick soundButton\nwait 1\nclick tapticButton\nwait 1\nshow\n"
			+ "click facebookLikeButton\nwait 1\nclick closeButton\nwait 1\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("text setting: \"" + T("Setting") + "\"", Panel(screens[0], "SettingUI"));
		Assert.Contains(Label("Sound", "On"), screens[0]);
		Assert.Contains(Label("Taptic", "On"), screens[0]);
		// Sound off pauses the listener: later sounds are not heard.
		Assert.Contains("[audio] Click (listener paused)", Part(output, "click soundButton", "click tapticButton"));
		Assert.Contains(Label("Sound", "Off"), screens[1]);
		Assert.Contains(Label("Taptic", "Off"), screens[1]);
		Assert.Contains("[url] http://localhost/facebook\n", Part(output, "click facebookLikeButton", "click closeButton"));
		Assert.DoesNotContain("[panel] SettingUI", screens[2]);

		// Saved: the next run starts silent, both off; sound on is heard again.
		output = Run(session, Home + "click settingButton\nwait 1\nshow\nclick soundButton\nwait 1\nshow\nquit\n");
		screens = PlayerSession.Screens(output);
		Assert.Contains("[audio] Fit (listener paused)", output);
		Assert.Contains(Label("Sound", "Off"), screens[0]);
		Assert.Contains(Label("Taptic", "Off"), screens[0]);
		Assert.Contains("[audio] Click\n", Part(output, "click soundButton", "show"));
		Assert.Contains(Label("Sound", "On"), screens[1]);
	}

	[Fact]
	public void LanguageListMarksTheCurrentOneAndAChoiceChangesEveryTextAtOnceAndIsKept()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, Home + "click settingButton\nwait 1\nclick languageButton\nwait 1\nshow\nclick ChineseSimplified\nshow\n"
			+ "click CloseButton\nwait 1\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.DoesNotContain("[panel] SettingUI", screens[0]);
		// Never chosen by hand, the language is the device's: English.
		Assert.Contains("text Setting: \"" + T("Setting") + "\"", Panel(screens[0], "LanguageUI"));
		Assert.Contains("  image English #ff5d8f\n  button English\n", screens[0]);
		Assert.DoesNotContain("image ChineseSimplified", screens[0]);
		// In the frame of the click the list, home and the strip speak Simplified Chinese.
		Assert.Contains("  image ChineseSimplified #ff5d8f\n  button ChineseSimplified\n", screens[1]);
		Assert.DoesNotContain("image English", screens[1]);
		string texts = string.Join("\n", screens[1].Split('\n').Where(l => l.StartsWith("  text ")).Select(l => l.Substring(l.IndexOf(": \""))));
		foreach (string entry in new[] { "Setting", "Language", "Challenge" })
		{
			Assert.Contains(T(entry, "ChineseSimplified"), texts);
			Assert.DoesNotContain(T(entry), texts);
		}
		Assert.DoesNotContain("[panel] LanguageUI", screens[2]);
		Assert.Contains(Label("Language", "LanguageText", "ChineseSimplified"), screens[2]);

		// Chosen by the player, it outlasts the launch's system language.
		screens = PlayerSession.Screens(Run(session, Home + "show\nquit\n"));
		Assert.Contains("\"" + T("Challenge", "ChineseSimplified") + "\"", screens[0]);
	}

	[Fact]
	public void RestoreOnAndroidIsNotSupportedAlertsAndUnblocksOfflineItDoesNothing()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, Home + "click settingButton\nwait 1\nclick noAdsButton\nclick restoreButton\nwait 1\nclick closeButton\nwait 1\n"
			+ "network off\nclick settingButton\nwait 1\nclick restoreButton\nwait 1\nclick closeButton\nwait 1\nshow\nquit\n");
		// The settings' no-ads button is hidden by the game, so its purchase is not offered.
		Assert.Contains("[input] noAdsButton is not clickable", output);
		string online = Part(output, "click restoreButton", "click closeButton");
		Assert.Contains("[java] com.galdabex.mobilenative.MobileNative.showLoading()\n", online);
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", online);
		Assert.Contains("MobileNative.alert(\"MobileNative\", \"Purchase Failed\", \"Restore failed.\", \"OK\"", online);
		Assert.Contains("[java] com.galdabex.mobilenative.MobileNative.hideLoading()\n", online);
		int offline = output.IndexOf("> network off");
		Assert.DoesNotContain("[java]", Part(output, "click restoreButton", "click closeButton", offline));
		// Unblocked both times: the close button gets its clicks and settings are gone.
		Assert.DoesNotContain("covered by", output);
		Assert.DoesNotContain("[panel] SettingUI", PlayerSession.Screens(output)[0]);
	}

	[Fact]
	public void PaidNoAdsIsReceiptedAndVerifiedOnTheOnlyButtonThatBuysIt()
	{
		// Fit offers none (above; DataManager owns no-ads at every load): Integration's button is the way.
		using PlayerSession session = new PlayerSession();
		string output = session.Run("wait 1\nclick buyNoADSButton\nquit\n", "Integration",
			find => PlayerSession.Call(find, "UnityEngine.Purchasing.UnityPurchasing", "MarkPaidForTest", "no_ads")).Replace("\r\n", "\n");
		Assert.Contains("[store] no_ads paid\n", output);
		Assert.Contains("[IAPManager] Receipt Information Store : GooglePlay\n", output);
		Assert.Matches("Receipt Information JSon : \\{.*\"productId\":\"no_ads\"", output);
		Assert.Contains("[verify] no_ads\n", output);
		Assert.Contains("[IAPManager] : OnVerifyComplete : 0\n", output);
		Assert.DoesNotContain("Purchase Failed", output);
	}

	[Fact]
	public void KeyCOffersCoinsAddedOnConfirmAndKeyRWipesTheSaveAndQuits()
	{
		using PlayerSession session = Tutored();
		string[] screens = PlayerSession.Screens(Run(session, Home + "show\nkey C\nwait 1\nshow\nclick ConfirmButton\nwait 2\nshow\nquit\n"));
		int coins = Coins(screens[0]);
		Assert.Contains("text Text: \"" + T("CoinReceived").Replace("<coin>", "10000") + "\"", Panel(screens[1], "ConfirmPopupUI"));
		Assert.Equal(coins, Coins(screens[1]));
		Assert.DoesNotContain("[panel] ConfirmPopupUI", screens[2]);
		Assert.Equal(coins + 10000, Coins(screens[2]));

		string output = Run(session, Home + "show\nkey R\nwait 1\nquit\n");
		Assert.Equal(coins + 10000, Coins(PlayerSession.Screens(output)[0]));
		// The save is wiped and the run ends at once.
		string reset = output.Substring(output.IndexOf("> key R"));
		Assert.Contains("[app] quit\n", reset);
		Assert.DoesNotContain("> wait 1", reset);
		using (JsonDocument prefs = JsonDocument.Parse(session.Prefs()))
		{
			Assert.Empty(prefs.RootElement.EnumerateObject());
		}
		// The next run is a first run: the title tap starts the tutorial.
		screens = PlayerSession.Screens(Run(session, Home + "show\nquit\n"));
		Assert.Contains("text makeBiggerPlanet: \"" + T("MakeBiggerPlanet") + "\"", Panel(screens[0], "TutorialUI"));
	}

	[Fact]
	public void BackKeyClosesPopupsListsAndPanelsInOrderThenAsksTheDeviceToLeave()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, Home + "show\nkey C\nwait 1\nkey Escape\nwait 2\nshow\nclick rightArrow\nwait 1\nclick unlockButton\nwait 1\nshow\n"
			+ "key Escape\nwait 1\nshow\nclick settingButton\nkey Escape\nwait 1\nclick languageButton\nwait 1\nshow\nkey Escape\nwait 1\nshow\n"
			+ "key Escape\nwait 1\nclick challengeIcon\nwait 1\nshow\nkey Escape\nwait 1\nshow\nkey Escape\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		int coins = Coins(screens[0]);
		// The confirm popup is confirmed: the coins are added.
		Assert.DoesNotContain("[panel] ConfirmPopupUI", screens[1]);
		Assert.Equal(coins + 10000, Coins(screens[1]));
		// The cancel popup (unlock a coin theme) is cancelled: nothing spent.
		Assert.Contains("[panel] CancelPopupUI", screens[2]);
		Assert.DoesNotContain("[panel] CancelPopupUI", screens[3]);
		Assert.Equal(coins + 10000, Coins(screens[3]));
		// Escape while opening settings blocks input does nothing; later it closes the list to settings.
		Assert.DoesNotContain("[audio]", Part(output, "key Escape", "wait 1", output.IndexOf("> click settingButton")));
		Assert.Contains("[panel] LanguageUI", screens[4]);
		Assert.DoesNotContain("[panel] LanguageUI", screens[5]);
		Assert.Contains("[panel] SettingUI", screens[5]);
		Assert.Contains("[panel] ChallengeUI", screens[6]);
		Assert.DoesNotContain("[panel] SettingUI", screens[6]);
		Assert.DoesNotContain("[panel] ChallengeUI", screens[7]);
		Assert.Contains("[panel] HomeUI", screens[7]);
		Assert.DoesNotContain("[java]", output.Substring(0, output.LastIndexOf("> key Escape")));
		Assert.Contains("[java] com.unity3d.player.UnityPlayer.onReturnButtonClicked()\n", output.Substring(output.LastIndexOf("> key Escape")));
	}

	[Fact]
	public void BackKeyPausesARoundUntilAgainOrATapAndFocusPausesAndMutes()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, Home + "focus off\nclick settingButton\nwait 1\nshow\nfocus on\nwait 1\nshow\nclick closeButton\nwait 1\n"
			+ "click playButton\nwait 4\nkey Escape\nwait 0.5\nshow\nshow scene\nwait 1\nshow scene\nkey Escape\nwait 0.5\nshow\nshow scene\n"
			+ "key Escape\nwait 0.5\ntap\nwait 0.5\nshow\nshow scene\nfocus off\nwait 0.5\nshow scene\nwait 1\nshow scene\nfocus on\nwait 0.5\nshow scene\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		// Focus off at home: time stops (the panel does not open) and the click is not heard.
		Assert.Contains("[audio] Click (muted)", Part(output, "click settingButton", "wait 1"));
		Assert.DoesNotContain("[panel] SettingUI", screens[0]);
		Assert.Contains("[panel] SettingUI", screens[1]);
		// In a round Escape pauses: the pause panel, the falling ring still; again it resumes.
		Assert.Contains("[panel] PauseUI", screens[2]);
		Assert.Equal(Ring(output, 1), Ring(output, 2));
		Assert.DoesNotContain("[panel] PauseUI", screens[3]);
		Assert.NotEqual(Ring(output, 2), Ring(output, 3));
		// Paused again, a tap resumes without dropping the ring (no fit, no miss).
		string tap = Part(output, "tap", "show", output.IndexOf("[panel] PauseUI"));
		Assert.Contains("[input] tap on Canvas/holder/PauseUI/", tap);
		Assert.DoesNotContain("FitMelody", tap);
		Assert.DoesNotContain("Fail", tap);
		Assert.DoesNotContain("[panel] PauseUI", screens[4]);
		Assert.Contains("text currentScore: \"1\"", Panel(screens[4], "PlayUI"));
		Assert.NotEqual(Ring(output, 3), Ring(output, 4));
		// Focus off stops the round with no panel; focus on goes on.
		Assert.Equal(Ring(output, 5), Ring(output, 6));
		Assert.NotEqual(Ring(output, 6), Ring(output, 7));
	}
}
