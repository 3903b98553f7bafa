using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The engine's part as a console program: loads the first scene, then runs the typed commands.
public static class PlayerHost
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Output is set before the scenes register and the first scene loads, so anything printed
	/// while loading reaches this writer. A null path keeps EngineHost's own PersistentDataPath.
	/// </summary>
	public static void Run(string scene, TextReader input, TextWriter output, string persistentDataPath)
	{
		EngineHost.Output = output;
		if (persistentDataPath != null)
		{
			EngineHost.PersistentDataPath = persistentDataPath;
		}
		LoaderScene.Register();
		FitScene.Register();
		IntegrationScene.Register();
		TestScenes.Register();
		FitEffectTestScene.Register();
		FitMelodyTestScene.Register();
		HeyZapTestScene.Register();
		DateTimeTestScene.Register();
		ComponentsScene.Register();
		// A scene that fails to load prints an error, and the commands are still read.
		Guard(() => EngineHost.LoadScene(scene));
		string line;
		// Stops at the end of input, or once a script has asked to quit.
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			EngineHost.Print("> " + line);
			Guard(() => Execute(line));
			// Printed after every command, failed or not, since Guard catches; for example "ok
			// t=1.50" with invariant decimals.
			EngineHost.Print("ok t=" + EngineHost.GameTime.ToString("F2", Inv));
			// "quit" does nothing in Execute; the loop ends here, after its ok line.
			if (line == "quit")
			{
				break;
			}
		}
		output.Flush();
	}

	static void Guard(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			// Unwraps reflection's wrapper so the printed type and message are the script's own
			// exception.
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			EngineHost.Print("[error] " + e.GetType().Name + ": " + e.Message);
		}
	}

	static void Execute(string line)
	{
		// w[0] always exists because the line is trimmed and non-empty. A missing argument, as in
		// a bare "wait", throws IndexOutOfRangeException, which Guard prints.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "quit":
				return;
			case "wait":
				EngineHost.Run(Number(w[1]));
				return;
			case "tap":
				EngineHost.SetMousePosition(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0));
				EngineHost.MouseDown();
				EngineHost.Frame();
				EngineHost.MouseUp();
				EngineHost.Frame();
				return;
			case "click":
				EngineHost.ClickButton(rest);
				EngineHost.Frame();
				return;
			case "drag":
				Drag(Number(w[1]), Number(w[2]), w.Length > 3 ? Number(w[3]) : 0.3f);
				return;
			case "key":
				// Key names match case-insensitively; an unknown name throws ArgumentException.
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				EngineHost.Frame();
				return;
			case "gui":
				EngineHost.PressGui(rest.Trim('"'));
				EngineHost.Frame();
				return;
			case "type":
				Type(w[1], rest.Substring(w[1].Length).Trim());
				EngineHost.Frame();
				return;
			case "focus":
				EngineHost.SendFocus(OnOff(w[1]));
				EngineHost.Frame();
				return;
			case "pause":
				EngineHost.SendPause(OnOff(w[1]));
				EngineHost.Frame();
				return;
			case "network":
				// Sets reachability directly and runs no frame.
				Application.internetReachability = OnOff(w[1]) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				return;
			case "show":
				if (rest == "scene")
				{
					TextScreen.ShowScene();
				}
				else
				{
					TextScreen.Show();
				}
				return;
		}
		EngineHost.Print("unknown command");
	}

	static float Number(string s)
	{
		return float.Parse(s, Inv);
	}

	static bool OnOff(string s)
	{
		if (s != "on" && s != "off")
		{
			throw new ArgumentException("expected on or off, got " + s);
		}
		return s == "on";
	}

	static void Drag(float x0, float x1, float seconds)
	{
		// x0 and x1 are fractions of the screen width; the drag runs along mid-height.
		float w = UnityEngine.Screen.width, y = UnityEngine.Screen.height / 2f;
		// Sixty frames per second, at least one: 0.3 s gives 18 frames, 0 gives 1.
		int frames = Math.Max(1, (int)Math.Round(seconds * 60));
		EngineHost.SetMousePosition(new Vector3(x0 * w, y, 0));
		EngineHost.MouseDown();
		EngineHost.Frame();
		for (int i = 1; i <= frames; i++)
		{
			// The last step, i == frames, lands exactly on x1.
			EngineHost.SetMousePosition(new Vector3((x0 + (x1 - x0) * i / frames) * w, y, 0));
			EngineHost.Frame();
		}
		EngineHost.MouseUp();
		EngineHost.Frame();
	}

	static void Type(string name, string text)
	{
		foreach (Component c in SceneKit.LiveComponents())
		{
			InputField field = c as InputField;
			// Matches by object name or by a path ending in "/name"; the first field found wins.
			if (field != null && (field.name == name || EngineHost.PathOf(field.transform).EndsWith("/" + name)))
			{
				field.text = text;
				field.onEndEdit.Invoke(text);
				return;
			}
		}
		EngineHost.Print("[input] no input field " + name);
	}
}
