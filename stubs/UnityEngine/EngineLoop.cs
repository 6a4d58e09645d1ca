// Stand-in for the Unity engine: the player loop (frames, phases, destroys, scene loads) and the hooks the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static int s_order;
		internal static int s_building;
		internal static int s_pendingLevel = -1;
		static AsyncOperation s_pendingOp;
		internal static bool s_quitRequested;

		// The host's scene table: builds the root objects of scene n (called with the engine in loading mode).
		public static Action<int> SceneBuilder;

		// The host's prefab table: completes a template that Resources made for a path (the components and values the
		// prefab asset would carry beside the one the code asks for).
		public static Action<string, GameObject> PrefabBuilder;

		public static bool QuitRequested { get { return s_quitRequested; } }


		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		internal static int Register(GameObject go)
		{
			s_objects.Add(go);
			return s_order++;
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>(s_objects.Count);
			foreach (GameObject go in s_objects) if (!go.m_destroyed && !go.m_isAsset) list.Add(go);
			return list;
		}

		// The scene's root objects, live and not templates, in creation order.
		public static List<GameObject> Roots()
		{
			return SceneObjects().Where(g => g.transform.parent == null).ToList();
		}

		public static IEnumerable<T> AllComponents<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					T t = c as T;
					if (t != null && !c.m_destroyed) yield return t;
				}
			}
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (s_types.TryGetValue(name, out t)) return t;
			Assembly asm = typeof(EngineLoop).Assembly;
			t = asm.GetTypes().FirstOrDefault(x => x.Name == name && x.Namespace == null && !x.IsNested)
				?? asm.GetTypes().FirstOrDefault(x => x.Name == name && x.Namespace == "UnityEngine")
				?? asm.GetTypes().FirstOrDefault(x => x.Name == name);
			s_types[name] = t;
			return t;
		}

		// Starts the game at scene n right away (the player's first scene).
		public static void LoadSceneNow(int n)
		{
			s_pendingLevel = n;
			s_pendingOp = null;
			DoLoad();
		}

		internal static void RequestLoad(int n, AsyncOperation op)
		{
			s_pendingLevel = n;
			s_pendingOp = op;
		}

		// Builds objects outside the frame loop the way a scene or prefab is built: components are wired as the
		// serializer would, then awoken together.
		public static void Build(Action build)
		{
			int mark = s_order;
			s_building++;
			try
			{
				build();
			}
			finally
			{
				s_building--;
			}
			FinishBuild(mark);
		}

		static void FinishBuild(int mark)
		{
			List<GameObject> created = s_objects.Where(g => g.m_order >= mark && !g.m_destroyed && !g.m_isAsset).ToList();
			s_building++;
			foreach (GameObject go in created)
				foreach (Component c in go.m_components.ToArray()) Wiring.Wire(c, 0);
			s_building--;
			foreach (GameObject go in s_objects.Where(g => g.m_order >= mark && !g.m_destroyed && !g.m_isAsset).ToList())
				if (go.activeInHierarchy) go.BecameActive();
		}

		static void DoLoad()
		{
			int n = s_pendingLevel;
			AsyncOperation op = s_pendingOp;
			s_pendingOp = null;
			foreach (GameObject root in Roots())
				if (!root.m_dontDestroy && !root.m_destroyed) DestroyNow(root);
			s_pendingLevel = -1;
			Application.s_loadedLevel = n;
			Debug.Log("Loaded scene " + n);
			Build(delegate
			{
				if (SceneBuilder != null) SceneBuilder(n);
			});
			foreach (MonoBehaviour mb in AllComponents<MonoBehaviour>().ToList())
				if (!mb.m_destroyed) Messages.Invoke(mb, "OnLevelWasLoaded", n);
			if (op != null) op.m_done = true;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || go.m_isAsset || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_destroyed && mb.m_enabled) list.Add(mb);
				}
			}
			return list;
		}

		// An application message (OnApplicationPause, OnApplicationQuit) to every live behaviour, as the player sends it
		// when the app goes to the background, comes back or quits; returns the names of the scripts that have it.
		public static List<string> SendToAll(string message, object arg)
		{
			List<string> took = new List<string>();
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (!mb.m_destroyed && Messages.Invoke(mb, message, arg)) took.Add(mb.GetType().Name);
			return took;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_enabled && mb.m_gameObject.activeInHierarchy;
		}

		static void Phase(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.m_started && Runs(mb)) Messages.Invoke(mb, message, null);
		}

		// One frame of the player: Start, FixedUpdate and physics, Update, coroutines and Invoke, LateUpdate, OnGUI,
		// end of frame, destroys, then a requested scene load.
		public static void Frame()
		{
			Time.s_frameCount++;
			// Every frame adds the same fixed Step, scaled by timeScale, where Unity's deltaTime
			// is the measured length of the last frame.
			Time.s_deltaTime = Time.Step * Time.timeScale;
			Time.s_time += Time.s_deltaTime;
			Time.s_realtime += Time.Step;

			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.m_started || !Runs(mb)) continue;
				mb.m_started = true;
				Messages.Invoke(mb, "Start", null);
			}

			List<MonoBehaviour> live = LiveBehaviours();
			// FixedUpdate and the physics step run exactly once per frame here, and not at all
			// while timeScale is 0, where Unity runs them as many times as its fixed timestep fits
			// into the elapsed game time, which can be zero or several times in one frame.
			if (Time.timeScale > 0f)
			{
				Time.s_inFixed = true;
				Phase(live, "FixedUpdate");
				Time.s_inFixed = false;
				Physics.Step();
				ResumeCoroutines(CoroutineWait.FixedUpdate);
			}

			Phase(live, "Update");
			ResumeCoroutines(CoroutineWait.Frame);
			RunInvokes();
			Phase(LiveBehaviours(), "LateUpdate");

			GUI.BeginFrame();
			// OnGUI is sent once per frame here, where Unity sends it at least twice per frame
			// (layout and repaint) and again for each input event.
			foreach (MonoBehaviour mb in LiveBehaviours()) Messages.Invoke(mb, "OnGUI", null);

			ResumeCoroutines(CoroutineWait.EndOfFrame);
			ProcessDestroys();
			if (s_pendingLevel >= 0) DoLoad();
			Input.EndFrame();
		}

		static void ResumeCoroutines(CoroutineWait phase)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (!co.OwnerAlive)
				{
					co.Stop();
					continue;
				}
				bool ready = phase == CoroutineWait.Frame ? co.ReadyInUpdate() : co.m_wait == phase;
				if (ready) co.Step();
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.owner.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				if (e.time > Time.time + 0.00001f || !s_invokes.Contains(e)) continue;
				s_invokes.Remove(e);
				Messages.Invoke(e.owner, e.method, null);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> p in s_destroyQueue.ToArray())
			{
				if (p.Value > Time.time + 0.00001f) continue;
				s_destroyQueue.Remove(p);
				if (!p.Key.m_destroyed) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go.transform, tree);
				foreach (GameObject g in tree)
				{
					if (!g.activeInHierarchy) continue;
					foreach (Component c in g.m_components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_enabledCalled) mb.CallDisable();
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_awoken && !mb.m_destroyed) Messages.Invoke(mb, "OnDestroy", null);
					}
				}
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components)
					{
						c.m_destroyed = true;
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null) Forget(mb);
					}
					g.m_destroyed = true;
				}
				s_objects.RemoveAll(g => g.m_destroyed);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					if (mb.m_enabledCalled) mb.CallDisable();
					if (mb.m_awoken) Messages.Invoke(mb, "OnDestroy", null);
					Forget(mb);
				}
				comp.m_destroyed = true;
				if (comp.m_gameObject != null) comp.m_gameObject.m_components.Remove(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		static void Forget(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			s_invokes.RemoveAll(e => ReferenceEquals(e.owner, mb));
		}

		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.m_gameObject);
			foreach (Transform c in t.m_children.ToArray()) Collect(c, list);
		}

		internal static void ActiveChanged(GameObject go, bool isActive)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
			{
				if (isActive && g.activeInHierarchy) g.BecameActive();
				else if (!isActive) g.BecameInactive();
			}
		}

		// Forgets every object and timer: a fresh player (tests start from here).
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroyQueue.Clear();
			s_pendingLevel = -1;
			s_pendingOp = null;
			s_quitRequested = false;
			Time.s_time = 0f;
			Time.s_realtime = 0f;
			Time.s_frameCount = 0;
			Time.timeScale = 1f;
			Application.s_loadedLevel = 0;
			Resources.ClearCache();
		}
	}
}
