/*
 * Plays the Spine tutorial animations on this object's SkeletonAnimation, track 0 only, and
 * destroys the object once they finish. ShowController first spawns a child copy of the Tutorial
 * prefab that plays the "window" animation behind it. It then queues "1_touch" and "2_touch" and
 * destroys the object after a fixed 7 seconds. ShowPush, ShowBlow and ShowShake each play one clip
 * and destroy the object when that clip's end time has passed.
 */
using UnityEngine;
using System.Collections;

public class SkeletonTutorial : MonoBehaviour
{
	public SkeletonAnimation anim;

	public void ShowController(){
		CreateWindow();
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "1_touch", false);
		// Delay 0 queues "2_touch" to start when "1_touch" completes; the 7-second destroy below
		// does not depend on their lengths.
		anim.state.AddAnimation(0, "2_touch", false, 0f);

		Destroy(gameObject, 7f);
	}

	private void CreateWindow(){
		// The copy is placed one unit further along +Z, and its SetSize component is removed
		// before it is reparented and given unit local scale.
		SkeletonTutorial tmpSt = (SkeletonTutorial)Instantiate( Resources.Load("Prefabs/40_Play/UI/Tutorial", typeof(SkeletonTutorial)), transform.position+ Vector3.forward, Quaternion.identity);
		if(tmpSt != null){
			SetSize tmpSS = tmpSt.GetComponent<SetSize>();
			if(tmpSS != null){
				Destroy(tmpSS);
			}
			tmpSt.ShowWindow();
			tmpSt.transform.parent = transform;
			tmpSt.transform.localPosition = new Vector3(0f, 0f, 1);
			tmpSt.transform.localScale = Vector3.one;
		}
	}

	public void ShowWindow(){
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "window", false);
	}
	public void ShowPush(){
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "push", false);

		StartCoroutine(ShowPushInCoroutine());
	}
	public void ShowBlow(){
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "blow", false);
		
		StartCoroutine(ShowPushInCoroutine());
	}
	public void ShowShake(){
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "shake", false);
		
		StartCoroutine(ShowPushInCoroutine());
	}

	public float GetAnimEndTime(){
		// This reads track 0's current entry, so it is only meaningful right after one of the Show
		// methods has set an animation.
		return anim.state.GetCurrent(0).EndTime;
	} 	

	private IEnumerator ShowPushInCoroutine(){
		yield return new WaitForSeconds(GetAnimEndTime());
		Destroy(gameObject);
	}

}
