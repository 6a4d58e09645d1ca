// Stand-in for the iTween asset: iTween, a component added to a GameObject that tweens its position, scale or rotation over game time as the hash asks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutQuad,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeOutBounce,
		easeOutElastic,
		// Used when the hash names no ease type.
		easeOutExpo,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	enum Kind
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		PunchScale,
		ShakePosition,
		ShakeRotation,
	}

	const float DefaultTime = 1f;

	Kind kind;
	Hashtable args;
	float time = DefaultTime;
	float delay;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool isLocal;
	bool ignoreTimeScale;

	bool begun;
	bool running;
	bool stopped;
	bool reverse;
	float waited;
	float elapsed;
	float lastRealTime;
	Vector3 from;
	Vector3 to;
	// MoveBy: the part of the amount already moved.
	Vector3 moved;

	/// <summary>Pairs of name and value: Hash("scale", v, "time", 0.5f) gives {scale: v, time: 0.5}.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash needs pairs of name and value.");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>To "position" (or "x"/"y"/"z"), in world space unless "islocal".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveTo);
	}

	/// <summary>By "amount" (or "x"/"y"/"z") along the object's own axes.</summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveBy);
	}

	/// <summary>To local scale "scale" (or "x"/"y"/"z").</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ScaleTo);
	}

	/// <summary>Swells the local scale by up to "amount", swinging back and settling where it was.</summary>
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.PunchScale);
	}

	/// <summary>Jitters the position by up to "amount", dying away, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ShakePosition);
	}

	/// <summary>Jitters the rotation by up to "amount" degrees (or "x"/"y"/"z"), then puts it back.</summary>
	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ShakeRotation);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null)
			return;
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, args);
	}

	void Setup(Kind kind, Hashtable source)
	{
		this.kind = kind;
		// Names are matched without regard to case ("easeType", "easetype").
		args = new Hashtable();
		if (source != null)
		{
			foreach (DictionaryEntry pair in source)
			{
				args[pair.Key.ToString().ToLowerInvariant()] = pair.Value;
			}
		}
		if (args.ContainsKey("time"))
			time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay"))
			delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype"))
		{
			object value = args["easetype"];
			easeType = value is EaseType ? (EaseType)value : (EaseType)Enum.Parse(typeof(EaseType), value.ToString(), true);
		}
		if (args.ContainsKey("looptype"))
		{
			object value = args["looptype"];
			loopType = value is LoopType ? (LoopType)value : (LoopType)Enum.Parse(typeof(LoopType), value.ToString(), true);
		}
		if (args.ContainsKey("islocal"))
			isLocal = (bool)args["islocal"];
		if (args.ContainsKey("ignoretimescale"))
			ignoreTimeScale = (bool)args["ignoretimescale"];
		lastRealTime = Time.realtimeSinceStartup;
	}

	void Start()
	{
		if (!begun && !stopped && delay <= 0)
			Begin();
	}

	void Update()
	{
		if (stopped)
			return;

		float delta;
		if (ignoreTimeScale)
		{
			delta = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;
		}
		else
		{
			delta = Time.deltaTime;
		}

		if (!running)
		{
			waited += delta;
			if (waited < delay - 0.0001f)
				return;
			delta = Mathf.Max(0f, waited - delay);
			if (begun)
				running = true;
			else
				Begin();
		}

		elapsed += delta;
		// A run ends when its time is up, give or take the rounding of summed frame steps.
		float percent = time > 0 && elapsed < time - 0.0001f ? elapsed / time : 1f;
		if (percent < 1f)
		{
			Apply(reverse ? 1f - percent : percent);
			return;
		}

		// End of a run: set the end value exactly.
		Apply(reverse ? 0f : 1f);
		Callback("oncomplete");
		switch (loopType)
		{
			case LoopType.loop:
				// Each lap starts again from where the first one started (a shake from rest).
				Restart();
				Apply(kind == Kind.ShakePosition || kind == Kind.ShakeRotation ? 1f : 0f);
				break;
			case LoopType.pingPong:
				reverse = !reverse;
				Restart();
				break;
			default:
				stopped = true;
				Destroy(this);
				break;
		}
	}

	// The next run waits the delay again, as the first did.
	void Restart()
	{
		running = false;
		elapsed = 0;
		waited = 0;
	}

	void Begin()
	{
		running = true;
		begun = true;

		// A new tween of the same kind takes over from one already running on this object.
		iTween[] others = GetComponents<iTween>();
		for (int i = 0; i < others.Length; i++)
		{
			iTween other = others[i];
			if (other != this && other != null && !other.stopped && other.running && other.kind == kind)
			{
				other.stopped = true;
				Destroy(other);
			}
		}

		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
				from = isLocal ? t.localPosition : t.position;
				to = Target("position", from);
				break;
			case Kind.MoveBy:
				from = Vector3.zero;
				to = Target("amount", Vector3.zero);
				moved = Vector3.zero;
				break;
			case Kind.ScaleTo:
				from = t.localScale;
				to = Target("scale", from);
				break;
			case Kind.PunchScale:
				from = t.localScale;
				to = Target("amount", Vector3.zero);
				break;
			case Kind.ShakePosition:
				from = isLocal ? t.localPosition : t.position;
				to = Target("amount", Vector3.zero);
				break;
			case Kind.ShakeRotation:
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = Target("amount", Vector3.zero);
				break;
		}
		Callback("onstart");
	}

	// The vector under name (a Vector3, or a Transform's position/scale), else start; then the
	// "x", "y" and "z" entries replace single components.
	Vector3 Target(string name, Vector3 start)
	{
		Vector3 value = start;
		object entry = args[name];
		if (entry is Vector3)
		{
			value = (Vector3)entry;
		}
		else if (entry is Transform)
		{
			Transform other = (Transform)entry;
			if (kind == Kind.ScaleTo)
				value = other.localScale;
			else
				value = isLocal ? other.localPosition : other.position;
		}
		if (args.ContainsKey("x"))
			value.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y"))
			value.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z"))
			value.z = Convert.ToSingle(args["z"]);
		return value;
	}

	void Apply(float percent)
	{
		Transform t = transform;
		float e = Ease(easeType, percent);
		switch (kind)
		{
			case Kind.MoveTo:
				Vector3 position = from + (to - from) * e;
				if (isLocal)
					t.localPosition = position;
				else
					t.position = position;
				break;
			case Kind.MoveBy:
				Vector3 target = to * e;
				t.Translate(target - moved, Space.Self);
				moved = target;
				break;
			case Kind.ScaleTo:
				t.localScale = from + (to - from) * e;
				break;
			case Kind.PunchScale:
				t.localScale = from + to * Punch(percent);
				break;
			case Kind.ShakePosition:
				Vector3 shaken = from + Jitter(percent);
				if (isLocal)
					t.localPosition = shaken;
				else
					t.position = shaken;
				break;
			case Kind.ShakeRotation:
				Vector3 angles = from + Jitter(percent);
				if (isLocal)
					t.localEulerAngles = angles;
				else
					t.eulerAngles = angles;
				break;
		}
	}

	// A random offset within the amount, shrinking to nothing at the end.
	Vector3 Jitter(float percent)
	{
		if (percent >= 1f)
			return Vector3.zero;
		float left = 1f - percent;
		return new Vector3(
			UnityEngine.Random.Range(-to.x, to.x) * left,
			UnityEngine.Random.Range(-to.y, to.y) * left,
			UnityEngine.Random.Range(-to.z, to.z) * left);
	}

	// Three swings out and back, dying away: 0 at the start and at the end.
	static float Punch(float percent)
	{
		if (percent <= 0f || percent >= 1f)
			return 0f;
		float left = 1f - percent;
		return Mathf.Sin(percent * Mathf.PI * 6f) * left * left;
	}

	void Callback(string name)
	{
		if (!args.ContainsKey(name))
			return;
		object method = args[name];
		GameObject target = args[name + "target"] as GameObject;
		if (target == null)
			target = gameObject;
		object parameter = args[name + "params"];
		if (parameter == null)
			target.SendMessage(method.ToString(), SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method.ToString(), parameter, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInBack:
				return t * t * ((back + 1f) * t - back);
			case EaseType.easeOutBack:
				{
					float u = t - 1f;
					return 1f + u * u * ((back + 1f) * u + back);
				}
			case EaseType.easeInOutBack:
				{
					float s = back * 1.525f;
					if (t < 0.5f)
					{
						float u = 2f * t;
						return 0.5f * u * u * ((s + 1f) * u - s);
					}
					float w = 2f * t - 2f;
					return 0.5f * (w * w * ((s + 1f) * w + s) + 2f);
				}
			case EaseType.easeOutBounce:
				{
					const float n = 7.5625f, d = 2.75f;
					if (t < 1f / d)
						return n * t * t;
					if (t < 2f / d)
					{
						t -= 1.5f / d;
						return n * t * t + 0.75f;
					}
					if (t < 2.5f / d)
					{
						t -= 2.25f / d;
						return n * t * t + 0.9375f;
					}
					t -= 2.625f / d;
					return n * t * t + 0.984375f;
				}
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f)
					return t <= 0f ? 0f : 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default:
				return t;
		}
	}
}
