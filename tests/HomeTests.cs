using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Tutorial, home browsing and saves across runs, as a user plays them. The engine's Random is seeded
// from the clock as on a device, so each run seeds it: the sessions are then frame-exact.
public class HomeTests
{
	const string Frame = "wait 0.0167";

	static readonly Action<Func<string, Type>> Seed = PlayerSession.Seeded(3);

	// What the last command printed.
	static string Last(string output)
	{
		return output.Substring(output.LastIndexOf("\n> ", StringComparison.Ordinal) + 1);
	}

	// The rings lined up during the last frame step or tap.
	static bool Guide(string output)
	{
		string last = Last(output);
		return (last.StartsWith("> " + Frame) || last.StartsWith("> tap")) && last.Contains("[audio] FitGuide\n");
	}

	// The falling ring (the first ring of the round) in a `show scene`: y and the turn about y.
	static (float y, float turn) Ring(string scene)
	{
		Match m = Regex.Match(scene, @"^BlockHolder/\w+\(Clone\)/OuterBlock pos \([-\d.]+, ([-\d.]+), [-\d.]+\) rot \([-\d.]+, ([-\d.]+)", RegexOptions.Multiline);
		Assert.True(m.Success, scene);
		return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	static float Turned(string before, string after)
	{
		float d = Math.Abs(Ring(after).turn - Ring(before).turn) % 360f;
		return Math.Min(d, 360f - d);
	}

	// The colour `show scene` prints for the object at path.
	static string Colour(string scene, string path)
	{
		return Regex.Match(scene, "^" + Regex.Escape(path) + @" pos .* color (\([^)]*\))", RegexOptions.Multiline).Groups[1].Value;
	}

	// A first launch up to the round of the tutorial, then one frame a step. next may return a command for
	// the output so far (after the given frame steps); else a frame step, or null once maxFrames have run.
	static string Tutorial(PlayerSession session, Func<string, int, string> next, int maxFrames = 900)
	{
		Queue<string> start = new Queue<string>(new[] { "wait 10", "tap", "wait 5", "show scene", "wait 0.25", "show scene" });
		int frames = 0;
		return session.Run(o =>
		{
			if (start.Count > 0)
			{
				return start.Dequeue();
			}
			string command = next(o, frames);
			if (command == null && frames < maxFrames)
			{
				frames++;
				command = Frame;
			}
			return command;
		}, "Loader", Seed);
	}

	// Plays the tutorial: a tap on the frame after each fit guide sound, three fits; then the given commands.
	static string FirstRun(PlayerSession session, string then)
	{
		Queue<string> after = new Queue<string>(then.Split('\n', StringSplitOptions.RemoveEmptyEntries));
		int taps = 0;
		return Tutorial(session, (o, frames) =>
		{
			if (taps == 3)
			{
				return after.Count > 0 ? after.Dequeue() : "quit";
			}
			if (Guide(o))
			{
				taps++;
				return "tap";
			}
			return null;
		});
	}

	[Fact]
	public void TutorialRoundSlowsAtTheFirstFitIgnoresItsMissAndEndsAfterThreeFits()
	{
		// A first pass taps nothing: the ring stays up, and the frames where the rings line up are noted.
		List<int> guides = new List<int>();
		string probe;
		using (PlayerSession session = new PlayerSession())
		{
			probe = Tutorial(session, (o, frames) =>
			{
				if (Last(o).StartsWith("> show"))
				{
					return null;
				}
				if (Guide(o))
				{
					guides.Add(frames);
				}
				return guides.Count > 0 && (frames == guides[0] || frames == guides[0] + 15 || frames == 900) ? "show scene" : null;
			});
		}
		Assert.DoesNotContain("[error]", probe);
		Assert.DoesNotContain("[audio] Fail", probe);
		Assert.True(guides.Count >= 2 && guides[1] - guides[0] > 2, string.Join(",", guides));
		string[] scenes = PlayerSession.Scenes(probe);
		// Rings of a round swing at full speed before the round waits for taps; while lined up at score 1
		// the game runs at 0.2 (the second view is 15 frames after the first guide sound).
		float normal = Turned(scenes[0], scenes[1]);
		Assert.InRange(normal, 5f, 90f);
		Assert.Equal(5, scenes.Length);
		Assert.InRange(Turned(scenes[2], scenes[3]), 0f, normal / 3f);
		// Fifteen seconds without a tap and the ring has not dropped.
		Assert.Equal(Ring(scenes[2]).y, Ring(scenes[4]).y);

		// The same run again: a tap on the frame before the rings line up again misses and is ignored,
		// the tap after the guide sound fits; three fits end the tutorial.
		int taps = 0;
		string output;
		using (PlayerSession session = new PlayerSession())
		{
			output = Tutorial(session, (o, frames) =>
			{
				if (frames == guides[1] - 2 && taps == 0)
				{
					taps++;
					return "tap";
				}
				if (taps == 4)
				{
					return Last(o).StartsWith("> wait 1") ? "show" : Last(o).StartsWith("> show") ? "quit" : "wait 1";
				}
				if (taps > 0 && Guide(o))
				{
					taps++;
					return "tap";
				}
				return null;
			});
		}
		Assert.DoesNotContain("[error]", output);
		string[] parts = output.Split("\n> tap\n");
		// parts[1] is the title tap; parts[2] the missed tap, parts[3..5] the three fitting taps.
		Assert.Equal(6, parts.Length);
		Assert.Contains("[audio] FitGuide\n", parts[2]);
		Assert.DoesNotContain("[audio] Fit\n", parts[2]);
		Assert.DoesNotContain("[audio] Fail", parts[2]);
		for (int i = 3; i < 6; i++)
		{
			Assert.Contains("[input] tap on Canvas/holder/TapArea\n", parts[i]);
			Assert.Contains("[audio] Fit\n", parts[i]);
		}
		Assert.DoesNotContain("[audio] Fail", output);
		Assert.Contains("[log] [Data Manager] Player Data Saved.", parts[5]);
		string screen = PlayerSession.Screens(output).Last();
		Assert.DoesNotContain("[panel] TutorialUI\n", screen);
		Assert.Contains("[panel] PlayUI\n  text currentScore: \"4\"\n", screen);
	}

	[Fact]
	public void HomeShowsOneRingPerThemeWithTheButtonsAndOfferOfItsState()
	{
		using PlayerSession session = new PlayerSession();
		FirstRun(session, "wait 1\nquit\n");
		string output = session.Run("wait 10\ntap\nwait 3\nshow\nshow scene\nclick rightArrow\nwait 1\nshow\nshow scene\n"
			+ "drag 0.6 0.2 1\nwait 1\nshow\nshow scene\nclick rightArrow\nwait 1\nclick rightArrow\nwait 1\nclick rightArrow\nwait 1\nshow\n"
			+ "network off\nclick leftArrow\nwait 1\nshow\nquit\n", "Loader", Seed);
		Assert.DoesNotContain("[error]", output);
		string[] screens = PlayerSession.Screens(output);
		string[] scenes = PlayerSession.Scenes(output);
		Assert.Equal(5, screens.Length);
		string unlock = PlayerSession.DataText("Unlock");
		// Theme 1 (the default, owned): play and challenge icon, no way further left.
		Assert.Contains("[panel] HomeUI\n  text currentTheme: \"1\"\n  text totalTheme: \"6\"\n  button rightArrow\n  button playButton\n  button challengeIcon\n", screens[0]);
		Assert.Contains("[scene] blocks 6 creatures 6 ", screens[0]);
		// Theme 2 (locked, bought with coins): the price to unlock and the coin offer under it.
		Assert.Contains("text currentTheme: \"2\"\n  text totalTheme: \"6\"\n  button leftArrow\n  button rightArrow\n  button unlockButton\n  text text: \"" + unlock + " <sprite=2> 300\"\n  button settingButton\n", screens[1]);
		Assert.Contains("[panel] UnderBannerUI\n  button underBannerRewardAds\n", screens[1]);
		// A drag to the left moves on one theme; theme 3 (Facebook) is always owned.
		Assert.Contains("text currentTheme: \"3\"\n  text totalTheme: \"6\"\n  button leftArrow\n  button rightArrow\n  button playButton\n", screens[2]);
		// Theme 6 (won by challenges): the challenge count, the plain share offer, no way further right.
		Assert.Contains("text currentTheme: \"6\"\n  text totalTheme: \"6\"\n  button leftArrow\n  button challengeButton\n", screens[3]);
		Assert.Contains("[panel] UnderBannerUI\n  button underBannerShareNoReward\n", screens[3]);
		// Offline, a locked coin theme offers the plain share instead of the coin video.
		Assert.Contains("text currentTheme: \"5\"\n  text totalTheme: \"6\"\n  button leftArrow\n  button rightArrow\n  button unlockButton\n", screens[4]);
		Assert.Contains("[panel] UnderBannerUI\n  button underBannerShareNoReward\n", screens[4]);
		// Each theme change recolours the background and the camera's scene particles.
		foreach (string path in new[] { "SnapFitCamera/BackGround", "SceneParticleGenerator/ParticleScroller/SceneParticle1" })
		{
			string[] colours = scenes.Select(s => Colour(s, path)).ToArray();
			Assert.Equal(3, colours.Distinct().Count(c => c != ""));
		}
	}

	[Fact]
	public void SecondRunStartsAtHomeWithTheFirstRunsCoinsBestScoreThemesAndLanguage()
	{
		using PlayerSession session = new PlayerSession();
		// After the tutorial the ring falls; the round ends, a tap goes home. Coins (key C), a theme
		// bought, English chosen, the bought theme played.
		string first = FirstRun(session, "wait 40\nshow\ntap\nwait 3\nkey C\nwait 1\nclick ConfirmButton\nwait 2\n"
			+ "click settingButton\nwait 1\nclick languageButton\nwait 1\nclick English\nwait 1\nclick CloseButton\nwait 1\nclick closeButton\nwait 1\n"
			+ "click rightArrow\nwait 1\nclick unlockButton\nwait 1\nclick CancelPopupUI/ConfirmButton\nwait 3\nshow\nclick playButton\nwait 1\n");
		Assert.DoesNotContain("[error]", first);
		string[] screens = PlayerSession.Screens(first);
		string score = Regex.Match(screens[^2], "text CurrentScore: (\"\\d+\")").Groups[1].Value;
		string coins = Regex.Match(screens[^1], "text currentCoin: (\"\\d+\")").Groups[1].Value;
		Assert.NotEqual("", score);
		Assert.NotEqual("\"0\"", coins);
		Assert.NotEqual("", session.Prefs());
		Assert.DoesNotContain("\"coin", session.Prefs());

		string output = session.Run("wait 10\nshow scene\ntap\nwait 3\nshow\nclick playButton\nwait 3\nshow\nquit\n", "Loader", Seed);
		Assert.DoesNotContain("[error]", output);
		Assert.Contains("[log] [Data Manager] Player Data Loaded.\n", output);
		// The title centres the saved theme's ring.
		Assert.Matches(@"/Cat\(Clone\)/Body pos \(0\.00, ", PlayerSession.Scenes(output)[0]);
		screens = PlayerSession.Screens(output);
		Assert.DoesNotContain("TutorialUI", screens[0]);
		Assert.Contains("text currentTheme: \"2\"\n  text totalTheme: \"6\"\n  button leftArrow\n  button rightArrow\n  button playButton\n  button challengeIcon\n  text text: \""
			+ PlayerSession.DataText("Challenge", "English") + "\"\n", screens[0]);
		Assert.Contains("text currentCoin: " + coins + "\n", screens[0]);
		Assert.Contains("[panel] PlayUI\n  text currentScore: \"1\"\n", screens[1]);
		Assert.Contains("  text bestScore: " + score + "\n", screens[1]);
	}
}
