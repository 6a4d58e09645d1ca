// Stand-in for the Unity engine: coroutines and the yield instructions, resumed by the frame loop in game time.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;

		public bool isDone { get { return m_done; } }
		/// <summary>
		/// Stays at 0.5 until the load finishes, where Unity reports the real loading progress.
		/// </summary>
		public float progress { get { return m_done ? 1f : 0.5f; } }
	}

	internal enum CoroutineWait
	{
		Frame,
		Seconds,
		FixedUpdate,
		EndOfFrame,
		Nested,
		Async,
		Web
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly string m_methodName;
		internal bool m_done;
		internal CoroutineWait m_wait;
		internal int m_readyFrame;
		internal float m_until;
		internal Coroutine m_child;
		internal AsyncOperation m_async;
		internal WWW m_www;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_routine = routine;
			m_methodName = methodName;
			EngineLoop.s_coroutines.Add(this);
		}

		internal void Stop()
		{
			m_done = true;
			if (m_child != null) m_child.Stop();
		}

		internal bool OwnerAlive
		{
			get { return !m_owner.m_destroyed && m_owner.m_gameObject != null && m_owner.m_gameObject.activeInHierarchy; }
		}

		// Runs the routine up to its next yield and records what it waits for.
		internal void Step()
		{
			if (m_done) return;
			if (!OwnerAlive)
			{
				Stop();
				return;
			}
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				m_done = true;
				m_owner.m_coroutines.Remove(this);
				return;
			}
			object y = m_routine.Current;
			m_child = null;
			m_async = null;
			m_www = null;
			if (y is WaitForSeconds)
			{
				m_wait = CoroutineWait.Seconds;
				m_until = Time.time + ((WaitForSeconds)y).m_seconds;
			}
			else if (y is WaitForFixedUpdate) m_wait = CoroutineWait.FixedUpdate;
			else if (y is WaitForEndOfFrame) m_wait = CoroutineWait.EndOfFrame;
			else if (y is Coroutine)
			{
				m_wait = CoroutineWait.Nested;
				m_child = (Coroutine)y;
			}
			else if (y is IEnumerator)
			{
				m_wait = CoroutineWait.Nested;
				m_child = m_owner.StartCoroutine((IEnumerator)y);
			}
			else if (y is AsyncOperation)
			{
				m_wait = CoroutineWait.Async;
				m_async = (AsyncOperation)y;
			}
			else if (y is WWW)
			{
				m_wait = CoroutineWait.Web;
				m_www = (WWW)y;
			}
			else
			{
				m_wait = CoroutineWait.Frame;
				m_readyFrame = Time.frameCount + 1;
			}
		}

		internal bool ReadyInUpdate()
		{
			switch (m_wait)
			{
				case CoroutineWait.Frame: return Time.frameCount >= m_readyFrame;
				case CoroutineWait.Seconds: return Time.time >= m_until - 0.00001f;
				case CoroutineWait.Nested: return m_child == null || m_child.m_done;
				case CoroutineWait.Async: return m_async.isDone;
				case CoroutineWait.Web: return m_www.isDone;
				default: return false;
			}
		}
	}
}
