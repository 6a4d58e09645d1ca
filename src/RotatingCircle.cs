/*
 * Spins its object about the z axis at RotSpeed degrees per second, scaled by the game time scale.
 * It destroys itself once its first child is gone.
 */
using UnityEngine;

public class RotatingCircle : MonoBehaviour
{
	public float RotSpeed;
	Transform TfMy;
	Transform Tf_Child;

	void Start()
	{
		TfMy = transform;
		Tf_Child = TfMy.GetChild(0);
	}

	public void Init( float TmpRotSpeed )
	{
		// The speed is stored with its sign flipped, so a positive argument gives a clockwise
		// spin.
		RotSpeed = TmpRotSpeed * -1f;
	}

	void FixedUpdate()
	{
		if( Tf_Child != null )
		{
			TfMy.Rotate( 0f, 0f, RotSpeed * Time.deltaTime * Mng_Timer.TimeScale );
		}
		else
		{
			Destroy( gameObject );
		}
	}
}
