// Stand-in for the Unity engine: GameObject, its components and its active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal bool m_isAsset;
		internal readonly int m_order;
		Transform m_transform;

		public int layer;
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			m_name = name;
			m_order = EngineLoop.Register(this);
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || m_isAsset) return false;
				Transform t = m_transform;
				while (t != null)
				{
					if (!t.m_gameObject.m_activeSelf) return false;
					t = t.m_parent;
				}
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			List<GameObject> before = ActiveSubtree();
			m_activeSelf = value;
			List<GameObject> after = ActiveSubtree();
			if (value)
			{
				foreach (GameObject go in after) if (!before.Contains(go)) go.BecameActive();
			}
			else
			{
				foreach (GameObject go in before) if (!after.Contains(go)) go.BecameInactive();
			}
		}

		List<GameObject> ActiveSubtree()
		{
			List<GameObject> list = new List<GameObject>();
			CollectActive(m_transform, list);
			return list;
		}

		static void CollectActive(Transform t, List<GameObject> list)
		{
			if (!t.m_gameObject.activeInHierarchy) return;
			list.Add(t.m_gameObject);
			foreach (Transform c in t.m_children.ToArray()) CollectActive(c, list);
		}

		internal void BecameActive()
		{
			if (EngineLoop.s_building > 0) return;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed || m_destroyed || !activeInHierarchy) continue;
				mb.EnsureAwake();
				if (mb.enabled && !mb.m_enabledCalled) mb.CallEnable();
			}
		}

		internal void BecameInactive()
		{
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				if (mb.m_enabledCalled) mb.CallDisable();
			}
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachComponent(c);
			return c;
		}

		internal void AttachComponent(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && EngineLoop.s_building == 0 && activeInHierarchy)
			{
				mb.EnsureAwake();
				if (mb.enabled && !mb.m_destroyed && activeInHierarchy && !mb.m_enabledCalled) mb.CallEnable();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = EngineLoop.FindType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: no type named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type, false).FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(m_transform, type, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> list)
		{
			GameObject go = t.m_gameObject;
			if (go.m_destroyed) return;
			if (!includeInactive && !go.activeInHierarchy && !go.m_isAsset) return;
			if (!includeInactive && go.m_isAsset && !go.m_activeSelf) return;
			foreach (Component c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in t.m_children) CollectInChildren(child, type, includeInactive, list);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component GetComponentInParent(Type type)
		{
			Transform t = m_transform;
			while (t != null)
			{
				Component c = t.m_gameObject.GetComponent(type);
				if (c != null && (t.m_gameObject.activeInHierarchy || t.m_gameObject.m_isAsset)) return c;
				t = t.m_parent;
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			return (T)GetComponentInParent(typeof(T));
		}

		/// <summary>
		/// Any string is compared here, so an undefined tag just gives false; Unity reports an
		/// error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				if (Messages.Invoke(mb, methodName, value)) received = true;
			}
			// A missing receiver is reported with Debug.Log here; Unity logs it as an error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored in this stub, and each object is sent the message
			// with DontRequireReceiver, so nothing is ever logged when no receiver exists; Unity
			// logs an error for RequireReceiver.
			Transform t = m_transform;
			while (t != null)
			{
				t.m_gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
				t = t.m_parent;
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in EngineLoop.SceneObjects())
				{
					if (root.transform.parent != null || root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform t = root.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined simply gives an empty array in this stub; Unity throws for
			// an undefined tag.
			return EngineLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		// Unity 4 shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
