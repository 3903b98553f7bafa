// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout): nothing is drawn; labels and buttons are recorded for the player's screen and `gui` command.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { }

		public static void Label(Rect position, string text)
		{
			EngineHost.GuiLabels.Add(text);
		}

		// True once, in the OnGUI pass after the player pressed this label.
		public static bool Button(Rect position, string text)
		{
			EngineHost.GuiButtons.Add(text);
			if (EngineHost.PendingGuiPress == text)
			{
				EngineHost.PendingGuiPress = null;
				return true;
			}
			return false;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(new Rect(), text);
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(new Rect(), text);
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
	}
}
