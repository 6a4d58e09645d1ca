// Stand-in for the Android Native plug-in (SA_Singleton<T>): a MonoBehaviour singleton made on first use, with the plug-in's named-event listeners.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					_instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
			}
			return _instance;
		}
	}

	// True while no live instance exists, so callers can skip `instance` (which would make one) while shutting down.
	public static bool IsDestroyed
	{
		get { return _instance == null; }
	}

	public void addEventListener(string eventName, Action listener)
	{
		AddListener(eventName, listener);
	}

	public void addEventListener(string eventName, Action<CEvent> listener)
	{
		AddListener(eventName, listener);
	}

	public void removeEventListener(string eventName, Action listener)
	{
		RemoveListener(eventName, listener);
	}

	public void removeEventListener(string eventName, Action<CEvent> listener)
	{
		RemoveListener(eventName, listener);
	}

	protected void dispatch(string eventName, object data)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			return;
		}
		foreach (Delegate listener in list.ToArray())
		{
			Action plain = listener as Action;
			if (plain != null)
			{
				plain();
			}
			else
			{
				((Action<CEvent>)listener)(new CEvent(eventName, data));
			}
		}
	}

	private void AddListener(string eventName, Delegate listener)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<Delegate>();
			listeners[eventName] = list;
		}
		list.Add(listener);
	}

	private void RemoveListener(string eventName, Delegate listener)
	{
		List<Delegate> list;
		if (listeners.TryGetValue(eventName, out list))
		{
			list.Remove(listener);
		}
	}
}
