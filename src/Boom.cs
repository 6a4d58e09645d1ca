/*
 * Plays a burst made of two mirrored sprites. Reset restores full scale, centred positions and
 * full opacity and starts a 0.2 fade on each; every fixed step they grow and slide apart until
 * either is fully transparent, at which point the object is parked and hidden for reuse when
 * OnPooling is set, or destroyed otherwise.
 */
using UnityEngine;

public class Boom : MonoBehaviour 
{
	public PackedSprite psLeft;
	public PackedSprite psRight;

	public float EnlargingSpeed;
	public float MovingSpeed;


	public bool OnPooling;

	void Start()
	{
		// Pooled instances skip this and are reset through OnActive each time they are taken from
		// the pool.
		if( !OnPooling )
			Reset();
	}

	/// <summary>
	/// 대기풀에서 불러오기.
	/// </summary>
	public void OnActive()
	{
		gameObject.SetActive(true);
		Reset ();
	}

	void Reset()
	{
		psLeft.transform.localScale = Vector3.one;
		psRight.transform.localScale = Vector3.one;
		psLeft.transform.localPosition = Vector3.zero;
		psRight.transform.localPosition = Vector3.zero;

		psLeft.Color = new Color(255,255,255,1);
		psRight.Color = new Color(255,255,255,1);

		RenderingEffect.instance.FadeOut (psLeft, 0.2f);
		RenderingEffect.instance.FadeOut (psRight, 0.2f);
	}

	/// <summary>
	/// 대기풀로 돌려보내기.
	/// </summary>
	public void OffActive()
	{
		if (OnPooling) 
		{
			transform.position = new Vector3 (0, 5000, 0);
			gameObject.SetActive (false);
		} 
		else 
		{
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// 고정 업데이트 설정.
	/// </summary>
	void FixedUpdate () 
	{
		// Stops as soon as either sprite has faded, not when both have.
		if ((psLeft.Color.a > 0) && (psRight.Color.a > 0)) 
		{
			Animating ();
		} 
		else 
		{
			OffActive();
		}
	}

	void Animating()
	{
		psLeft.transform.localScale += Time.deltaTime * EnlargingSpeed * Vector3.one;
		psRight.transform.localScale += Time.deltaTime * EnlargingSpeed * Vector3.one;
		// The left sprite moves along its own negative x and the right along positive x, with
		// speed scaled by the screen rate.
		psLeft.transform.Translate (-Vector3.right * MovingSpeed * Mng_Resolution.ScreenRate * Time.deltaTime, Space.Self);
		psRight.transform.Translate (Vector3.right * MovingSpeed * Mng_Resolution.ScreenRate * Time.deltaTime, Space.Self);
	}
}
