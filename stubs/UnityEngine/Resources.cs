// Stand-in for the Unity engine: Resources (files under Resources/ as TextAssets, blank art, prefab templates) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];

		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		// Folder that holds the game's Resources files; the build copies Resources/ next to the program.
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == null) systemTypeInstance = typeof(Object);
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached) return cached;
			Object result = LoadUncached(path, systemTypeInstance);
			if (result != null) s_cache[key] = result;
			return result;
		}

		static Object LoadUncached(string path, Type type)
		{
			string last = path.Replace('\\', '/').Split('/').Last();
			string file = FindFile(path);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
			{
				TextAsset asset = new TextAsset();
				asset.name = last;
				asset.m_bytes = File.ReadAllBytes(file);
				return asset;
			}
			if (type == typeof(TextAsset)) return null;
			// Art types always give a blank object that holds no data, even for a path with no
			// file behind it, unlike Unity, which returns null for a path it cannot find.
			if (typeof(AudioClip).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type))
			{
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = last;
				return blank;
			}
			if (type == typeof(Object))
			{
				// an untyped load of art: the folder tells what it is (Textures/..., Sounds/...), the innermost first
				foreach (string segment in path.Replace('\\', '/').Split('/').Reverse())
				{
					if (segment.StartsWith("Texture")) return LoadUncached(path, typeof(Texture2D));
					if (segment.StartsWith("Sounds")) return LoadUncached(path, typeof(AudioClip));
				}
			}
			// A prefab template is built for any name, so this load never gives null, unlike
			// Unity, which returns null when no prefab exists at the path.
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				Type own = EngineLoop.FindType(last);
				GameObject t = Wiring.CreateTemplate(last, own != null && typeof(Component).IsAssignableFrom(own) ? own : null, path);
				return t;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				Type comp = type;
				Type own = EngineLoop.FindType(last);
				if (own != null && type.IsAssignableFrom(own)) comp = own;
				if (comp.IsAbstract) return null;
				GameObject t = Wiring.CreateTemplate(last, comp, path);
				return t.GetComponent(type);
			}
			return null;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) return f;
			}
			return null;
		}

		// The host's list of the prefabs a folder holds (the assets are not here); null lists none.
		public static Func<string, string[]> PrefabsInFolder;

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
			if (Directory.Exists(dir) && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
			{
				foreach (string f in Directory.GetFiles(dir).OrderBy(s => s, StringComparer.Ordinal))
				{
					list.Add(Load(path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f), typeof(TextAsset)));
				}
			}
			// the prefabs of the folder, as the host's prefab table lists them
			string[] prefabs = PrefabsInFolder != null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
				? PrefabsInFolder(path.TrimEnd('/')) : null;
			if (prefabs != null)
			{
				foreach (string prefab in prefabs) list.Add(Load(path.TrimEnd('/') + "/" + prefab, typeof(GameObject)));
			}
			// a path that names one prefab loads that prefab
			else if (systemTypeInstance == typeof(GameObject))
			{
				list.Add(Load(path, typeof(GameObject)));
			}
			return list.Where(o => o != null).ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return LoadAll(path, typeof(T)).Cast<T>().ToArray();
		}

		internal static void ClearCache() { s_cache.Clear(); }
	}
}
