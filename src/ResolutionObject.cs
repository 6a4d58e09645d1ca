/*
 * Rescales a transform's height once by the ResolutionController ratio, then removes this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResolutionObject : MonoBehaviour {

	// MonoBehaviour 방식으로 ScaleChange를 호출 하면 Ahto, 순번 System에 문제가 발생함.
	public void StartScaleChange() {
		if(gameObject.activeInHierarchy == true) {
			StartCoroutine(ScaleChange());
		}
	}
	
	public void StartScaleChangeNotActive(){
		gameObject.SetActive(true);
		// The coroutine body runs up to its yield inside StartCoroutine, so the scale is applied
		// before the object is deactivated again.
		StartCoroutine(ScaleChange());
		gameObject.SetActive(false);
	}
	
	public IEnumerator ScaleChange()
	{
		try
		{
			// y becomes y times (2 - heightRevision / widthRevision); a ratio of 1.2 turns 1 into
			// 0.8.
			transform.localScale = new Vector3(transform.localScale.x, 
			                                   transform.localScale.y - ((ResolutionController.heightRevision / ResolutionController.widthRevision) - 1) * transform.localScale.y, 
			                                   transform.localScale.z);
		}
		catch(MissingComponentException re)
		{
			Debug.LogError("MissingComponentException : " + re);
		}
		
		Destroy(this);
		
		yield return null;
	}
}
