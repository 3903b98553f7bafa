using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// After a round: save life, result, free gift, watch-ad coins, leaderboard.
public class ResultTests
{
	// First launch: title, then the tutorial round with three fits (score 4), left to fall to its game over.
	const string Tutorial = "wait 10\ntap\nwait 3\nfits 3\nuntil ShowResult\nwait 1\n";
	// From a result: back home, a new round left to fall (score 1).
	const string Replay = "tap\nwait 2\nclick playButton\nuntil ShowResult\nwait 1\n";
	// A later launch: title, home, a round left to fall.
	const string Launch = "wait 10\ntap\nwait 2\nclick playButton\nuntil ShowResult\nwait 1\n";
	const string CloseWatchAd = "click WatchAdUI/CloseButton\nwait 1\n";

	[Fact]
	public void SaveLifeCountsDownAndAWatchedAdContinuesTheRoundOnce()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, "wait 10\ntap\nwait 3\nfits 29\nuntil [audio] Count\nshow\nwait 1\nshow\n"
			+ "click WatchAdButton\nuntil SaveLife:Ads\nwait 1\nshow\nfits 1\nshow\nuntil ShowResult\nwait 1\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("[panel] SaveLifeUI\n", screens[0]);
		Assert.Contains("  text Count: \"5\"\n  button WatchAdButton\n  text WatchAd: \"" + PlayerSession.DataText("SaveLife") + "  <sprite=4>\"\n  button skipButton\n", screens[0]);
		Assert.Contains("text Count: \"4\"", screens[1]);
		Assert.Contains("[ads] reward video watched", output);
		// Continued: the offer is gone, the round goes on and takes a fit.
		Assert.DoesNotContain("SaveLifeUI", screens[2]);
		Assert.Contains("text currentScore: \"30\"", screens[2]);
		Assert.Contains("text currentScore: \"31\"", screens[3]);
		// The next game over of the round goes straight to the result.
		string after = output.Substring(output.IndexOf("SaveLife:Ads"));
		Assert.DoesNotContain("[audio] Count", after);
		Assert.Contains("[panel] ResultUI", screens[4]);
		Assert.Contains("text CurrentScore: \"31\"", screens[4]);
	}

	[Fact]
	public void SaveLifeSkipsToTheResultAndAnUnfilledAdKeepsTheOffer()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, "wait 10\ntap\nwait 3\nfits 29\nuntil [audio] Count\nwait 0.5\nnetwork off\nclick WatchAdButton\n"
			+ "until not filled\nshow\nclick skipButton\nwait 1\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("[panel] SaveLifeUI", screens[0]);
		Assert.DoesNotContain("[input]", output.Substring(output.IndexOf("not filled")));
		Assert.Contains("[panel] ResultUI", screens[1]);
		Assert.DoesNotContain("SaveLifeUI", screens[1]);
		Assert.True(Count(output, "[audio] Count\n") < 5);
	}

	[Fact]
	public void SaveLifeIsNotOfferedOfflineNorBelowTheBestScoreRatio()
	{
		using PlayerSession session = new PlayerSession();
		// Offline, score 40; then online, 30 of a best 40 (0.75 < 0.8).
		string output = Play(session, "wait 10\ntap\nwait 3\nnetwork off\nfits 39\nuntil ShowResult\nwait 1\nshow\nnetwork on\n"
			+ "tap\nwait 2\nclick playButton\nwait 2\nfits 29\nuntil ShowResult\nwait 1\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("text CurrentScore: \"40\"", screens[0]);
		Assert.Contains("text CurrentScore: \"30\"", screens[1]);
		Assert.DoesNotContain("[audio] Count", output);
	}

	[Fact]
	public void ResultShowsScoreRecordAndSavedCoinsAndTapGoesHome()
	{
		using PlayerSession session = new PlayerSession();
		string first = Play(session, "wait 10\ntap\nwait 3\nfits 12\nuntil ShowResult\nwait 1\nshow\nwait 0.05\nshow\nwait 0.05\nshow\n"
			+ "wait 0.05\nshow\ntap\nwait 2\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(first);
		Assert.Contains("[panel] ResultUI", screens[0]);
		Assert.Contains("text CurrentScore: \"13\"", screens[0]);
		// NEW RECORD blinks in place of the best score.
		Assert.Contains(screens.Take(4), s => s.Contains("text NewRecord: \"" + PlayerSession.DataText("NewRecord") + "\""));
		Assert.DoesNotContain(screens.Take(4), s => s.Contains("BestScore"));
		Assert.Contains("button underBannerShare\n", screens[0]);
		Assert.Contains("[audio] Cheers", first);
		Assert.DoesNotContain("[audio] Count", first);
		string coins = Between(screens[0], "text resultCoin: \"", "\"");
		Assert.NotEqual("0", coins);
		Assert.Contains("[panel] HomeUI", screens[4]);
		Assert.Contains("text currentCoin: \"" + coins + "\"", screens[4]);
		string saved = Saved(session);
		Assert.Contains("\"playCount\":1,\"adsCount\":1,", saved);

		// A later launch: the saved coins on the home screen, then a lower score under the saved best.
		string second = Play(session, "wait 10\ntap\nwait 2\nshow\nclick playButton\nuntil ShowResult\nwait 1\nshow\nquit\n");
		screens = PlayerSession.Screens(second);
		Assert.Contains("text currentCoin: \"" + coins + "\"", screens[0]);
		Assert.Contains("text BestScore: \"" + PlayerSession.DataText("Record") + " 13\"\n  text CurrentScore: \"1\"", screens[1]);
		Assert.DoesNotContain("NewRecord", screens[1]);
		Assert.DoesNotContain("button underBannerShare\n", screens[1]);
		Assert.Contains("\"playCount\":2,", Saved(session));
	}

	[Fact]
	public void FreeGiftOnTheFifthAndFifteenthPlayGivesCoinsOnConfirm()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, Tutorial + Replay + CloseWatchAd + "show\n" + Replay + Replay + "quit\n");
		Assert.DoesNotContain("FreeGiftButton", output);
		// The second result's coin offer closes with its close button.
		Assert.DoesNotContain("WatchAdUI", PlayerSession.Screens(output)[0]);
		string gift = "click FreeGiftButton\nwait 1\nshow\nwait 2\nshow\nclick ConfirmButton\nwait 3\nshow\n";
		string plays = string.Concat(Enumerable.Repeat(Replay + CloseWatchAd + "show\n", 10));
		output = Play(session, Launch + "show\n" + gift + plays + gift + "quit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("button FreeGiftButton", screens[0]);
		Assert.Contains("[audio] Fanfare", output);
		Assert.Contains("[panel] FreeGiftUI", screens[1]);
		Assert.Contains("text Text: \"" + PlayerSession.DataText("CoinReceived").Replace("<coin>", "100") + "\"", screens[2]);
		Assert.Contains("text currentCoin: \"100\"", screens[3]);
		// Plays 6 to 14 have none; the 15th has one worth 10 less.
		Assert.DoesNotContain(screens.Skip(4).Take(9), s => s.Contains("FreeGiftButton"));
		Assert.Contains("button FreeGiftButton", screens[13]);
		Assert.Contains("text Text: \"" + PlayerSession.DataText("CoinReceived").Replace("<coin>", "90") + "\"", screens[15]);
		output = session.Run("wait 10\ntap\nwait 2\nshow\nquit\n");
		Assert.Contains("text currentCoin: \"190\"", PlayerSession.Screens(output)[0]);
	}

	[Fact]
	public void WatchAdCoinsOnTheSecondResultAndAnUnfilledAdClosesTheOffer()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, Tutorial + Replay + "show\nclick PlayButton\nwait 2\nshow\nclick ConfirmButton\nwait 3\nshow\n"
			+ Replay + "show\n" + Replay + "show\nnetwork off\nclick PlayButton\nwait 2\nshow\nquit\n");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("[panel] WatchAdUI\n  text WatchAd: \"" + PlayerSession.DataText("WatchAd") + "\"\n  text CoinAmount: \"100\"\n  button PlayButton\n", screens[0]);
		Assert.Contains("[ads] reward video watched", output);
		Assert.DoesNotContain("WatchAdUI", screens[1]);
		Assert.Contains("text Text: \"" + PlayerSession.DataText("CoinReceived").Replace("<coin>", "100") + "\"", screens[1]);
		Assert.Contains("text currentCoin: \"100\"", screens[2]);
		// The watched ad reset the counter: the offer is back two results later.
		Assert.Equal(4, Count(output, "[audio] ShowResult"));
		Assert.DoesNotContain("WatchAdUI", screens[3]);
		Assert.Contains("[panel] WatchAdUI", screens[4]);
		Assert.Contains("[ads] reward video not filled", output);
		Assert.DoesNotContain("WatchAdUI", screens[5]);
		Assert.DoesNotContain("ConfirmPopupUI", screens[5]);
	}

	[Fact]
	public void AnOfflineThirdResultStillRestartsTheAdsCycle()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, Tutorial + Replay + CloseWatchAd + "network off\n" + Replay + "network on\n" + Replay + Replay
			+ "show\nquit\n");
		// The third result is offline: no forced ad, but the count starts over, so the fifth offers coins again.
		Assert.Equal(5, Count(output, "[audio] ShowResult"));
		Assert.Contains("[panel] WatchAdUI", PlayerSession.Screens(output)[0]);
	}

	[Fact]
	public void LeaderboardGetsEachScoreAndScoreButtonShowsIt()
	{
		using PlayerSession session = new PlayerSession();
		string output = Play(session, Tutorial + "click ScoreButton\nwait 1\nquit\n");
		Assert.Contains("[social] report 4 to local_best_score", output);
		Assert.Contains("[gpgs] show leaderboard local_best_score\n[social] leaderboard local_best_score: Player1 4\n", output);
	}

	// Runs a script of player commands and two more: `fits N` taps whenever the rings line up (the
	// FitGuide sound) until N fits are made; `until TEXT` waits until the player prints TEXT.
	static string Play(PlayerSession session, string script)
	{
		Queue<string> lines = new Queue<string>(script.Split('\n', StringSplitOptions.RemoveEmptyEntries));
		int fits = 0, waits = 0;
		string until = null;
		Func<string, string> next = null;
		next = since =>
		{
			if (fits > 0 && (fits -= Count(since, "[audio] Fit\n")) > 0 && ++waits < 9000)
			{
				return since.Contains("[audio] FitGuide") ? "tap" : "wait 0.02";
			}
			if (until != null && !since.Contains(until) && ++waits < 1500)
			{
				return "wait 0.1";
			}
			fits = 0;
			until = null;
			string line = lines.Count > 0 ? lines.Dequeue() : null;
			if (line != null && line.StartsWith("fits "))
			{
				fits = int.Parse(line.Substring(5));
				waits = 0;
				return "wait 0.02";
			}
			if (line != null && line.StartsWith("until "))
			{
				until = line.Substring(6);
				waits = 0;
				return next(since);
			}
			return line;
		};
		return session.Run(next, setup: PlayerSession.Seeded(8));
	}

	// The saved player data (JSON), read through the game's obscured prefs.
	static string Saved(PlayerSession session)
	{
		string json = null;
		session.Run("quit\n", setup: find =>
		{
			find("UnityEngine.EngineHost").GetProperty("PersistentDataPath").SetValue(null, session.DataPath);
			json = (string)find("CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs").GetMethod("GetString", new[] { typeof(string) })
				.Invoke(null, new object[] { "PlayerData" });
		});
		return json;
	}

	static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	static string Between(string text, string start, string end)
	{
		int i = text.IndexOf(start) + start.Length;
		return text.Substring(i, text.IndexOf(end, i) - i);
	}
}
