/*
 * Moves a pineapple group's anchor to a new position from the spawner every DelayTime seconds, and
 * gives random points around it within Radius. The group destroys itself once RemovePineapple has
 * brought its count to zero or below.
 */
using UnityEngine;

public class PineappleParent : MonoBehaviour
{
	public int CountPineapple = 0;
	public float Radius = 0f;

	public float DelayTime = 0f;
	float NextMovingTime;

	public void RemovePineapple()
	{
		CountPineapple--;
		if( CountPineapple <= 0 )
		{
			Destroy( gameObject );
		}
	}

	void FixedUpdate()
	{
		// NextMovingTime starts at zero, so the first physics step moves the group at once.
		if( Mng_Timer.PlayTime > NextMovingTime )
		{
			GoToNextPos();
		}


	}

	public void GoToNextPos()
	{
		transform.position = Spawner_Enemies.instance.GetPineappleNextPos( transform.position );

		NextMovingTime = Mng_Timer.PlayTime + DelayTime;
	}

	public Vector3 GetNearPos()
	{
		Vector3 pos = transform.position;
		int cnt = 0;

		while( true )
		{
			pos = transform.position;
			Vector3 tmpDeltaPos = Random.insideUnitCircle * Radius;
			pos.x += tmpDeltaPos.x;
			pos.y += tmpDeltaPos.y;

			// Tries up to ten random points inside the circle; if all ten are off screen, the
			// tenth is returned anyway.
			if( Mng_Resolution.CheckOut( pos, 1f ) )
			{
				cnt++;
				if( cnt >= 10 )
				{
					break;
				}

				continue;
			}
			else
			{
				break;
			}
		}

		return pos;
	}
}
