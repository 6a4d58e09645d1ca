/*
 * Scrolls the first material's main texture offset, accumulating uvAnimationRateM per second in
 * uvOffsetMain.
 */
using UnityEngine;

public class ScrollingUV1Texture : MonoBehaviour {

	public Vector2 uvAnimationRateM = new Vector2( -0.011f, 0.0f );
	private Vector2 uvOffsetMain = Vector2.zero;
	
	void LateUpdate ()
	{
		uvOffsetMain += uvAnimationRateM * Time.deltaTime;
		
		renderer.materials[0].SetTextureOffset( "_MainTex", uvOffsetMain );
	}
}
