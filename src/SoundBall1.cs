/*
 * Jitters this object every physics step to a random offset of up to ±r on X and Y around its
 * starting local position.
 */
using UnityEngine;

public class SoundBall1 : MonoBehaviour
{
	Vector3 orgPosition;
	float randomX;
	float randomY;
	float startTime;
	float timeInterval = 0.003f;
	public float r = 2f;

	void Start(){
		orgPosition = transform.localPosition;
	}

	void FixedUpdate(){
		startTime += Time.deltaTime;

		// With Unity's default 0.02 s fixed step, the 0.003 s interval is always exceeded, so the
		// offset is redrawn every step.
		if(startTime > timeInterval){
			startTime = 0;
			randomX = Random.Range(-r, r);
			randomY = Random.Range(-r, r);
			transform.localPosition = orgPosition  + new Vector3(randomX, randomY, 0);
		}
	}

}
