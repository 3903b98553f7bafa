using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

// Runs the player's host in-process, in a fresh collectible load context per run (the scripts keep static
// state that only a new start resets), with its own persistent data folder; returns what it printed.
public sealed class PlayerSession : IDisposable
{
	static readonly string[] Own = { "Player", "Game", "Stubs", "Newtonsoft.Json" };

	public string DataPath { get; } = Directory.CreateTempSubdirectory("fit-test-").FullName;

	// setup runs inside the new context before the scene loads; it gets a lookup of the context's types
	// by full name (e.g. to call UnityEngine.Purchasing.UnityPurchasing.MarkPaidForTest).
	public string Run(string commands, string scene = "Loader", Action<Func<string, Type>> setup = null)
	{
		return Run(output => new StringReader(commands), scene, setup);
	}

	// Like Run, but each command comes from next, given what the player printed since the last one;
	// null ends the input.
	public string Run(Func<string, string> next, string scene = "Loader", Action<Func<string, Type>> setup = null)
	{
		return Run(output => new Asking(output.GetStringBuilder(), next), scene, setup);
	}

	string Run(Func<StringWriter, TextReader> input, string scene, Action<Func<string, Type>> setup)
	{
		Context context = new Context();
		try
		{
			Assembly[] own = Own.Select(n => context.LoadFromAssemblyName(new AssemblyName(n))).ToArray();
			Func<string, Type> find = name => own.Select(a => a.GetType(name)).First(t => t != null);
			setup?.Invoke(find);
			StringWriter output = new StringWriter();
			find("PlayerHost").GetMethod("Run").Invoke(null, new object[] { scene, input(output), output, DataPath });
			return output.ToString();
		}
		finally
		{
			context.Unload();
		}
	}

	public static object Call(Func<string, Type> find, string type, string method, params object[] args)
	{
		return find(type).GetMethod(method).Invoke(null, args);
	}

	// A setup seeding the engine's Random (seeded from the clock as on a device), so runs are alike.
	public static Action<Func<string, Type>> Seeded(int seed)
	{
		return find => Call(find, "UnityEngine.Random", "InitState", seed);
	}

	// The title's tap on a folder past the tutorial: home is up at 13 s.
	public const string Home = "wait 10\ntap\nwait 3\n";

	// Run with line ends as "\n", failing on an exception or a printed error (only an error line where the
	// game's own logged errors are expected: "[log] [error] ...").
	public string Checked(string commands, string scene = "Loader", Action<Func<string, Type>> setup = null, bool logged = false)
	{
		string output = Run(commands, scene, setup).Replace("\r\n", "\n");
		Assert.DoesNotMatch(logged ? @"(?m)^\[error\]" : @"\[error\]", output);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	// Runs a plan of commands, seeded; the plan may read what the player printed for the last command.
	public string Plan(Func<Func<string>, IEnumerable<string>> plan, int seed)
	{
		string last = "";
		IEnumerator<string> steps = plan(() => last).GetEnumerator();
		return Run(output =>
		{
			last = output;
			return steps.MoveNext() ? steps.Current : null;
		}, "Loader", Seeded(seed));
	}

	public static IEnumerable<string> Steps(string commands)
	{
		return commands.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	// Frame by frame, tapping when the rings line up (the FitGuide sound), until done holds for a command's output.
	public static IEnumerable<string> Fits(Func<string> last, Func<string, bool> done)
	{
		for (int frame = 0; frame < 30000; frame++)
		{
			yield return "wait 0.02";
			if (done(last()))
			{
				yield break;
			}
			if (last().Contains("[audio] FitGuide"))
			{
				yield return "tap";
				if (done(last()))
				{
					yield break;
				}
			}
		}
	}

	// A new folder past the tutorial: its round fitted (seeded 7) as the rings line up until it saves.
	public static PlayerSession Tutored()
	{
		PlayerSession session = new PlayerSession();
		session.Plan(last => Steps("wait 10\ntap\nwait 5").Concat(Fits(last, s => s.Contains("Player Data Saved"))).Concat(Steps("quit")), 7);
		return session;
	}

	// The saved PlayerPrefs (JSON), or "" before anything was saved.
	public string Prefs()
	{
		string file = Path.Combine(DataPath, "prefs.json");
		return File.Exists(file) ? File.ReadAllText(file) : "";
	}

	// The text table's entry in the data the game ships (src/Data), in the language a first launch picks.
	public static string DataText(string entry, string language = "English")
	{
		string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data"), "GameText.json").Single();
		using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
		return doc.RootElement.GetProperty(entry).GetProperty(language).GetString();
	}

	// The screens printed by each `show`, in order.
	public static string[] Screens(string output)
	{
		return output.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	// The text printed by each `show scene`, in order.
	public static string[] Scenes(string output)
	{
		return output.Split("> show scene\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	// The coins on a screen's currentCoin text.
	public static int Coins(string screen)
	{
		return int.Parse(Regex.Match(screen, "currentCoin: \"(\\d+)\"").Groups[1].Value);
	}

	public void Dispose()
	{
		try
		{
			Directory.Delete(DataPath, true);
		}
		catch (IOException)
		{
		}
	}

	sealed class Asking : TextReader
	{
		readonly System.Text.StringBuilder output;
		readonly Func<string, string> next;
		int seen;

		public Asking(System.Text.StringBuilder output, Func<string, string> next)
		{
			this.output = output;
			this.next = next;
		}

		public override string ReadLine()
		{
			string since = output.ToString(seen, output.Length - seen);
			seen = output.Length;
			return next(since);
		}
	}

	sealed class Context : AssemblyLoadContext
	{
		public Context() : base("player", true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return Own.Contains(name.Name) && File.Exists(file) ? LoadFromAssemblyPath(file) : null;
		}
	}
}
