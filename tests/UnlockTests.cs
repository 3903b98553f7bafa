using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerSession;

// Theme unlocks with coins and the under-banner offers, through the player's commands.
public class UnlockTests
{
	// First launch: taps through the tutorial, then the round is left to fall to its end: the first result.
	static readonly string FirstRound = "wait 10\ntap\nwait 6\n" + string.Concat(Enumerable.Repeat("tap\nwait 0.1\n", 40)) + "wait 30\n";
	/// <summary>
	/// The panel is named because CancelPopupUI has a ConfirmButton too.
	/// </summary>
	const string TakeCoins = "wait 1\nclick ConfirmPopupUI/ConfirmButton\nwait 3\n";

	// The engine draws from an unseeded Random (ring angles, the offer on the strip); seeded, each run is the same.
	static string Run(PlayerSession session, string commands, int seed = 7) => session.Checked(commands + "quit\n", setup: Seeded(seed));

	static string Popup(int coins)
	{
		return "[panel] ConfirmPopupUI\n  text Text: \"" + PlayerSession.DataText("CoinReceived").Replace("<coin>", coins.ToString()) + "\"";
	}

	[Fact]
	public void CoinUnlockTakesPriceOwnsThemeAndShowsItsLook()
	{
		using PlayerSession session = new PlayerSession();
		// The first round is played so later runs start past the tutorial.
		Run(session, FirstRound);
		// Screens: [0] next theme locked, [1] coins taken, [2] unlock popup, [3] after confirm.
		string output = Run(session, Home + "click rightArrow\nwait 1\nshow\nkey C\n" + TakeCoins
			+ "show\nclick unlockButton\nwait 1\nshow\nclick CancelPopupUI/ConfirmButton\nwait 3\nshow\nshow scene\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button unlockButton\n", screens[0]);
		Assert.DoesNotContain("button playButton\n", screens[0]);
		Assert.Contains("[panel] CancelPopupUI\n  text Text: \"" + PlayerSession.DataText("UnlockByCoin").Replace("<coin>", "300") + "\"", screens[2]);
		// The price of 300 is taken, for example 10000 then 9700 with the coins from key C.
		Assert.Equal(Coins(screens[1]) - 300, Coins(screens[3]));
		Assert.Contains("button playButton\n", screens[3]);
		Assert.DoesNotContain("button unlockButton\n", screens[3]);
		Assert.DoesNotContain("[panel] CancelPopupUI", screens[3]);
		Assert.Contains("[audio] Unlock", output);
		// Only the last scene dump is searched. There the unlocked Cat has lost its lock and the
		// Bear keeps its.
		Assert.DoesNotContain("Cat(Clone)/LockIcon", output.Substring(output.LastIndexOf("> show scene")));
		Assert.Contains("Bear(Clone)/LockIcon", output.Substring(output.LastIndexOf("> show scene")));
		Assert.Matches("PlanetA\\(Clone\\)/OuterBlock pos \\(0.00, [^\n]* texture CatDay0Top\n", output);
		// Owned and saved: the next launch shows the theme open, with the coins left.
		string[] later = PlayerSession.Screens(Run(session, Home + "click rightArrow\nwait 1\nshow\n"));
		Assert.Contains("button playButton\n", later[0]);
		Assert.DoesNotContain("button unlockButton\n", later[0]);
		Assert.Equal(Coins(screens[3]), Coins(later[0]));
	}

	[Fact]
	public void TooFewCoinsOnlyBeepsAndCancelSpendsNothing()
	{
		using PlayerSession session = new PlayerSession();
		Run(session, FirstRound);
		// The first unlock click comes before the key C coins, so there are too few coins to buy.
		string output = Run(session, Home + "click rightArrow\nwait 1\nclick unlockButton\nwait 1\nshow\nkey C\n" + TakeCoins
			+ "show\nclick unlockButton\nwait 1\nclick CancelPopupUI/CancelButton\nwait 3\nshow\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("[audio] Beep", output);
		Assert.DoesNotContain("[panel] CancelPopupUI", screens[0]);
		Assert.DoesNotContain("[audio] Unlock", output);
		// Screens [1] and [2] are before the unlock click and after the cancel.
		Assert.Equal(Coins(screens[1]), Coins(screens[2]));
		Assert.Contains("button unlockButton\n", screens[2]);
		Assert.DoesNotContain("[panel] CancelPopupUI", screens[2]);
	}

	[Fact]
	public void ShareWithRewardSendsScreenshotPaysAndBlocksStrip()
	{
		using PlayerSession session = new PlayerSession();
		// The second click comes after the reward and finds the strip blocked.
		string output = Run(session, FirstRound + "show\nclick underBannerShare\nwait 1.5\nshow\nclick underBannerShare\n" + TakeCoins + "show\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button underBannerShare\n", screens[0]);
		string png = Path.Combine(session.DataPath, "Fit.png");
		// The file starts with the PNG signature's first bytes.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
		Assert.Contains("[java] android.net.Uri.parse(\"file://" + png + "\")", output);
		Assert.Contains("[java] currentActivity.startActivity(createChooser)", output);
		Assert.Contains(Popup(300), screens[1]);
		Assert.Contains("[input] underBannerShare is not clickable", output);
		Assert.Equal(Coins(screens[0]) + 300, Coins(screens[2]));
	}

	[Fact]
	public void ShareWithoutRewardSendsPromotionShotAndStaysOpen()
	{
		using PlayerSession session = new PlayerSession();
		Run(session, FirstRound);
		// With the network off before home, no reward is offered. The plain share works twice and
		// stays clickable.
		string output = Run(session, "network off\n" + Home + "show\nclick underBannerShareNoReward\nwait 1.5\nclick underBannerShareNoReward\nwait 1.5\nshow\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button underBannerShareNoReward\n", screens[0]);
		// One share intent is started per click.
		Assert.Equal(2, Regex.Matches(output, "currentActivity.startActivity").Count);
		Assert.True(File.Exists(Path.Combine(session.DataPath, "Fit.png")));
		Assert.DoesNotContain("[panel] ConfirmPopupUI", screens[1]);
		Assert.Equal(Coins(screens[0]), Coins(screens[1]));
	}

	[Fact]
	public void ReviewOpensStorePaysOnceAndIsNoLongerOffered()
	{
		using PlayerSession session = new PlayerSession();
		Run(session, FirstRound);
		// Home draws the offer at random (a third of the time the review); with these draws it is the review.
		const string browse = Home + "show\n";
		string output = Run(session, browse + "click underBannerReview\nwait 1.5\nshow\nclick underBannerReview\n" + TakeCoins, 1);
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button underBannerReview\n", screens[0]);
		Assert.Contains("[url] http://localhost/review/android", output);
		Assert.Contains(Popup(200), screens[1]);
		Assert.Contains("[input] underBannerReview is not clickable", output);
		// The same launch with the same draws: the saved flag turns the review into the plain share.
		string again = PlayerSession.Screens(Run(session, browse, 1))[0];
		Assert.DoesNotContain("underBannerReview", again);
		Assert.Contains("button underBannerShareNoReward\n", again);
	}

	[Fact]
	public void RewardAdPaysBannerAmountOnlyWhenWatched()
	{
		using PlayerSession session = new PlayerSession();
		Run(session, FirstRound);
		// Screens: [0] theme page, [1] reward popup, [2] after taking coins, [3] after the offline
		// try.
		string output = Run(session, Home + "click rightArrow\nwait 1\nshow\nclick underBannerRewardAds\nwait 2\nshow\n" + TakeCoins
			+ "show\nnetwork off\nclick underBannerRewardAds\nwait 2\nshow\nclick rightArrow\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button underBannerRewardAds\n", screens[0]);
		Assert.Contains("[ads] reward video watched", output);
		Assert.Contains(Popup(150), screens[1]);
		// The banner pays 150, added once.
		Assert.Equal(Coins(screens[0]) + 150, Coins(screens[2]));
		// Offline the video is not filled: no coins, and the screen is unblocked again.
		Assert.Contains("[ads] reward video not filled", output);
		Assert.DoesNotContain("[panel] ConfirmPopupUI", screens[3]);
		Assert.Equal(Coins(screens[2]), Coins(screens[3]));
		Assert.DoesNotContain("covered by", output);
	}
}
