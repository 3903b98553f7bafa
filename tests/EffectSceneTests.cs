using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Issue 12, jobs 5-8: the developer scenes FitEffectTest, FitMelodyTest, HeyZapTest, DateTimeTest and the
// component library's example scene Components, run through the player's commands.
public class EffectSceneTests
{
	static string Play(string commands, string scene)
	{
		using PlayerSession session = new PlayerSession();
		return session.Checked(commands, scene);
	}

	// The line of `show scene` for that path ("" when the object is not shown).
	static string Line(string screen, string path)
	{
		return screen.Split('\n').FirstOrDefault(l => l.StartsWith(path + " pos ")) ?? "";
	}

	static string Pos(string line)
	{
		return Regex.Match(line, @"pos (\([^)]*\))").Groups[1].Value;
	}

	[Fact]
	public void FitDropsTheRingInPlaysTheSoundAndRipplesTheLine()
	{
		string output = Play("wait 0.1\nshow scene\ngui Fit\nwait 0.5\nshow scene\nwait 1\nshow scene\nquit\n", "FitEffectTest");
		string[] screens = PlayerSession.Scenes(output);
		// Start: both rings unturned, the taking ring scaled to take the other.
		Assert.StartsWith("InsertingBlock/OuterBlock pos (0.00, 0.00, 0.00) rot (0.00, 0.00, 0.00)", screens[0]);
		Assert.Contains("TakingBlock/OuterBlock pos (0.00, -3.00, 0.00) rot (0.00, 0.00, 0.00) scale (1.25, 1.00, 1.25)", screens[0]);
		Assert.DoesNotContain("[audio]", output.Split("> gui Fit\n")[0]);
		Assert.Contains("[audio] Fit\n", output.Split("> gui Fit\n")[1]);
		// The ring dropped into the taking ring and is now its child; a copy of the fitting line grows...
		Assert.StartsWith("(0.00, -3.00, 0.00)", Pos(Line(screens[1], "TakingBlock/InsertingBlock/OuterBlock")));
		string ripple = Line(screens[1], "TakingBlock/FittingLine(Clone)");
		float scale = float.Parse(Regex.Match(ripple, @"scale \(([\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(scale, 1.3f, 3.1f);
		// ...and is gone once its 0.7 s fade is over; the ring stays in.
		Assert.Equal("", Line(screens[2], "TakingBlock/FittingLine(Clone)"));
		Assert.NotEqual("", Line(screens[2], "TakingBlock/InsertingBlock/OuterBlock"));
	}

	[Fact]
	public void EachPitchButtonPlaysTheMelodyAtThatPitch()
	{
		string output = Play("wait 0.1\nshow\ngui 1.2599\ngui 2\ngui 1\nquit\n", "FitMelodyTest");
		Assert.Contains("[gui] buttons: 1 | 1.1225 | 1.2599 | 1.3348 | 1.4983 | 1.6818 | 1.8877 | 2\n", output);
		Assert.Contains("> gui 1.2599\n[audio] FitMelody pitch 1.26\nok", output);
		Assert.Contains("> gui 2\n[audio] FitMelody pitch 2\nok", output);
		Assert.Contains("> gui 1\n[audio] FitMelody\nok", output);
	}

	[Fact]
	public void HeyZapRunsItsBannerCallsAndDateTimeLogsOffsetsAndEmptyConversion()
	{
		// ADSManager's banner calls have empty bodies in the scripts: the run only has to get past 10 s cleanly.
		Assert.Contains("> wait 11\nok t=11.00\n", Play("wait 11\nquit\n", "HeyZapTest"));

		string output = Play("wait 0.1\nquit\n", "DateTimeTest");
		DateTime Logged(string label) => DateTime.Parse(Regex.Match(output, @"\[log\] " + label + " : (.*)\n").Groups[1].Value);
		DateTime first = Logged("First");
		Assert.Equal(first.AddDays(1), Logged("Add 1 day"));
		Assert.Equal(first.AddDays(1), Logged("Add 24 Hours"));
		Assert.Equal(first.AddDays(2), Logged("Add 48 Hours"));
		Assert.Contains("[log] " + DateTime.MinValue + "\n", output);
	}

	[Fact]
	public void EachComponentShowsItsWorkAndTheUnDestroyerOutlivesTheLoad()
	{
		string output = Play("wait 1.5\nshow scene\nwait 2\nshow scene\nwait 4.5\nshow scene\nquit\n", "Components");
		string[] screens = PlayerSession.Scenes(output);
		string early = output.Split("> show scene\n")[0], later = output.Split("> show scene\n")[1];
		// Awake/Start: EditorOnly hid its object, Guider destroyed its own; AutoDestroyer waits its 3 s.
		Assert.Equal("", Line(screens[0], "EditorOnly"));
		Assert.Equal("", Line(screens[0], "Guider"));
		Assert.NotEqual("", Line(screens[0], "AutoDestroyer"));
		Assert.Equal("", Line(screens[1], "AutoDestroyer"));
		// Floater moved off its start; Follower stands on it; the rotater turned 1 degree per 0.02 s step.
		Assert.NotEqual("(-4.00, 0.00, 0.00)", Pos(Line(screens[0], "Floater")));
		Assert.Equal(Pos(Line(screens[0], "Floater")), Pos(Line(screens[0], "Follower")));
		Assert.Contains("TransformRotater pos (0.00, 0.00, 0.00) rot (0.00, 75.00, 0.00)", screens[0]);
		// Aspect 1: the plane at distance 20 is fitted to a square view of a 60 degree camera.
		Assert.Contains("Camera/CameraFOVFitter pos (0.00, 0.00, 10.00) rot (270.00, 0.00, 0.00) scale (2.31, 1.00, 2.31)", screens[0]);
		Assert.Contains("[log] [MonoDispatcher] heard Ping\n[log] [Hider] camera off; [CameraAspectAdjuster] aspect 1.00; [CameraOffsetAdjuster] eye (0.00, 1.00, -10.00)", early);
		Assert.Contains("[log] [Hider] camera on;", later);
		Assert.Matches(@"\[RandomTexture\] (Sand|Stone|Grass);", early);
		Assert.Contains("bent to Center: (0.00, -1.91, 0.00), Extents: (5.00, 0.00, 4.62)", early);
		string[] offsets = Regex.Matches(output, @"\[SpriteSheet\] offset (\([^)]*\))").Select(m => m.Groups[1].Value).ToArray();
		Assert.True(offsets.Distinct().Count() > 2);
		Assert.Contains("[ComponentWaker] Loader off", early);
		Assert.Contains("[ComponentWaker] Loader on", output.Split("> show scene\n")[2]);
		// The woken Loader loaded Fit: of the example only the UnDestroyer's object (and the loader) are left.
		Assert.Contains("[log] [Loader] Loading complete", output);
		Assert.StartsWith("UnDestroyer pos (2.00, 2.00, 0.00)", screens[2]);
		Assert.NotEqual("", Line(screens[2], "SnapFitCamera"));
		Assert.Equal("", Line(screens[2], "Floater"));
		Assert.Equal("", Line(screens[2], "Camera"));
	}
}
