/*
 * Once StartAnimation is called, pulses the gift item's scale from 1 to 0.95 and back every 0.8
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_DailyGiftItem : MonoBehaviour 
{
	public DayItem Day;
	
	public void StartAnimation()
	{
		StartCoroutine(AnimCoroutine() );
	}
    
	IEnumerator AnimCoroutine()
	{
		while (gameObject.activeInHierarchy)
		{
			transform.localScale = Vector3.one;
			// This loop never exits, so the pulse runs until Unity stops the coroutine when the
			// object is deactivated or destroyed.
			while (true)
			{
				iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.95f, "time", 0.4f, "easeType", iTween.EaseType.linear));
				iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easeType", iTween.EaseType.linear, "delay", 0.4f));
				yield return new WaitForSeconds(0.8f);
			}
		}
	}
}
