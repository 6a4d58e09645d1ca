// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle, messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public override string name
		{
			get { return m_gameObject == null ? m_name : m_gameObject.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; }
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return m_gameObject.tag == tag; }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() where T : Component { return m_gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }

		// Unity 4 shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || m_gameObject == null || !m_gameObject.activeInHierarchy || EngineLoop.s_building > 0) return;
				if (value)
				{
					mb.EnsureAwake();
					if (!mb.m_enabledCalled && m_enabled) mb.CallEnable();
				}
				else if (mb.m_enabledCalled) mb.CallDisable();
			}
		}

	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enabledCalled;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		internal void EnsureAwake()
		{
			if (m_awoken) return;
			m_awoken = true;
			Messages.Invoke(this, "Awake", null);
		}

		internal void CallEnable()
		{
			m_enabledCalled = true;
			Messages.Invoke(this, "OnEnable", null);
		}

		internal void CallDisable()
		{
			m_enabledCalled = false;
			Messages.Invoke(this, "OnDisable", null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine(this, routine, null);
			m_coroutines.Add(co);
			// On an inactive game object the first Step silently stops the coroutine and still
			// returns it, where Unity logs an error and does not start it.
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Messages.Call(this, methodName, value);
			IEnumerator e = r as IEnumerator;
			if (e == null) return null;
			Coroutine co = new Coroutine(this, e, methodName);
			m_coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_coroutines.ToArray()) if (co.m_methodName == methodName) co.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_coroutines.ToArray()) co.Stop();
			m_coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
	}
}
