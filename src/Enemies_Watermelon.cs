/*
 * Moves a watermelon enemy in a straight line, either toward the centre of the earth or, when
 * horizontal, toward its own position mirrored across the vertical centre line. In the horizontal
 * case it checks each physics step whether it has left the screen.
 */
using UnityEngine;

public class Enemies_Watermelon : EnemiesBaseAI
{
	public bool IsHorizontal = false;

	override public void InitListener()
	{
		Vector3 pos = Mng_Earth.Tf_CenterOfEarth.position;
		
		if( IsHorizontal )
		{
			pos = transform.position;
			pos.x *= -1f;
		}
		SetMovingDirection( pos );
	}

	void FixedUpdate()
	{
		if( collider.enabled == false )
		{
			return;
		}

		if( IsMoving )
		{
			MoveToTargetPos();

			if( IsHorizontal )
			{
				CheckOut( 1.2f );
			}
		}
		else
		{
			WaitInAttack();
		}
		CheckDamagedState();
	}
}
