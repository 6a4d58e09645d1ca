// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUIStyle, GUIText); what each OnGUI draws is recorded for the host
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// What the last OnGUI pass drew, one line per control, e.g. `button "LogIn"`.
		public static List<string> Shown = new List<string>();

		static readonly List<string> pendingClicks = new List<string>();
		static readonly Dictionary<int, string> pendingTyping = new Dictionary<int, string>();
		static int fieldIndex;

		// ---- host side ----

		// The next Button (or Toggle) drawn with this text returns true once.
		public static void Click(string label)
		{
			pendingClicks.Add(label);
		}

		// The n-th text or password field drawn in a frame (0-based) returns this text once.
		public static void Type(int n, string text)
		{
			pendingTyping[n] = text;
		}

		// Called by the frame loop before the OnGUI calls of a frame.
		internal static void BeginFrame()
		{
			Shown.Clear();
			fieldIndex = 0;
		}

		// ---- game side ----

		public static void Label(Rect position, string text)
		{
			Shown.Add("label " + Quote(text));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Shown.Add("button " + Quote(text));
			return TakeClick(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (TakeClick(text))
				value = !value;
			Shown.Add("toggle " + Quote(text) + (value ? " on" : " off"));
			return value;
		}

		public static string TextField(Rect position, string text)
		{
			int n = fieldIndex++;
			text = TakeTyping(n, text);
			Shown.Add("field " + n + " " + Quote(text));
			return text;
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			return TextField(position, text);
		}

		public static string PasswordField(Rect position, string password, char maskChar)
		{
			int n = fieldIndex++;
			password = TakeTyping(n, password);
			Shown.Add("password " + n + " " + Quote(new string(maskChar, password == null ? 0 : password.Length)));
			return password;
		}

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style)
		{
			return PasswordField(position, password, maskChar);
		}

		// Draws the window and its contents in this pass.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Shown.Add("window " + Quote(text));
			if (func != null)
				func(id);
			return clientRect;
		}

		static bool TakeClick(string text)
		{
			return pendingClicks.Remove(text ?? "");
		}

		static string TakeTyping(int n, string current)
		{
			string typed;
			if (pendingTyping.TryGetValue(n, out typed))
			{
				pendingTyping.Remove(n);
				return typed;
			}
			return current ?? "";
		}

		static string Quote(string text)
		{
			return "\"" + (text ?? "") + "\"";
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyle()
		{
		}
	}

	// A text on the screen (legacy GUI layer); holds its values, draws nothing.
	public class GUIText : Behaviour
	{
		public string text = "";
		Material fontMaterial;

		public Material material
		{
			get
			{
				if (fontMaterial == null)
					fontMaterial = new Material();
				return fontMaterial;
			}
			set { fontMaterial = value; }
		}
	}
}
