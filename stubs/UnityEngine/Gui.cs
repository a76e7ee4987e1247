// Stands in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUILayoutOption): nothing is drawn,
// but the texts of the labels, boxes and buttons of the last OnGUI pass are kept (StandIn.GuiTexts); a button is pressed
// in the OnGUI pass after StandIn.PressGuiButton named its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle box { get; set; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		static GUISkin skinValue;
		public static GUISkin skin { get { if (skinValue == null) skinValue = new GUISkin(); return skinValue; } set { skinValue = value; } }
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		// The text of the button pressed in this OnGUI pass; the first button drawn with it takes the press, or the n-th
		// with "text#n" (two buttons of one text are two places on the screen).
		static string pressedText;
		static int drawn;
		internal static string pressed { get { return pressedText; } set { pressedText = value; drawn = 0; } }
		// The texts drawn in this OnGUI pass, and in the last whole one.
		internal static List<string> drawing = new List<string>();
		internal static string[] lastPass = new string[0];
		internal static bool Press(string text)
		{
			drawing.Add(text);
			if (pressed == null) return false;
			int hash = pressed.LastIndexOf('#'), n;
			if (!(hash > 0 && int.TryParse(pressed.Substring(hash + 1), out n))) {
				hash = pressed.Length;
				n = 1;
			}
			if (text != pressed.Substring(0, hash) || ++drawn < n) return false;
			pressed = null;
			return true;
		}
		public static bool Button(Rect position, string text) { return Press(text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.drawing.Add(text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.drawing.Add(text); }
	}
}
