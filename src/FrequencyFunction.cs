using UnityEngine;

/// <summary>
/// Small helpers called all over the game: random values, table lookups, 2D facing and one-shot
/// sound effects.
/// </summary>
public static class FrequencyFunction
{
	/// <summary>
	/// Integer range: max is excluded, as with Random.Range, so (0, 3) gives 0, 1 or 2.
	/// </summary>
	public static int GetRandomValue(int min, int max)
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// Float range from min to max, both included.
	/// </summary>
	public static float GetRandomValue(float min, float max)
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// Reads a balance table by a 0-based level or index. An index past the end gives the last
	/// entry and a negative one the first, so a level above the table keeps the top value.
	/// </summary>
	public static T GetValueInArray<T>(int index, T[] array)
	{
		if (array == null || array.Length == 0)
		{
			return default(T);
		}

		if (index < 0)
		{
			index = 0;
		}
		else if (index >= array.Length)
		{
			index = array.Length - 1;
		}

		return array[index];
	}

	/// <summary>
	/// Turns the transform around z so that its up axis points at the target on the x-y plane
	/// (objects move along transform.up after this). A target on the object leaves it as it is.
	/// </summary>
	public static void LookAtTarget(Transform tf, Vector3 target)
	{
		Vector3 dir = target - tf.position;
		dir.z = 0f;

		if (dir.x == 0f && dir.y == 0f)
		{
			return;
		}

		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
		tf.rotation = Quaternion.Euler(0f, 0f, angle);
	}

	/// <summary>
	/// Plays a sound effect once, from Resources (e.g. "Sounds/UI/button_click"), unless sound is
	/// switched off in the settings. The player is a non-pooled OneShot_Audio that survives scene
	/// loads and removes itself when the clip has finished.
	/// </summary>
	public static void OneShotAudio(string path)
	{
		if (Setting.isSound == false)
		{
			return;
		}

		// Off screen, as Mng_Audios places its pooled players.
		GameObject go = new GameObject("OneShot_Audio");
		go.transform.position = new Vector3(0, 5000, 0);

		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = false;
		source.panLevel = 0.0f;

		OneShot_Audio sfx = go.AddComponent<OneShot_Audio>();
		sfx.EffectAudioSource = source;
		sfx.OnPooling = false;
		sfx.Init(path);
	}
}
