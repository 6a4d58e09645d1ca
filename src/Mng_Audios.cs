/*
 * Keeps a pool of one-shot sound objects under this manager and hands one out for each requested
 * sound unless sound is off in Setting. InitPoolListOneShotAudio must run first: it splits the
 * pool into a fixed front region of MaxAudioCount entries, which is reused in a ring when all are
 * busy, and a back region that grows by instantiating a new object when none is free.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================
public class Mng_Audios : MonoBehaviour
{
	private static Mng_Audios s_Instance = null;
	public static Mng_Audios instance
	{ get{
			if(s_Instance == null)
				s_Instance = FindObjectOfType(typeof(Mng_Audios)) as Mng_Audios;
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	//----------------------------------------------------------------
	public OneShot_Audio Pf_OneShotAudio;


	//pooling
	public List<OneShot_Audio> listPooledOneShotAudio = new List<OneShot_Audio>();

	/// <summary>
	/// Size of the front region; entries below this index are only handed out for KillFirstAudio
	/// requests.
	/// </summary>
	int MaxAudioCount;
	int CurrentAudioIndex;

	//----------------------------------------------------------------
	public void OneShotAudio(string TmpStr, bool KillFirstAudio = false)
	{
		if(Setting.isSound == false) {
			return;
		}

		OneShot_Audio sfx = GetPooledOneShotAudio(KillFirstAudio);	
		sfx.Init(TmpStr);
	}

	public void OneShotAudio(string TmpStr, float volume, bool KillFirstAudio)
	{
		if(Setting.isSound == false) {
			return;
		}

		OneShot_Audio sfx = GetPooledOneShotAudio(KillFirstAudio);
		sfx.Init(TmpStr, volume);
	}

	/// <summary>
	/// Clears the list without destroying earlier objects, then creates the whole pool inactive;
	/// for example KillAudioCount 3 with TotalAudioCount 2 raises the total to 3, leaving no back
	/// region until one is grown.
	/// </summary>
	public void InitPoolListOneShotAudio(int KillAudioCount, int TotalAudioCount)
	{
		listPooledOneShotAudio.Clear();
	
		if(TotalAudioCount < KillAudioCount)
			TotalAudioCount = KillAudioCount;

		MaxAudioCount = KillAudioCount;
		CurrentAudioIndex = 0;

		for (int i = 0; i < TotalAudioCount; ++i) 
		{
			OneShot_Audio item = Instantiate (Pf_OneShotAudio, new Vector3(0,5000,0), Quaternion.identity) as OneShot_Audio;
			item.transform.parent = transform;

			listPooledOneShotAudio.Add (item);
			item.gameObject.SetActive (false);
		}
	}

	OneShot_Audio GetPooledOneShotAudio(bool KillFirstAudio)
	{
		if(KillFirstAudio) 
		{
			for (int i = 0; i < MaxAudioCount; ++i) 
			{
				if(listPooledOneShotAudio[i].gameObject.activeInHierarchy == false)
					return listPooledOneShotAudio[i];
			}
			
			// The index advances before it is used, so after init the first reused entry is 1,
			// then 2, then 0 again for a front region of 3.
			CurrentAudioIndex ++;
			if(CurrentAudioIndex >= MaxAudioCount)
				CurrentAudioIndex = 0;

			return listPooledOneShotAudio[CurrentAudioIndex];
		} 
		else 
		{
			for (int i = MaxAudioCount; i < listPooledOneShotAudio.Count; ++i) 
			{
				if(listPooledOneShotAudio[i].gameObject.activeInHierarchy == false)
					return listPooledOneShotAudio[i];
			}

			// A new object appended here is left active, since Init is called on it at once.
			OneShot_Audio item = Instantiate (Pf_OneShotAudio, new Vector3(0,5000,0), Quaternion.identity) as OneShot_Audio;
			item.transform.parent = transform;

			listPooledOneShotAudio.Add (item);
			return item;
		}
	}
}
