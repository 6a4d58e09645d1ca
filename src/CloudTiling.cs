/*
 * Scrolls the renderer's main texture horizontally each physics step, resetting the offset to zero
 * once its magnitude reaches one; reverseDirection flips direction once.
 */
using UnityEngine;

public class CloudTiling : MonoBehaviour {

	// Scrolling speed
	float offset;
	float scrollSpeed = 0.02F;
	public bool reverseDirection = false;

	void FixedUpdate () 
	{
		if (reverseDirection)
		{
			scrollSpeed = -scrollSpeed;
			reverseDirection = false;
		}
		offset -= Time.deltaTime * scrollSpeed;
		if (Mathf.Abs (offset) >= 1)
		{
			offset = 0;
		}
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
}
