/*
 * The base class for Spine effects that end themselves. CheckDestroy restarts AnimNameForPooling
 * when pooling is on, then starts a coroutine that checks track 0 once per fixed step. When the
 * track is empty, Die either destroys the object or parks it at y 5000 and turns it off.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

/// <summary>
/// 스파인을 쓰는 Effect오브젝트에서 죽는 기능을 상속해주기 위해서 만든 클래스. 
/// </summary>
public class SkeletonEffectParent : MonoBehaviour 
{
    public bool OnPooling;
	public string AnimNameForPooling;

	public SkeletonAnimation anim;

	protected void CheckDestroy() {
		// On a pooled instance this replaces any animation a subclass set just before calling
		// CheckDestroy.
		if (OnPooling && !string.IsNullOrEmpty(AnimNameForPooling)) {
			anim.state.ClearTracks ();
			anim.state.SetAnimation (0, AnimNameForPooling, false);
		}
		StartCoroutine (CheckDestroyInCoroutine ());
	}

	IEnumerator CheckDestroyInCoroutine() {
		while (true) {
			// The check runs before the first yield, so a track that is already empty ends the
			// effect at once. While state is null, the loop keeps waiting.
			if (anim.state != null && anim.state.GetCurrent(0) == null)
				break;
			yield return new WaitForFixedUpdate();
		}
		Die ();
	}

	public void Die() {
		if (OnPooling == false) {
			Destroy (gameObject);
		} else {
			OffActive ();
		}
	}

	public void OffActive() {
		transform.position = new Vector3 (0, 5000, 0);
		gameObject.SetActive (false);
	}
}
