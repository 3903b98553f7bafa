using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PlayerSession;

public class ChallengeTests
{
	/// <summary>
	/// These are the state lines of a challenge button. An open challenge shows a grey trophy, a
	/// cleared one a white trophy and a locked one the lock image.
	/// </summary>
	const string Open = "image trophy #565656", Cleared = "image trophy #ffffff", Locked = "image locked #ffffff";
	const string Launch = Home, Challenges = "click challengeIcon\nwait 1\n";

	[Fact]
	public void OpenShowsTenChallengesOnlyTheFirstOpenAndCloseOrBackKeyReturnsHome()
	{
		using PlayerSession session = Tutored();
		// There are four views: the panel, home after the close button, home one theme on, and
		// home after Escape.
		string[] screens = PlayerSession.Screens(Run(session, Launch + Challenges + "show\nclick closeButton\nwait 1\nshow\n"
			+ "click rightArrow\nwait 1\nshow\n" + Challenges + "key Escape\nwait 1\nshow\nquit"));
		Assert.Contains("text progressText: \"- <color=#bc85ff>0</color>/10 -\"", screens[0]);
		Assert.Equal(States(Open, Locked, Locked), Buttons(screens[0]));
		Assert.DoesNotContain("[panel] ChallengeUI", screens[1]);
		Assert.Contains("text currentTheme: \"2\"", screens[2]);
		Assert.DoesNotContain("[panel] ChallengeUI", screens[3]);
	}

	[Fact]
	public void LockedChallengeIgnoresTheClickAndTheOpenOneWinsAtItsTargetAndOpensTheNext()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, last => Steps(Launch + Challenges + "click challenge02\nwait 1\nshow\nclick challenge01\nwait 3\nshow")
			.Concat(Fits(last, Ended)).Concat(Steps("wait 2\nshow\nwait 0.1\nshow")).Concat(Leave(last)).Concat(Steps("show\nquit")));
		string[] screens = PlayerSession.Screens(output);
		// Only the output between the click on the locked challenge and the next show is checked,
		// so a click sound there would mean the locked button reacted.
		Assert.DoesNotContain("[audio] Click", output.Split("> click challenge02")[1].Split("> show")[0]);
		Assert.DoesNotContain("[panel] PlayUI", screens[0]);
		// A challenge round starts at score 1 against its target of 5, and shows no best score.
		Assert.Contains("text currentScore: \"1" + Target(5), screens[1]);
		Assert.DoesNotContain("bestScore", screens[1]);
		// The fit that reaches the target ends the round at the target.
		Assert.Contains("text CurrentScore: \"<color=#ffffff>5</color>" + Target(5), screens[2]);
		Assert.Contains(Cleared, screens[2]);
		// The success text is looked for in both views, so it may appear after either wait.
		Assert.Contains("text successText: \"" + PlayerSession.DataText("Success") + "\"", screens[2] + screens[3]);
		Assert.Contains("text progressText: \"- <color=#bc85ff>1</color>/10 -\"", screens[5]);
		Assert.Equal(States(Cleared, Open, Locked), Buttons(screens[5]));
		// Saved: the next launch still has it cleared.
		Assert.Equal(States(Cleared, Open, Locked), Buttons(PlayerSession.Screens(Run(session, Launch + Challenges + "show\nquit"))[0]));
	}

	[Fact]
	public void GameOverBeforeTheTargetFailsTheChallenge()
	{
		using PlayerSession session = Tutored();
		int fits = 0;
		// The step stops once two fit sounds have been heard in all. The round then stands at 1 +
		// 2 = 3, short of the target 5, when the ring falls during the 40 s wait.
		string output = Run(session, last => Steps(Launch + Challenges + "click challenge01").Concat(Fits(last, s => (fits += s.Split("[audio] Fit\n").Length - 1) == 2))
			.Concat(Steps("wait 40\nshow\nwait 0.1\nshow\nshow scene")).Concat(Leave(last)).Concat(Steps("show\nquit")));
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("progression Fail Challenge 3\n", output);
		Assert.Contains("text CurrentScore: \"<color=#ff5d8f>3</color>" + Target(5), screens[0]);
		Assert.Contains("image trophy #ff5d8f", screens[0]);
		Assert.Contains("text failText: \"" + PlayerSession.DataText("Fail") + "\"", screens[0] + screens[1]);
		// The born creatures too (on the stack's CreatureHolder), not only the sad ones waiting on the rings.
		string[] creatures = output.Split('\n').Where(l => l.Contains(" state ")).ToArray();
		Assert.Contains(creatures, l => l.Contains("/CreatureHolder/"));
		Assert.All(creatures, l => Assert.EndsWith(" state Sad", l));
		Assert.Contains("text progressText: \"- <color=#bc85ff>0</color>/10 -\"", screens[3]);
		Assert.Equal(States(Open, Locked, Locked), Buttons(screens[3]));
	}

	[Fact]
	public void ClearingAllTenGrantsTheChallengeThemeOnce()
	{
		using PlayerSession session = Tutored();
		string output = Run(session, last => Steps(Launch + Challenges).Concat(Enumerable.Range(1, 10).SelectMany(i => Clear(last, i)))
			.Concat(Steps("show\n" + Challenges + "click challenge01\nwait 40")).Concat(Leave(last)).Concat(Steps("show\nquit")));
		string[] screens = PlayerSession.Screens(output);
		Assert.Equal(10, output.Split("progression Complete").Length - 1);
		// There is a single ThemeUnlock even though challenge01 is played once more after all ten
		// are cleared.
		Assert.Single(output.Split('\n'), l => l.StartsWith("[analytics] design ThemeUnlock:"));
		// The first home visit after the tenth moves to the challenge theme, the sixth, and unlocks it.
		string home = screens[screens.Length - 3];
		Assert.Contains("text currentTheme: \"6\"", home);
		Assert.DoesNotContain("[panel] ChallengeUI", home);
		Assert.Contains("text progressText: \"- <color=#bc85ff>10</color>/10 -\"", screens.Last());
		Assert.Equal(Enumerable.Repeat(Cleared, 10), Buttons(screens.Last()));
		Assert.Contains("text currentTheme: \"6\"", PlayerSession.Screens(Run(session, Launch + "show\nquit"))[0]);
	}

	// Seeded, so the rings swing alike on every run.
	static string Run(PlayerSession session, string commands) => session.Plan(last => Steps(commands), 7);

	static string Run(PlayerSession session, Func<Func<string>, IEnumerable<string>> plan) => session.Plan(plan, 7);

	static bool Ended(string output)
	{
		return output.Contains("progression Complete") || output.Contains("progression Fail");
	}

	// Plays a challenge again after a lost round until it is cleared, as a player does.
	static IEnumerable<string> Clear(Func<string> last, int challenge)
	{
		bool won = false;
		// Each challenge gets at most five rounds. One still lost after that leaves fewer than ten
		// Complete lines.
		for (int round = 0; round < 5 && !won; round++)
		{
			yield return "click challenge" + challenge.ToString("00");
			// The predicate records a win as it checks each output. The steps are yielded lazily,
			// so won is set before the loop tests it again.
			foreach (string step in Fits(last, s => (won = s.Contains("progression Complete")) || Ended(s)).Concat(Leave(last)))
			{
				yield return step;
			}
		}
	}

	// From the result back home, closing the video offer every second result brings.
	static IEnumerable<string> Leave(Func<string> last)
	{
		yield return "wait 3";
		yield return "show";
		// last() is read only after the show above has run, because the steps are pulled one at a
		// time.
		if (last().Contains("[panel] WatchAdUI"))
		{
			yield return "click CloseButton";
			yield return "wait 1";
		}
		yield return "tap";
		yield return "wait 3";
	}

	static string Target(int target)
	{
		return "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + target + "</cspace></font></b></size>\"";
	}

	// The state images of the ten challenge buttons: the first two given, the rest as the third.
	static IEnumerable<string> States(string first, string second, string rest)
	{
		// The first two plus eight more make ten, one per challenge button.
		return new[] { first, second }.Concat(Enumerable.Repeat(rest, 8));
	}

	static string[] Buttons(string screen)
	{
		// Each button line is followed by its state image line, which is taken here. A missing
		// button throws rather than giving a short array.
		return Enumerable.Range(1, 10).Select(i => screen.Split("button challenge" + i.ToString("00") + "\n  ")[1].Split('\n')[0]).ToArray();
	}
}
