/*
 * Owns one looping background-music AudioSource on a child object and controls its clip, mute
 * state and volume. Awake builds the source, Start moves the manager under ResolutionController
 * and destroys duplicate managers, and Init loads a clip from Resources and then plays or mutes it
 * according to Setting.isBGM. BGMVolumeControl fades toward a target through VolumeDown or
 * VolumeUp, and StopCoroutine first resets the volume to the last target before halting any
 * running fade.
 */
using UnityEngine;
using System.Collections;

public class Mng_Sound : MonoBehaviour
{
	private static Mng_Sound _instance;
	private static int claimFrame = -1;
	private AudioSource As_BGM;
	private float Volume;

	/// <summary>
	/// Finds the scene's instance with FindObjectOfType on first use and caches it; it is null when
	/// none exists.
	/// </summary>
	public static Mng_Sound Instance
	{
		get
		{
			if(_instance == null)
				_instance = FindObjectOfType(typeof(Mng_Sound)) as Mng_Sound;
			return _instance;
		}
	}

	private void Awake()
	{
		AddAudioSource();
	}

	private void Start()
	{
		ResolutionController resolutionController = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if(resolutionController != null)
		{
			this.transform.parent = resolutionController.transform;
			this.transform.localScale = Vector3.one;
		}

		Mng_Sound[] instances = FindObjectsOfType(typeof(Mng_Sound)) as Mng_Sound[];
		if(instances != null)
		{
			// claimFrame lets only the first instance whose Start runs in a given frame do the
			// cleanup; Destroy takes effect at the end of the frame, so the other instances still
			// run Start and must not destroy the survivor.
			if(instances.Length > 1 && claimFrame != Time.frameCount)
			{
				claimFrame = Time.frameCount;
				for(int i = 0; i < instances.Length; ++i)
				{
					if(instances[i] != this)
					{
						Destroy(instances[i].gameObject);
					}
				}
			}
		}
	}

	private void AddAudioSource()
	{
		GameObject gameObject = new GameObject();
		gameObject.name = "BGM";
		gameObject.transform.parent = this.transform;
		As_BGM = gameObject.AddComponent<AudioSource>();
		// Holds the source's starting volume, which StopCoroutine restores until a fade sets a
		// target.
		Volume = As_BGM.volume;

		As_BGM.panLevel = 0.0f;
		As_BGM.playOnAwake = false;
		As_BGM.loop = true;
		As_BGM.mute = false;
	}

	public void Init(string path)
	{
		if (As_BGM == null)
			return;
		As_BGM.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;

		if(Setting.isBGM)
		{
			Play();
		}
		else
		{
			Mute();
		}
	}

	public AudioSource GetBGM()
	{
		return As_BGM;
	}

	public void Mute()
	{
		As_BGM.mute = true;
	}

	private void Play()
	{
		if (Application.loadedLevel == 3)
			return;

		if (As_BGM.mute)
		{
			As_BGM.mute = false;
		}
		As_BGM.Play();
	}

	/// <summary>
	/// Unlike Play, this leaves a track that is already running alone instead of restarting it.
	/// </summary>
	public void PlayContinue()
	{
		if (Application.loadedLevel == 3)
			return;

		if (As_BGM.mute)
			As_BGM.mute = false;

		if (As_BGM.isPlaying)
			return;
		else
			As_BGM.Play();
	}

	public void BGMVolumeControl(float volume)
	{
		if (Application.loadedLevel == 3)
			return;

		if (!Setting.isBGM)
			return;
		
		if (As_BGM.isPlaying)
		{
			if (As_BGM.volume > volume)
			{
				StopCoroutine();
				StartCoroutine(VolumeDown(volume));
			}
			else if (As_BGM.volume < volume)
			{
				StopCoroutine();
				StartCoroutine(VolumeUp(volume));
			}
		}
		else
		{
			As_BGM.Play();
			// Recursion happens only when playback actually started, so a source that cannot play,
			// such as one with no clip, does not recurse forever.
			if (As_BGM.isPlaying)
				BGMVolumeControl(volume);
		}

	}

	private void StopCoroutine()
	{
		if (As_BGM != null)
		{
			// 실행하던 루틴이 이상해지므로 기본값으로 설정
			As_BGM.volume = Volume;
			StopAllCoroutines();
		}
	}

	// 소리가 작아지기
	IEnumerator VolumeDown(float volume)
	{
		Volume = volume;
		float time = 0;
		while (time <= 2)
		{
			// 코루틴이 실행된 이후 바로 현재 값과 조건의 값이 달라질 경우
			if (As_BGM.volume <= volume)
				break;

			time += Time.deltaTime;
			float timePercent = time / 2;

			// Each step removes a growing share of the current volume, for example half of it once
			// 1 s has accumulated; when the loop ends, by the break or after 2 s, the volume is
			// set exactly to the target.
			As_BGM.volume -= As_BGM.volume * timePercent;

			yield return new WaitForSeconds(0.01f);
		}
		As_BGM.volume = volume;
	}

	// 소리가 커지기
	IEnumerator VolumeUp(float volume)
	{
		Volume = volume;
		float time = 0;
		while (time <= 2)
		{
			// 코루틴이 실행된 이후 바로 현재 값과 조건의 값이 달라질 경우
			if (As_BGM.volume >= volume)
				break;

			time += Time.deltaTime;
			float timePercent = time / 2;

			As_BGM.volume += (volume - As_BGM.volume) * timePercent;

			yield return new WaitForSeconds(0.01f);
		}
		As_BGM.volume = volume;
	}
}
