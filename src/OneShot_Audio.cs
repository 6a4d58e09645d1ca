/*
 * Plays one clip loaded from Resources on its AudioSource, then either destroys itself or, when
 * OnPooling is set, clears, stops and deactivates itself for reuse. Start sets the pitch to 2 or 1
 * from Setting.AudioSpeedUpFlag and keeps the object across scene loads.
 */
using UnityEngine;
using System.Collections;

public class OneShot_Audio : MonoBehaviour
{
	public AudioSource EffectAudioSource;
	private float AudioSpeed;

	public bool OnPooling;

	void Start()
	{
		if (Setting.AudioSpeedUpFlag)
		{
			AudioSpeed = 2.0f;
		}
		else
		{
			AudioSpeed = 1.0f;
		}

		// A pitch passed to Speed before Start runs is overwritten here.
		EffectAudioSource.pitch = AudioSpeed;

		DontDestroyOnLoad(gameObject);
	}

	public void SetVolume(float TmpVolume)
	{
		EffectAudioSource.volume = TmpVolume;
	}

	public void Init(string TmpStr)
	{
		this.gameObject.SetActive(true);

		if (EffectAudioSource.isPlaying)
		{
			EffectAudioSource.Stop();
		}

		EffectAudioSource.clip = Resources.Load(TmpStr, typeof(AudioClip)) as AudioClip;

		PlayAudio();
	}

	/// <summary>
	/// The volume is set first so the clip starts at that level.
	/// </summary>
	public void Init(string TmpStr, float Volume)
	{
		EffectAudioSource.volume = Volume;
		Init(TmpStr);
	}

	public void Speed(float speed)
	{
		EffectAudioSource.pitch = speed;
	}

	IEnumerator SoundChangeTest(string url)
	{
		string test = url;

		// Start a download of the given URL
		WWW www = new WWW(test);

		// wait until the download is done
		yield return www;

		this.gameObject.SetActive(true);

		if (EffectAudioSource.isPlaying)
		{
			EffectAudioSource.Stop();
		}

		EffectAudioSource.clip = www.GetAudioClip(false);

		PlayAudio();
	}

	void PlayAudio()
	{
		if (EffectAudioSource.clip != null)
		{
			EffectAudioSource.Play();
			// Die runs 0.1 s after the clip's length, and a missing clip calls Die at once.
			Invoke("Die", EffectAudioSource.clip.length + 0.1f);
		}
		else
		{
			Die();
		}
	}

	public void Die()
	{
		if (!OnPooling)
		{
			Destroy(gameObject);
		}
		else
		{
			EffectAudioSource.clip = null;
			EffectAudioSource.Stop();
			gameObject.SetActive(false);
		}
	}
}
