using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

// The service panel (Integration) and the developer test scenes (ThemeTest, CreatureTest, PerformanceTest),
// and the native audio pause, run through the player's commands.
public class TestSceneTests
{
	// These scenes log errors of their own ("[log] [error] ..."): only an error line fails.
	static string Run(PlayerSession session, string commands, string scene, Action<Func<string, Type>> setup = null) =>
		session.Checked(commands, scene, setup, logged: true);

	[Fact]
	public void IntegrationButtonsReachTheServicesAndCoinsRoundTrip()
	{
		using PlayerSession session = new PlayerSession();
		string output = Run(session, "wait 1\nshow\ntype coinInputField 250\nclick saveButton\ntype coinInputField 100\n"
			+ "click loadButton\nshow\nclick rewardButton\nwait 1\nclick unlockAchieveButton\nclick showAchieveButton\n"
			+ "click reportHiscoreButton\nclick showLeaderButton\nclick buyNoADSButton\nquit\n", "Integration");
		string[] screens = PlayerSession.Screens(output);
		Assert.Contains("field coinInputField: \"0\"\n", screens[0]);
		// The cloud save holds 250; loading it back over the local 100 shows 250 again.
		Assert.Matches("\\[gpgs\\] commit SnapFit (\\d+) bytes\n(.|\n)*\\[gpgs\\] read SnapFit \\1 bytes\n", output);
		Assert.Contains("field coinInputField: \"250\"\n", screens[1]);
		Assert.Contains("[ads] reward video watched\n", output);
		Assert.Matches("\\[social\\] achievement \\S+ 100\n", output);
		Assert.Matches("\\[social\\] leaderboard \\S+: Player1 0\n", output);
		// The store declines; the failure reaches the device as a native alert.
		Assert.Contains("[store] no_ads declined\n", output);
		Assert.Contains("[java] com.galdabex.mobilenative.MobileNative.alert(\"MobileNative\", \"Purchase Failed\", \"Purchase failed.\", \"OK\", null, null)\n", output);

		// The coins typed last were saved on the device; the next start loads them into the field.
		string next = Run(session, "wait 1\nshow\nquit\n", "Integration");
		Assert.Contains("field coinInputField: \"100\"\n", PlayerSession.Screens(next)[0]);
	}

	[Fact]
	public void ThemeTestPagesBlockSetsBlocksAndThemes()
	{
		using PlayerSession session = new PlayerSession();
		string output = Run(session, "wait 1\ngui \"Next BlockSet\"\nwait 0.1\nshow\nshow scene\ngui \"Prev Block\"\nwait 0.1\nshow\nshow scene\n"
			+ "gui \"Next Theme\"\nwait 0.1\nshow\nshow scene\nquit\n", "ThemeTest");
		string[] screens = PlayerSession.Screens(output);
		string[] scenes = PlayerSession.Scenes(output);
		Assert.All(screens, s => Assert.Contains("[scene] blocks 1 creatures 1 ", s));
		// Set B's block 0 with the first theme's creature and its next skin item.
		Assert.Contains("Current BlockSet : 1 / 1 | Current Block : 0 / 81 | Current Theme : 0 / 5", screens[0]);
		Assert.Contains("RingSquareB(Clone)/Bunny(Clone) ", scenes[0]);
		Assert.Contains("RingSquareB(Clone)/OuterBlock pos ", scenes[0]);
		Assert.Contains(" texture BunnyDay2Outer\n", scenes[0]);
		// Back from block 0 wraps to the last block; the skin steps on.
		Assert.Contains("Current Block : 81 / 81", screens[1]);
		Assert.Contains("RingHexB(Clone)/OuterBlock pos ", scenes[1]);
		Assert.Contains(" texture BunnyDay3Outer\n", scenes[1]);
		// The next theme restarts its skins and brings its creature; the block index wraps to 0.
		Assert.Contains("Current BlockSet : 1 / 1 | Current Block : 0 / 81 | Current Theme : 1 / 5", screens[2]);
		Assert.Contains("RingSquareB(Clone)/Cat(Clone) ", scenes[2]);
		Assert.Contains(" texture CatDay1Outer\n", scenes[2]);
		Assert.Contains("SnapFitCamera/Cover pos ", scenes[2]);
		Assert.Contains(" texture CatDayCover\n", scenes[2]);
	}

	[Fact]
	public void CreatureTestSwitchesCreaturesMoodsQualityAndSwaps()
	{
		using PlayerSession session = new PlayerSession();
		string output = Run(session, "wait 0.5\ngui \"Prev Theme\"\ngui \"Make Start\"\ngui \"Set Quality Static\"\nwait 0.1\nshow\nshow scene\n"
			+ "gui \"Make Happy\"\nshow scene\ngui \"Next Theme\"\ngui \"Set Quality Static\"\ngui \"Set Quality High\"\ngui \"Make Ending\"\n"
			+ "gui \"Swap Effect\"\nwait 0.1\nshow\nshow scene\nwait 2\nshow scene\nquit\n", "CreatureTest");
		string[] screens = PlayerSession.Screens(output);
		string[] scenes = PlayerSession.Scenes(output);
		// Back from the first creature wraps to the last.
		Assert.Contains("Current Creature : 5 / 5", screens[0]);
		Assert.Matches("(?m)^Dragon\\(Clone\\) pos .* state Start \\(stopped\\)$", scenes[0]);
		Assert.Matches("(?m)^Dragon\\(Clone\\) pos .* state Happy \\(stopped\\)$", scenes[1]);
		// Next from the last wraps to the first; the old creature is gone.
		Assert.Contains("Current Creature : 0 / 5", screens[1]);
		Assert.Contains("[scene] blocks 0 creatures 1 ", screens[1]);
		Assert.DoesNotContain("Dragon", scenes[2]);
		Assert.Matches("(?m)^Bunny\\(Clone\\) pos .* state Ending$", scenes[2]);
		Assert.Contains("\nSwapEffect(Clone) pos (0.00, 0.00, 0.00) ", scenes[2]);
		Assert.DoesNotContain("SwapEffect", scenes[3]);
	}

	[Fact]
	public void PerformanceTestSpinsAddsSwitchesQualityAndClears()
	{
		using PlayerSession session = new PlayerSession();
		string output = Run(session, "wait 1\nshow\nshow scene\ngui \"Create Creature\"\ngui \"Set Static\"\nwait 1\nshow\nshow scene\n"
			+ "gui \"Set High\"\nwait 0.1\nshow scene\ngui Clear\nwait 0.1\nshow\nquit\n", "PerformanceTest");
		string[] screens = PlayerSession.Screens(output);
		string[] scenes = PlayerSession.Scenes(output);
		Assert.Contains("Creatures : 50 | ", screens[0]);
		Assert.Contains("[scene] blocks 1 creatures 50 ", screens[0]);
		Assert.Matches("Creatures : 51 \\| \\d+\\.\\d ms, \\d+\\.\\d\\d fps", screens[1]);
		Assert.Contains("[scene] blocks 1 creatures 51 ", screens[1]);
		// The one block spins.
		Func<string, string> pose = s => Regex.Match(s, "Block/OuterBlock pos .* scale \\(2\\.00, 2\\.00, 2\\.00\\)").Value;
		Assert.NotEqual("", pose(scenes[0]));
		Assert.NotEqual(pose(scenes[0]), pose(scenes[1]));
		// The quality events reach every creature, the one added later too.
		Assert.Equal(51, Regex.Matches(scenes[1], "state Happy \\(stopped\\)\n").Count);
		Assert.Equal(51, Regex.Matches(scenes[2], "state Happy\n").Count);
		Assert.Contains("Creatures : 0 | ", screens[2]);
		Assert.Contains("[scene] blocks 1 creatures 0 ", screens[2]);
	}

	// Nothing in the game loads native music, so the test puts one native player in ANAMusic's list.
	[Fact]
	public void PauseReachesTheNativeMusicPlayers()
	{
		using PlayerSession session = new PlayerSession();
		Action<Func<string, Type>> nativePlayer = find =>
		{
			object java = Activator.CreateInstance(find("UnityEngine.AndroidJavaClass"), "android.media.MediaPlayer");
			IList players = (IList)find("PelviNia.AndroidNativeAudio.ANAMusic").GetField("mediaPlayers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			players.Add(Activator.CreateInstance(find("PelviNia.AndroidNativeAudio.AndroidMediaPlayer"), java, 1, false));
		};
		string output = Run(session, "wait 1\npause on\npause on\npause off\npause on\nquit\n", "Fit", nativePlayer);
		// Asked once per pause: the second `pause on` finds it paused already, `pause off` resumes it.
		string[] asks = output.Split("\n> ").Select(s => Regex.Matches(s, "\\[java\\] android\\.media\\.MediaPlayer\\.isPlaying\\(\\)\n").Count.ToString()).ToArray();
		Assert.Equal("0 1 0 0 1 0", string.Join(" ", asks));
	}
}
