// Stand-in for the Unity engine: PlayerPrefs, saved key/value settings (in memory, and in the file the host names)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		struct Entry
		{
			public string type;	// "int", "float" or "string"
			public string value;
		}

		static readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
		static string filePath;

		// The file that keeps the values (one "key<TAB>type<TAB>value" line each, escaped); null keeps them in memory only.
		// Setting it loads the file if it exists.
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				entries.Clear();
				if (value != null && File.Exists(value))
					Load(value);
			}
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			Entry e;
			if (entries.TryGetValue(key, out e) && e.type == "int")
				return int.Parse(e.value, CultureInfo.InvariantCulture);
			return defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			Entry e;
			if (entries.TryGetValue(key, out e) && e.type == "float")
				return float.Parse(e.value, CultureInfo.InvariantCulture);
			return defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			Entry e;
			if (entries.TryGetValue(key, out e) && e.type == "string")
				return e.value;
			return defaultValue;
		}

		public static bool HasKey(string key)
		{
			return entries.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			entries.Remove(key);
			Write();
		}

		public static void Save()
		{
			Write();
		}

		// Every key with its value, sorted by key (the host's `prefs` command).
		public static List<KeyValuePair<string, string>> All()
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, Entry> kv in entries) list.Add(new KeyValuePair<string, string>(kv.Key, kv.Value.value));
			list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return list;
		}

		static void Set(string key, string type, string value)
		{
			Entry e;
			e.type = type;
			e.value = value;
			entries[key] = e;
			// Each change writes the whole file right away when FilePath is set, unlike Unity,
			// which keeps changes in memory and writes them to disk on Save or when the
			// application quits.
			Write();
		}

		static void Write()
		{
			if (filePath == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Entry> kv in entries)
			{
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
		}

		static void Load(string path)
		{
			foreach (string line in File.ReadAllText(path, Encoding.UTF8).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				Entry e;
				e.type = parts[1];
				e.value = Unescape(parts[2]);
				entries[Unescape(parts[0])] = e;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					i++;
					switch (s[i])
					{
						case 't': sb.Append('\t'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						default: sb.Append(s[i]); break;
					}
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
