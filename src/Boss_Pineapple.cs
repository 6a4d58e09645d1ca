/*
 * Moves the pineapple boss toward its target while not spawning, starts due waves and checks
 * damage, all gated on its collider being enabled.
 */
using UnityEngine;

public class Boss_Pineapple : BossBaseAI 
{
	void FixedUpdate() 
	{
		if( collider.enabled == true )
		{
			if( IsMoving == true )
			{
				if( Spawning == false )
				{
					MoveToTargetPos();

					// Retargets on arrival within 20 × ScreenRate or when outside x
					// ±Screen.width/2, y 0 to Screen.height/2.
					if( Vector3.Distance( TfMy.position , TargetPos ) < 20f * Mng_Resolution.ScreenRate ||
					   transform.position.y < 0f ||
					   transform.position.y > Screen.height * 0.5f ||
					   transform.position.x < Screen.width * -0.5f ||
					   transform.position.x > Screen.width * 0.5f )
					{
						GetNextPos();
					}
				}

				SpawnEnemies();
			}
			else
			{
				WaitInAttack();
			}

			CheckDamagedState();
		}
	}
}
