using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerSession;

// A normal round from home. Each test plays the tutorial on a fresh folder first (the way to home), then a
// second run from the title.
public class RoundTests
{
	const string Fit = "[audio] Fit\n", Guide = "[audio] FitGuide";

	[Fact]
	public void PlayStartsRoundFromHome()
	{
		string output = Round(o => Steps("show", "show scene", "click playButton", "wait 0.1", "show scene",
			"wait 0.9", "tap", "wait 0.5", "show", "show scene", "tap", "wait 1"), false);
		string[] screens = PlayerSession.Screens(output), scenes = Scenes(output);
		Assert.Contains("  button playButton\n", screens[0]);
		Assert.Contains("[audio] Start\n", output);
		Assert.NotEqual(HomeRings(scenes[0]), HomeRings(scenes[1]));
		// A tap in the intro (phase Starting) neither fits nor misses; once Waiting, one does.
		string early = Between(output, "> click playButton", "> tap\n", "> show\n");
		Assert.DoesNotContain(Fit, early);
		Assert.DoesNotContain("FailSmall", early);
		Assert.Matches(@"\[audio\] (Fit|FailSmall)\n", output.Substring(output.LastIndexOf("> tap\n")));
		Assert.Contains("[panel] PlayUI\n  text currentScore: \"1\"\n", screens[1]);
		Assert.Contains("text bestScore: \"0\"", screens[1]);
		Assert.Contains("camera (0.00, 1.00, -30.00) fov 17.00", screens[1]);
		Assert.Empty(HomeRings(scenes[2]));
		List<Ring> rings = Rings(scenes[2]);
		Assert.Equal(6, rings.Count);
		Assert.Contains("BlockHolder/PlanetA(Clone)/CreatureHolder/Bunny(Clone)/Body", scenes[2]);
		// Sad creatures wait on the rings below, scaled with their rings.
		double[] sad = Regex.Matches(scenes[2], @"^BlockHolder/\w+\(Clone\)/BunnySad\(Clone\)/Body pos \(\S+ (\S+), .* scale \((\S+),", RegexOptions.Multiline)
			.OrderByDescending(m => Number(m.Groups[1].Value)).Select(m => Number(m.Groups[2].Value)).ToArray();
		Assert.Equal(5, sad.Length);
		Assert.True(sad.Zip(sad.Skip(1), (x, y) => x > y).All(b => b));
		// Formats: the rings below sit lower, smaller and darker (the current one's colour is the fit check's).
		for (int i = 1; i < rings.Count; i++)
		{
			Assert.True(rings[i].Y < rings[i - 1].Y && rings[i].Scale < rings[i - 1].Scale && (i == 1 || rings[i].Grey < rings[i - 1].Grey));
		}
	}

	[Fact]
	public void RingsSwingTheCurrentFallsAndTheGuideSoundsOncePerLiningUp()
	{
		string output = Round(o => Steps("show scene", "wait 1", "show scene", "show", "wait 2.5", "show"));
		List<Ring> a = Rings(Scenes(output)[0]), b = Rings(Scenes(output)[1]);
		Assert.Equal(0.15, a[0].Y - b[0].Y, 2);
		// Movements CW 1.0, CCW 1.1 at full speed, the third and fourth slower, the rest still.
		Assert.Equal(50, Turn(a[0], b[0]), 0);
		Assert.Equal(-55, Turn(a[1], b[1]), 0);
		Assert.NotEqual(0, Turn(a[2], b[2]));
		Assert.NotEqual(0, Turn(a[3], b[3]));
		Assert.Equal(0, Turn(a[4], b[4]));
		// The life heart shows the gap (current ring's bottom to the next one's top) over 3.
		Assert.Equal((b[0].Y - 1 - b[1].Y) / 3, Number(Regex.Match(PlayerSession.Screens(output)[0], @"fill heartImage (\S+)").Groups[1].Value), 2);
		// The pair lines up every 45 degrees of 105 turned: at most 6 times in 2.5 s, one sound each.
		int guides = Regex.Matches(Between(output, "> click playButton", "> wait 2.5\n", "> show\n"), Regex.Escape(Guide)).Count;
		Assert.InRange(guides, 4, 6);
	}

	[Fact]
	public void TapsWhileLinedUpFitScoreAndGrowTheStack()
	{
		string output = Round(o => Steps("show scene").Concat(Taps(5)).Concat(Steps("wait 1", "show", "show scene")));
		string[] screens = PlayerSession.Screens(output), scenes = Scenes(output);
		string round = output.Substring(output.IndexOf("> click playButton"));
		Assert.Equal(5, Regex.Matches(round, Regex.Escape(Fit)).Count);
		Assert.DoesNotContain("FailSmall", round);
		Assert.Contains("text currentScore: \"6\"", screens[0]);
		// The combo climbs the melody a note per fit.
		Assert.Equal(new[] { "", " pitch 1.12", " pitch 1.26", " pitch 1.33", " pitch 1.5" },
			Regex.Matches(round, @"\[audio\] FitMelody(.*)\n").Select(m => m.Groups[1].Value));
		// Five rings fitted one into another, five queued, each with a sad creature; six happy ones.
		Assert.Single(Regex.Matches(scenes[^1], @"BlockHolder/(\w+\(Clone\)/){5}PlanetA\(Clone\)/OuterBlock"));
		Assert.Equal(6, Rings(scenes[^1]).Count);
		Assert.Equal(6, Regex.Matches(scenes[^1], @"CreatureHolder/Bunny\(Clone\)/Body").Count);
		Assert.Equal(5, Regex.Matches(scenes[^1], @"BunnySad\(Clone\)/Body").Count);
		Assert.NotEqual(Overlay(scenes[0]), Overlay(scenes[^1]));
	}

	[Fact]
	public void MissesLiftTheRingBackUntilNoRoomIsLeftThenTheResultShows()
	{
		List<Miss> misses = new List<Miss>();
		string output = Round(o => Misses(o, misses));
		Assert.True(misses.Count > 3);
		foreach (Miss miss in misses.Take(misses.Count - 1))
		{
			// Room left: lifted back to the gap less the early-score penalty 0.3 (+0.01 a fit level), falling on.
			Assert.True(miss.Gap > 0.3);
			Assert.Contains("[audio] FailSmall\n", miss.After);
			Assert.InRange(miss.Before - miss.Y, 0.27, 0.43);
		}
		Assert.True(misses[^1].Gap <= 0.3);
		Assert.Contains("[audio] Fail\n", misses[^1].After);
		// Two fits, a miss, a fit: the melody starts over, the combo was reset.
		Assert.Equal(new[] { "", " pitch 1.12", "" }, Regex.Matches(output.Substring(output.IndexOf("> click playButton")),
			@"\[audio\] FitMelody(.*)\n").Select(m => m.Groups[1].Value));
		string result = PlayerSession.Screens(output)[^1];
		Assert.Contains("[panel] ResultUI\n", result);
		Assert.Contains("text CurrentScore: \"4\"", result);
	}

	[Fact]
	public void EscapePausesTheRoundAndATapOnlyResumes()
	{
		string output = Round(o => Steps("await " + Guide, "key Escape", "show", "show scene", "wait 1", "show scene",
			"tap", "wait 0.5", "show", "show scene"));
		string[] screens = PlayerSession.Screens(output), scenes = Scenes(output);
		Assert.Contains("[panel] PauseUI\n", screens[0]);
		Assert.Equal((Rings(scenes[0])[0].Y, Rings(scenes[0])[0].Turn), (Rings(scenes[1])[0].Y, Rings(scenes[1])[0].Turn));
		string tap = Between(output, "> key Escape", "> tap\n", "> show\n");
		Assert.Contains("[input] tap on Canvas/holder/PauseUI/resumeTarget", tap);
		Assert.DoesNotContain(Fit, tap);
		Assert.DoesNotContain("FailSmall", tap);
		Assert.DoesNotContain("[panel] PauseUI\n", screens[1]);
		Assert.True(Rings(scenes[2])[0].Y < Rings(scenes[1])[0].Y);
	}

	[Fact]
	public void LongRoundPaysCoinsKeepsLimitsChangesSkinAndThemeThenOffersSaveLife()
	{
		string output = Round(o => Enumerable.Range(0, 81).SelectMany(i => Taps(1, i < 74 ? new[] { "show" } : new[] { "show", "show scene" }))
			.Concat(Steps("await [audio] Fail\n", "wait 3", "show")));
		string[] screens = PlayerSession.Screens(output);
		string[] fits = output.Split("> tap\n").Skip(2).ToArray();
		Assert.Equal(81, fits.Length);
		int coin = 0, bonuses = 0;
		for (int i = 0; i < fits.Length; i++)
		{
			int score = int.Parse(Regex.Match(fits[i], "currentScore: \"(\\d+)\"").Groups[1].Value);
			int now = int.Parse(Regex.Match(fits[i], "currentCoin: \"(\\d+)\"").Groups[1].Value);
			Assert.Equal(i + 2, score);
			// Every 10th score 10 coins, a combo bonus of 5 with its sound; doubled, as the data forces no-ads.
			bool bonus = fits[i].Contains("[audio] Coins\n");
			bonuses += bonus ? 1 : 0;
			Assert.Equal(coin + (score % 10 == 0 ? 20 : 0) + (bonus ? 10 : 0), now);
			coin = now;
		}
		Assert.InRange(bonuses, 1, 11);
		// Old rings and creatures go: the counts stop growing.
		foreach (string count in new[] { "blocks", "creatures" })
		{
			int[] counts = screens.Skip(30).Take(50).Select(s => int.Parse(Regex.Match(s, count + @" (\d+)").Groups[1].Value)).ToArray();
			Assert.InRange(counts.Max() - counts.Min(), 0, 1);
		}
		// The skin changes four fits before the theme event at 80: new rings at score 77, the cover at 81.
		Assert.DoesNotContain("BunnyNight", fits[74]);
		Assert.Contains("texture BunnyNight", fits[75]);
		Assert.Contains("texture BunnyDayCover", fits[78]);
		Assert.Contains("texture BunnyNightCover", fits[79]);
		// No more taps: the ring passes the one below; at score 82 the save-life offer shows.
		Assert.Contains("[panel] SaveLifeUI\n", screens[^1]);
	}

	record Ring(string Name, double Y, double Turn, double Scale, string Color)
	{
		public double Grey => Number(Color.Split(',')[0]);
	}

	record Miss(double Gap, double Before, double Y, string After);

	// The round's rings from `show scene`, top to bottom (not those fitted inside the current one).
	static List<Ring> Rings(string scene)
	{
		return Regex.Matches(scene, @"^BlockHolder/(\w+)\(Clone\)/OuterBlock pos \(\S+ (\S+), \S+\) rot \(\S+ (\S+), \S+\) scale \((\S+), \S+ \S+\) color \((\S+ \S+ [^,]+),", RegexOptions.Multiline)
			.Select(m => new Ring(m.Groups[1].Value, Number(m.Groups[2].Value), Number(m.Groups[3].Value), Number(m.Groups[4].Value), m.Groups[5].Value))
			.OrderByDescending(r => r.Y).ToList();
	}

	static string[] HomeRings(string scene) => scene.Split('\n').Where(l => l.StartsWith("BlockHolder/DefaultBlockHolder/")).ToArray();

	static string Overlay(string scene) => Regex.Match(scene, @"overlay \(.*\)").Value;

	// Degrees turned from a to b, in -180..180.
	static double Turn(Ring a, Ring b) => Math.Round(((b.Turn - a.Turn) % 360 + 540) % 360 - 180);

	static double Number(string s) => double.Parse(s.TrimEnd(','), CultureInfo.InvariantCulture);

	// The text from `from` (the first after `after`) up to the next `to`.
	static string Between(string output, string after, string from, string to)
	{
		int start = output.IndexOf(from, output.IndexOf(after));
		return output.Substring(start, output.IndexOf(to, start) - start);
	}

	static IEnumerable<string> Steps(params string[] steps) => steps;

	// n taps when lined up, each followed by the given commands.
	static IEnumerable<string> Taps(int n, params string[] after) => Enumerable.Range(0, n).SelectMany(i => Steps("fit").Concat(after));

	// Two fits, then taps 0.3 s after a lining-up (a miss) until the game is over; a fit after the first miss.
	static IEnumerable<string> Misses(Func<string> output, List<Miss> misses)
	{
		yield return "fit";
		yield return "fit";
		while (!output().Contains("[audio] Fail\n"))
		{
			foreach (string step in new[] { "await " + Guide, "wait 0.3", "show scene", "tap", "wait 0.6", "show scene" })
			{
				yield return step;
			}
			string[] scenes = Scenes(output());
			List<Ring> before = Rings(scenes[^2]);
			misses.Add(new Miss(before[0].Y - 1 - before[1].Y, before[0].Y, Rings(scenes[^1])[0].Y, output().Substring(output().LastIndexOf("> tap"))));
			if (misses.Count == 1)
			{
				yield return "fit";
			}
		}
		yield return "wait 3";
		yield return "show";
	}

	// Past the tutorial (PlayerSession.Tutored, seeded alike), from the title to home and (unless asked not to) into a round,
	// then the script's steps.
	static string Round(Func<Func<string>, IEnumerable<string>> script, bool start = true)
	{
		using PlayerSession session = Tutored();
		return Drive(session, o => Steps("wait 10", "tap", "wait 3").Concat(start ? Steps("click playButton", "wait 1.5") : Steps()).Concat(script(o)));
	}

	static string Drive(PlayerSession session, Func<Func<string>, IEnumerable<string>> script)
	{
		StringBuilder all = new StringBuilder();
		string last = "";
		IEnumerator<string> steps = Expand(script(() => all.ToString()), () => last).GetEnumerator();
		return session.Run(since =>
		{
			all.Append(since);
			last = since;
			return steps.MoveNext() ? steps.Current : null;
		}, "Loader", Seeded(7)).Replace("\r\n", "\n");
	}

	// "await TEXT": single frames until TEXT is printed; "fit": the same until the rings line up (the guide sounds,
	// or the current ring is lit: lined up since the last fit), then a tap. last() is what the last command printed.
	static IEnumerable<string> Expand(IEnumerable<string> steps, Func<string> last)
	{
		foreach (string step in steps)
		{
			if (step != "fit" && !step.StartsWith("await "))
			{
				yield return step;
				continue;
			}
			string text = step == "fit" ? Guide : step.Substring(6);
			for (int frame = 1; frame < 7200; frame++)
			{
				if (step == "fit" && frame % 30 == 0)
				{
					yield return "show scene";
					if (Rings(last())[0].Color == "1.00, 0.95, 0.75")
					{
						break;
					}
				}
				yield return "wait 0.02";
				if (last().Contains(text))
				{
					break;
				}
			}
			if (step == "fit")
			{
				yield return "tap";
				yield return "wait 1";
			}
		}
	}
}
