// Stand-in for the Unity engine: what the serializer fills in for scene objects and prefabs, and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Wiring
	{
		const int MaxDepth = 2;
		static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

		// The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (s_fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			}
			s_fields[type] = list;
			return list;
		}

		internal static GameObject CreateTemplate(string name, Type component, string path = null)
		{
			EngineLoop.s_building++;
			try
			{
				GameObject go = new GameObject(name);
				go.m_isAsset = true;
				if (component != null)
				{
					Component c = go.AddComponent(component);
					Wire(c, 0);
				}
				if (EngineLoop.PrefabBuilder != null)
				{
					List<Component> before = new List<Component>(go.GetComponentsInChildren(typeof(Component), true));
					EngineLoop.PrefabBuilder(path ?? name, go);
					// the components the prefab table adds are filled as the serializer fills the rest of the prefab
					foreach (Component added in go.GetComponentsInChildren(typeof(Component), true))
						if (!before.Contains(added)) Wire(added, 0);
				}
				return go;
			}
			finally
			{
				EngineLoop.s_building--;
			}
		}

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
				&& t.GetCustomAttribute(typeof(SerializableAttribute)) != null && t.GetConstructor(Type.EmptyTypes) != null
				&& !typeof(IEnumerable).IsAssignableFrom(t);
		}

		// Null strings become "", null arrays and lists empty, [Serializable] classes new instances, and each
		// GameObject, Transform or component field a blank child object named after the field carrying that component.
		internal static void Wire(Component c, int depth)
		{
			if (c is Transform) return;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				object v = f.GetValue(c);
				Type ft = f.FieldType;
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if (v != null && (Object)v) continue;
					if (depth >= MaxDepth) continue;
					if (ft != typeof(GameObject) && ft != typeof(Transform) && !typeof(Component).IsAssignableFrom(ft)) continue;
					if (ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) continue;
					if (typeof(Component).IsAssignableFrom(ft) && ft != typeof(Transform))
					{
						// a back-reference to the object that holds this one, as the scene would have it
						Component up = c.gameObject.GetComponentInParent(ft);
						if (up == null && c.transform.parent != null) up = c.transform.parent.gameObject.GetComponentInParent(ft);
						if (up != null)
						{
							f.SetValue(c, up);
							continue;
						}
					}
					if (f.Name.StartsWith("Pf_") || f.Name.StartsWith("Pt_"))
					{
						// the code's names for prefab references: a template outside the scene, as the prefab asset is
						GameObject template = CreateTemplate(f.Name, ft == typeof(GameObject) || ft == typeof(Transform) ? null : ft);
						if (ft == typeof(GameObject)) f.SetValue(c, template);
						else if (ft == typeof(Transform)) f.SetValue(c, template.transform);
						else f.SetValue(c, template.GetComponent(ft));
						continue;
					}
					// Unity leaves an unassigned object reference null when it deserializes; here
					// such a field gets a new blank child object instead, and the Pf_, Pt_ and
					// back-reference branches above do the same.
					GameObject child = new GameObject(f.Name);
					child.m_isAsset = c.m_gameObject.m_isAsset;
					child.transform.SetParent(c.transform, false);
					if (ft == typeof(GameObject)) f.SetValue(c, child);
					else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
					else
					{
						Component added = child.AddComponent(ft);
						f.SetValue(c, added);
						Wire(added, depth + 1);
					}
					continue;
				}
				if (v != null) continue;
				f.SetValue(c, NewValue(ft, 0));
			}
		}

		static object NewValue(Type ft, int depth)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			// Nested [Serializable] objects are filled only four levels deep here, unlike Unity's
			// serializer, whose depth limit is 10.
			if (depth < 4 && IsPlainSerializable(ft))
			{
				object o = Activator.CreateInstance(ft);
				FillPlain(o, depth + 1);
				return o;
			}
			return null;
		}

		static void FillPlain(object o, int depth)
		{
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || f.IsNotSerialized || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
				if (f.GetValue(o) == null) f.SetValue(o, NewValue(f.FieldType, depth));
			}
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			if (!(original is GameObject) && !(original is Component))
			{
				// Any other object comes back as a blank instance of its type with only the name
				// set, unlike Unity's Instantiate, which copies the object's data.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefEq());
			EngineLoop.s_building++;
			GameObject root;
			try
			{
				root = CloneTree(srcRoot, null, map);
				root.name = srcRoot.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
				{
					Component sc = p.Key as Component;
					if (sc == null || sc is Transform) continue;
					CopyFields(sc, (Component)p.Value, map);
				}
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
			}
			finally
			{
				EngineLoop.s_building--;
			}
			if (root.activeInHierarchy) EngineLoop.ActiveChanged(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.m_localPosition = src.transform.m_localPosition;
			go.transform.m_localRotation = src.transform.m_localRotation;
			go.transform.m_localScale = src.transform.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour sb = c as Behaviour;
				if (sb != null) ((Behaviour)nc).m_enabled = sb.m_enabled;
				go.AttachComponent(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.m_children) CloneTree(child.m_gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every non-readonly instance field is copied, private and [NonSerialized] ones
			// included, unlike Unity's Instantiate, which carries over only serialized fields and
			// leaves the rest at their defaults.
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && t.Namespace == null) continue;
					object v = f.GetValue(from);
					if (f.IsInitOnly) continue;
					f.SetValue(to, Remap(v, map, 0));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null)
			{
				Object m;
				return map.TryGetValue(uo, out m) ? m : v;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) list.Add(Remap(o, map, depth + 1));
				return list;
			}
			if (depth < 4 && t.IsClass && t != typeof(string) && t.GetCustomAttribute(typeof(SerializableAttribute)) != null
				&& t.GetConstructor(Type.EmptyTypes) != null && !typeof(IEnumerable).IsAssignableFrom(t))
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		sealed class RefEq : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
