/*
 * Base class for pet missiles. Init sets the critical flag, lets the subclass set up through
 * SetAbiltities, then points Direction at the target. Subclasses move with MoveToTarget and
 * CheckInScreen and react to enemy contact through AttackEnemyListener.
 */
using UnityEngine;

public class PetMissileParent : MonoBehaviour
{
	protected Vector3 Direction;
	protected float MovingSpeed;
	protected bool OnCritical = false;


	public void Init(Vector3 TargetPos, int Grade, int Level, bool TmpOnCritical)
	{
		this.OnCritical = TmpOnCritical;
		this.SetAbiltities(TargetPos, Grade, Level);
		// Recomputed after SetAbiltities, so this direction replaces any the subclass set.
		this.Direction = (TargetPos - this.transform.position);
		this.Direction.Normalize();
	}

	protected void MoveToTarget()
	{
		// Translate moves in local space by default, so a rotated missile moves along its own
		// axes.
		this.transform.Translate(this.Direction * Time.deltaTime * this.MovingSpeed);
	}

	protected void CheckInScreen()
	{
		if (Mng_Resolution.CheckOut(this.transform.position, 1.2f))
		{
			Destroy(this.gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (GameManager.gameState != GameState.Play)
			return;


		if (other.CompareTag("Enemies"))
		{
			AttackEnemyListener(other.gameObject);
		}
		else if (other.CompareTag("BlackHole"))
		{
			BlackHallCollider tmpBHC = other.GetComponent<BlackHallCollider>();
			if (tmpBHC != null)
			{
				if (tmpBHC.OnCollider)
				{
					tmpBHC.SuckObject(this.gameObject);
					// Removes only this component, leaving the GameObject to the black hole and
					// stopping the missile's own movement and hits.
					Destroy(this);
				}
			}
		}
	}

	public void Die()
	{
		Destroy(this.gameObject);
	}

	protected virtual void SetAbiltities(Vector3 TargetPos, int Grade, int Level) { }
	protected virtual void AttackEnemyListener(GameObject Enemy) { }
}
