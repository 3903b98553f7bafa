using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

public class LaunchTests
{
	// The text table's entry in the data the game ships (src/Data), in the language a first launch picks.
	static string DataText(string entry, string language = "ChineseSimplified")
	{
		string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data"), "GameText.json").Single();
		using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
		return doc.RootElement.GetProperty(entry).GetProperty(language).GetString();
	}

	// The screens printed by each `show`, in order.
	static string[] Screens(string output)
	{
		return output.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	[Fact]
	public void FirstLaunchShowsTitleThenTapStartsTutorial()
	{
		using PlayerSession session = new PlayerSession();
		string output = session.Run("wait 10\nshow\ntap\nwait 2\nshow\nwait 3\nshow\nquit\n");
		Assert.DoesNotContain("[error]", output);
		Assert.DoesNotContain("Exception", output);
		string[] screens = Screens(output.Replace("\r\n", "\n"));
		Assert.Equal(3, screens.Length);
		Assert.Contains("[panel] TitleUI\n", screens[0]);
		Assert.DoesNotContain("[panel] TutorialUI\n", screens[0]);
		Assert.Contains("[panel] TutorialUI\n", screens[1]);
		Assert.DoesNotContain("[panel] TitleUI\n", screens[1]);
		string text = DataText("MakeBiggerPlanet");
		Assert.False(string.IsNullOrEmpty(text));
		Assert.Contains(": \"" + text.Replace("\n", "\\n") + "\"", screens[1]);
		// The hint fades after three seconds; the tutorial round goes on under its panel.
		Assert.Contains("[panel] TutorialUI\n", screens[2]);
		Assert.DoesNotContain(text, screens[2]);
	}
}
