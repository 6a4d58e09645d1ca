// Stand-in for the Unity engine: Input (keys, touches, acceleration as the host sets them), KeyCode, Touch, TouchPhase
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly List<Touch> activeTouches = new List<Touch>();
		// A device lying flat on its back.
		static Vector3 currentAcceleration = new Vector3(0f, 0f, -1f);

		public static bool multiTouchEnabled = true;

		// ---- host side ----

		// The key is down during the next frame.
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			keysHeld.Add(key);
		}

		// Puts finger 0 at (x, y) in screen pixels (origin bottom left): Began if it was up, else Moved.
		public static void SetTouch(float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			int i = FindFinger(0);
			if (i < 0 || activeTouches[i].m_Phase == TouchPhase.Ended)
			{
				if (i >= 0)
					activeTouches.RemoveAt(i);
				Touch t = new Touch();
				t.m_FingerId = 0;
				t.m_Position = p;
				t.m_Phase = TouchPhase.Began;
				activeTouches.Insert(0, t);
			}
			else
			{
				Touch t = activeTouches[i];
				t.m_Position = p;
				if (t.m_Phase != TouchPhase.Began)
					t.m_Phase = TouchPhase.Moved;
				activeTouches[i] = t;
			}
		}

		// Lifts finger 0: Ended for one frame, then gone.
		public static void ReleaseTouch()
		{
			int i = FindFinger(0);
			if (i < 0)
				return;
			Touch t = activeTouches[i];
			t.m_Phase = TouchPhase.Ended;
			activeTouches[i] = t;
		}

		public static void SetAcceleration(Vector3 value)
		{
			currentAcceleration = value;
		}

		// Called by the frame loop after each frame.
		internal static void EndFrame()
		{
			keysHeld.Clear();
			keysDown.Clear();
			for (int i = activeTouches.Count - 1; i >= 0; i--)
			{
				Touch t = activeTouches[i];
				if (t.m_Phase == TouchPhase.Ended || t.m_Phase == TouchPhase.Canceled)
				{
					activeTouches.RemoveAt(i);
					continue;
				}
				t.m_Phase = TouchPhase.Stationary;
				activeTouches[i] = t;
			}
		}

		static int FindFinger(int fingerId)
		{
			for (int i = 0; i < activeTouches.Count; i++)
				if (activeTouches[i].m_FingerId == fingerId)
					return i;
			return -1;
		}

		// ---- game side ----

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

		public static int touchCount { get { return activeTouches.Count; } }

		public static Touch GetTouch(int index)
		{
			return activeTouches[index];
		}

		public static Vector3 acceleration { get { return currentAcceleration; } }
	}
}
