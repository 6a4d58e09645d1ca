/*
 * While the C key is held, logs this object's distance to the Earth's centre every fixed step.
 */
using UnityEngine;

public class CalcDistance : MonoBehaviour 
{
	void FixedUpdate () 
	{
		if( Input.GetKey(KeyCode.C) )
			Debug.Log ( Vector3.Distance( Mng_Earth.Tf_CenterOfEarth.position, transform.position ) );
	}
}
