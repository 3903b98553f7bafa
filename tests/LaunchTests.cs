using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchShowsTitleThenTapStartsTutorial()
	{
		using PlayerSession session = new PlayerSession();
		string output = session.Checked("wait 10\nshow\ntap\nwait 2\nshow\nwait 3\nshow\nquit\n");
		// Launch: a first run has no save to load; services start, the play dates are saved, then the
		// quality is applied before the title shows.
		string launch = output.Split("> show\n")[0];
		Assert.DoesNotContain("[Data Manager] Loading Player Data", launch);
		string[] lines = { "[log] [SystemInfo] Language : ", "[tenjin] connect", "[store] initialised ", "[social] signed in ",
			"[log] [GameController] elapsed time since last session : ", "[log] [Data Manager] Player Data Saved.",
			"[log] [Quality] Quality Setted to : ", "[log] [Quality] Resolution Setted to " };
		Assert.All(lines, line => Assert.Contains(line, launch));
		Assert.True(launch.IndexOf(lines[5]) < launch.IndexOf(lines[6]));
		string[] screens = PlayerSession.Screens(output);
		Assert.Equal(3, screens.Length);
		Assert.Contains("[panel] TitleUI\n", screens[0]);
		Assert.DoesNotContain("[panel] TutorialUI\n", screens[0]);
		Assert.Contains("[panel] TutorialUI\n", screens[1]);
		Assert.DoesNotContain("[panel] TitleUI\n", screens[1]);
		// In the device's language (English), as no language was chosen by hand.
		string text = PlayerSession.DataText("MakeBiggerPlanet");
		Assert.False(string.IsNullOrEmpty(text));
		Assert.Contains(": \"" + text.Replace("\n", "\\n") + "\"", screens[1]);
		// The hint fades after three seconds; the tutorial round goes on under its panel.
		Assert.Contains("[panel] TutorialUI\n", screens[2]);
		Assert.DoesNotContain(text, screens[2]);
	}
}
