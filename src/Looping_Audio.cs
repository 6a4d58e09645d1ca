/*
 * Plays one clip on EffectAudioSource, with an optional volume fade in at start and fade out on
 * Hide. The GameObject destroys itself when the clip is missing or playback ends. Init, or
 * SoundChangeTest for a URL, sets the clip and FadeTime before calling PlayAudio. The fade
 * coroutines and Hide all read that FadeTime, so one of those setup calls must run first. A
 * FadeTime of zero or less skips both fades, and Hide then destroys the object at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Looping_Audio : MonoBehaviour {
	public AudioSource		EffectAudioSource;
	
	private float	FadeTime;
	
	public void Init(string TmpStr, float TmpFadeTime)
	{
		AudioClip tmpClip = Resources.Load (TmpStr, typeof(AudioClip)) as AudioClip;
		
		if (tmpClip != null) {
			EffectAudioSource.clip = tmpClip;
			FadeTime = TmpFadeTime;
			PlayAudio();
		}
		else
		{
			FADebug.Log ("Can not find AudioClip : " + TmpStr);
			Die ();
		}
	}
	
	IEnumerator SoundChangeTest (string url, float TmpFadeTime)
	{
		WWW www = new WWW (url);
		
		yield return www;
		
		AudioClip tmpClip = www.GetAudioClip (false);
		
		if (tmpClip != null)
		{
			EffectAudioSource.clip = tmpClip;
			FadeTime = TmpFadeTime;
			PlayAudio();
		}
		else
		{
			FADebug.Log ("Can not find AudioClip : " + url);
			Die ();
		}
	}
	
	void PlayAudio()
	{
		if ((EffectAudioSource.clip != null))
		{
			EffectAudioSource.Play();
			if (FadeTime > 0.0f)
			{
				StartCoroutine(FadeInCoroutine());
			}
		}
		else
		{
			Die ();
		}
	}
	
	
IEnumerator FadeInCoroutine()
{
	EffectAudioSource.volume = 0.0f;
	
	float VolumeInitial = EffectAudioSource.volume;
	float time = 0;
	
	while (time <= FadeTime) {
            time += Time.deltaTime;
            // With FadeTime 2, timePercent is 0.5 after 1 second, so volume is 0.5. The last step
            // can push timePercent past 1, and the assignment after the loop sets volume back to
            // exactly 1.
            float timePercent = time / FadeTime;
			float TmpVolume = EffectAudioSource.volume;
			
			TmpVolume = VolumeInitial + (1.0f - VolumeInitial) * timePercent;

			EffectAudioSource.volume = TmpVolume;
            yield return new WaitForSeconds(0.01f);
	}
	EffectAudioSource.volume = 1.0f;
}
	
	public void Hide()
	{
		// 종료되는 타이밍에 페이드 아웃을 넣어준다.
		if (FadeTime > 0.0f)
		{
			StartCoroutine(FadeOutCoroutine());
		}
		else
		{
			Die ();
		}
	}
	
	IEnumerator FadeOutCoroutine()
	{
		float VolumeInitial = EffectAudioSource.volume;
		float time = 0;
		
		while (time <= FadeTime) 
	    {
            time += Time.deltaTime;
            float timePercent = time / FadeTime;
			float TmpVolume = EffectAudioSource.volume;
			
			// Volume drops linearly from its level when Hide was called down to zero. Starting at
			// 0.8 with FadeTime 2, one second in gives 0.8 - 0.8 * 0.5 = 0.4.
			TmpVolume = VolumeInitial - (VolumeInitial) * timePercent;

			EffectAudioSource.volume = TmpVolume;
            yield return new WaitForSeconds(0.01f);
	    }
	    	    	    
	    Die ();
	}
	
	void Die ()
	{
		GameObject.Destroy (gameObject);
	}
}
