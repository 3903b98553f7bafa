// Stand-in for UnityEngine's device and runtime services: Time, Input, Screen, Application, SystemInfo, Debug, Resources and their enums.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		/// <summary>
		/// Advances only with the frame here. In Unity it is the real clock and moves on within a
		/// frame.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		internal static bool down, up, held;
		internal static readonly System.Collections.Generic.HashSet<KeyCode> keys = new System.Collections.Generic.HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; } = new Vector3(540f, 960f, 0f);

		public static bool GetMouseButtonDown(int button) => button == 0 && down;

		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static bool GetMouseButton(int button) => button == 0 && (held || down);

		/// <summary>
		/// True for every frame the key is held. Unity gives true only on the frame it is pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public delegate void LowMemoryCallback();

		public static event LogCallback logMessageReceived;
		public static event LowMemoryCallback lowMemory;

		/// <summary>
		/// Always Android here, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static bool isEditor => false;

		public static bool isMobilePlatform => true;

		public static bool isPlaying => true;

		public static string version => "1.0";

		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability
		{
			get { return EngineHost.network; }
			set { EngineHost.network = value; }
		}

		public static SystemLanguage systemLanguage => SystemLanguage.English;

		public static string persistentDataPath
		{
			get
			{
				string p = EngineHost.PersistentDataPath;
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void OpenURL(string url) => EngineHost.Print("[url] " + url);

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			EngineHost.Print("[app] quit");
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
	}

	public static class SystemInfo
	{
		static int frequency = -1;

		static string CpuInfo(string key)
		{
			try
			{
				foreach (string line in File.ReadLines("/proc/cpuinfo"))
				{
					if (line.StartsWith(key))
					{
						return line.Substring(line.IndexOf(':') + 1).Trim();
					}
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		public static int processorFrequency
		{
			get
			{
				if (frequency < 0)
				{
					double mhz;
					string s = CpuInfo("cpu MHz");
					// Falls back to a fixed 2000 MHz when /proc/cpuinfo is missing or gives no
					// reading.
					frequency = s != null && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz) ? (int)mhz : 2000;
				}
				return frequency;
			}
		}

		public static string processorType => CpuInfo("model name") ?? RuntimeInformation.ProcessArchitecture.ToString();

		public static int processorCount => Environment.ProcessorCount;

		public static string graphicsDeviceName => "None";

		public static int graphicsShaderLevel => 0;

		public static int graphicsMemorySize => 0;

		public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;

		public static string deviceModel => "Stand-in device";

		public static string operatingSystem => RuntimeInformation.OSDescription;
	}

	public static class Debug
	{
		static bool raising;

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Emit(string prefix, string condition, string stackTrace, LogType type)
		{
			EngineHost.Print(prefix + condition);
			if (raising)
			{
				return;
			}
			raising = true;
			try
			{
				Application.RaiseLog(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				EngineHost.Print("[log] [exception] " + e.GetType().Name + ": " + e.Message);
			}
			finally
			{
				raising = false;
			}
		}

		public static void Log(object message) => Emit("[log] ", Text(message), "", LogType.Log);

		public static void Log(object message, Object context) => Log(message);

		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));

		public static void LogWarning(object message) => Emit("[log] [warning] ", Text(message), "", LogType.Warning);

		public static void LogError(object message) => Emit("[log] [error] ", Text(message), "", LogType.Error);

		public static void LogException(Exception e)
		{
			string line = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			if (line.StartsWith("at "))
			{
				line = line.Substring(3);
			}
			Emit("[log] [exception] ", e.GetType().Name + ": " + e.Message + " at " + line, e.StackTrace ?? "", LogType.Exception);
		}
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(null, false) { isDone = true, progress = 1f };
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		Null = 4
	}
}
