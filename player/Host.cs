// The console host: plays the Unity player's part (scene table, frame loop, input from commands, the screen as text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public sealed class Host
{
	// Frames run after an input command: the one that takes the input and the one that draws its result.
	const int InputFrames = 2;

	public Host(string prefsPath)
	{
		EngineLoop.Reset();
		PlayerPrefs.FilePath = prefsPath;
		EngineLoop.SceneBuilder = Scenes.Build;
		EngineLoop.PrefabBuilder = Prefabs.Build;
		Resources.PrefabsInFolder = Prefabs.Folder;
	}

	public bool Quit { get; private set; }

	// Loads scene 0 and runs its first frame.
	public string Start()
	{
		EngineLoop.LoadSceneNow(0);
		EngineLoop.Frame();
		return "started scene " + Application.loadedLevel + "\n";
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) EngineLoop.Frame();
	}

	public string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0])
		{
			case "frames":
				Frames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1);
				return "";
			case "click":
				return Click(rest);
			case "type":
			{
				int n;
				string text = words.Length > 2 ? rest.Substring(words[1].Length).TrimStart() : "";
				if (int.TryParse(words[1], NumberStyles.None, CultureInfo.InvariantCulture, out n)) GUI.Type(n, text);
				else
				{
					UITextField field = Active<UITextField>(words[1]);
					if (field == null) return "no active text field " + words[1] + "\n";
					field.Text = text;
				}
				Frames(InputFrames);
				return "";
			}
			case "slide":
			{
				UISlider slider = Active<UISlider>(words[1]);
				if (slider == null) return "no active slider " + words[1] + "\n";
				slider.Value = float.Parse(words[2], CultureInfo.InvariantCulture);
				Frames(InputFrames);
				return "";
			}
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Frames(InputFrames);
				return "";
			case "touch":
				Input.SetTouch(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				Frames(InputFrames);
				return "";
			case "release":
				Input.ReleaseTouch();
				Frames(InputFrames);
				return "";
			case "shake":
				Input.SetAcceleration(new Vector3(2.5f, 2.5f, 0f));
				Frames(1);
				Input.SetAcceleration(new Vector3(-2.5f, -2.5f, 0f));
				Frames(1);
				Input.SetAcceleration(new Vector3(0f, -1f, 0f));
				Frames(InputFrames);
				return "";
			case "send":
				return Send(words);
			case "dump":
				return Dump(rest);
			case "prefs":
				return Prefs();
			case "pause":
				return SendToAll("OnApplicationPause", true);
			case "resume":
			{
				string took = SendToAll("OnApplicationPause", false);
				Frames(InputFrames);
				return took;
			}
			case "quit":
				Quit = true;
				return SendToAll("OnApplicationQuit", null);
			default:
				return "unknown command: " + words[0] + "\n";
		}
	}

	// The active object NAME, or with NAME#N the N-th of that name (from 0, in the order dump lists them).
	static GameObject FindActive(string name)
	{
		int n = 0;
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out n)) name = name.Substring(0, hash);
		return EngineLoop.Roots().SelectMany(r => Tree(r)).Where(g => g.name == name && g.activeInHierarchy).ElementAtOrDefault(n);
	}

	static T Active<T>(string name) where T : Component
	{
		GameObject go = FindActive(name);
		return go != null ? go.GetComponent<T>() : null;
	}

	// An application message to every live behaviour, as the player sends it; says which scripts took it.
	static string SendToAll(string message, object arg)
	{
		return message + "(" + arg + ") taken by " + string.Join(", ", EngineLoop.SendToAll(message, arg)) + "\n";
	}

	static IEnumerable<GameObject> Tree(GameObject go)
	{
		yield return go;
		foreach (Transform c in go.transform)
			foreach (GameObject g in Tree(c.gameObject)) yield return g;
	}

	// An EZ GUI control on the active object NAME is tapped; otherwise the IMGUI button labelled NAME is clicked.
	string Click(string name)
	{
		GameObject go = FindActive(name);
		if (go != null)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				MethodInfo tap = c.GetType().GetMethod("Tap", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
				if (tap == null) continue;
				tap.Invoke(c, null);
				Frames(InputFrames);
				return "";
			}
		}
		GUI.Click(name);
		Frames(InputFrames);
		return "";
	}

	// SendMessage to the active object, as a button wired in a prefab would.
	string Send(string[] words)
	{
		if (words.Length < 3) return "usage: send OBJECT METHOD [ARG]\n";
		GameObject go = FindActive(words[1]);
		if (go == null) return "no active object " + words[1] + "\n";
		object arg = words.Length > 3 ? string.Join(" ", words.Skip(3)) : null;
		go.SendMessage(words[2], arg, SendMessageOptions.DontRequireReceiver);
		Frames(InputFrames);
		return "";
	}

	public string Dump(string name)
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "scene {0} frame {1} time {2:0.00}\n", Application.loadedLevel, Time.frameCount, Time.time);
		if (string.IsNullOrEmpty(name))
		{
			foreach (GameObject root in EngineLoop.Roots()) DumpObject(root, 0, sb);
		}
		else
		{
			GameObject go = FindActive(name);
			if (go == null) sb.Append("no active object " + name + "\n");
			else DumpObject(go, 0, sb);
		}
		foreach (string shown in GUI.Shown) sb.Append("gui ").Append(shown).Append('\n');
		return sb.ToString();
	}

	static void DumpObject(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeInHierarchy) return;
		sb.Append(new string(' ', depth * 2)).Append(go.name).Append(':');
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			sb.Append(' ').Append(c.GetType().Name);
			string text = ShownText(c);
			if (text != null) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
		}
		Vector3 scale = go.transform.localScale;
		if (scale != Vector3.one) sb.AppendFormat(CultureInfo.InvariantCulture, " [scale {0:0.####} {1:0.####} {2:0.####}]", scale.x, scale.y, scale.z);
		sb.Append('\n');
		foreach (Transform child in go.transform) DumpObject(child.gameObject, depth + 1, sb);
	}

	// The text a component shows on screen: its Text/text member, where it has one (SpriteText, buttons, bars).
	static string ShownText(Component c)
	{
		// a label's text, or the animation a Spine skeleton plays
		foreach (string member in new[] { "Text", "text", "AnimationName" })
		{
			PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0) return (string)p.GetValue(c);
			FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
			if (f != null && f.FieldType == typeof(string)) return (string)f.GetValue(c);
		}
		return null;
	}

	string Prefs()
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) sb.Append(p.Key).Append(" = ").Append(p.Value).Append('\n');
		return sb.ToString();
	}
}
