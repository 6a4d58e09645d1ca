/*
 * Moves an object along an arc around the earth's centre. Its angle sweeps from AngleOfRight to
 * AngleOfLeft as a progress value rises from 0 to 1 at MovingSpeed per second, and the object
 * destroys itself when the sweep ends. A subclass must call SetRadius before Move, or the radius
 * stays zero.
 */
using UnityEngine;

public class MovingDiameter : MonoBehaviour
{
	public float MovingSpeed;
	public float AngleOfLeft = 120f;
	public float AngleOfRight = 15f;

	float CurrentPercent;

	float Radius;

	protected void SetRadius( float TmpHeightRate )
	{
		// The radius is the distance from the earth's centre down to the screen's bottom edge,
		// plus the given fraction of the screen height.
		Radius = Screen.height * TmpHeightRate + Mathf.Abs( Mng_Earth.Tf_CenterOfEarth.position.y - Screen.height * -0.5f );
	}

	protected void Move()
	{
		CurrentPercent += Time.deltaTime * MovingSpeed;
		if( CurrentPercent < 1f )
		{
			transform.position = GetSpawnPosAtTopWithPercent( CurrentPercent );
		}
		else
		{
			// At a progress of 1 or more the arc is finished and the object removes itself.
			Destroy( gameObject );
		}
	}

	public Vector3 GetSpawnPosAtTopWithPercent( float Percent )
	{
		// The angle is interpolated linearly in degrees: with the defaults, 0.5 gives (120 - 15) *
		// 0.5 + 15 = 67.5.
		float Angle = ( AngleOfLeft - AngleOfRight ) * Percent + AngleOfRight;
		Vector3 pos = Vector3.zero;

		pos.x = Mathf.Cos( Angle / 180f * Mathf.PI );
		pos.y = Mathf.Sin( Angle / 180f * Mathf.PI );
		pos *= Radius;
		pos += Mng_Earth.Tf_CenterOfEarth.position;
		pos.z = 0f;

		return pos;
	}
}
