/*
 * A reusable danger warning. Appear turns it on and plays the start animation, then the looping
 * idle. Hide plays the end animation, waits until track 0 is empty, then parks it at y 5000 and
 * turns it off instead of destroying it.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;


public class Effect_DangerAlarm : MonoBehaviour 
{
	public SkeletonAnimation anim;

	#region Actions
	public void Appear()
	{
		gameObject.SetActive (true);
		anim.state.ClearTracks ();
		anim.state.SetAnimation (0, "danger_zone_start", false);
		anim.state.AddAnimation (0, "danger_zone_idle", true, 0f);
	}

	public void Hide()
	{
		// Detaching first means the end animation no longer moves with the former parent or gets
		// destroyed with it.
		transform.parent = null;
		anim.state.ClearTracks ();
		anim.state.SetAnimation (0, "danger_zone end", false);
		
		StartCoroutine (CheckDestroyInCoroutine ());
	}
	
	IEnumerator CheckDestroyInCoroutine() {
		while (true) {
			yield return new WaitForFixedUpdate();
			if (anim.state.GetCurrent(0) == null)
				break;
		}
		OffActive ();
	}

	public void OffActive()
	{
		transform.position = new Vector3 (0, 5000, 0);
		gameObject.SetActive (false);
	}

    #endregion
}
