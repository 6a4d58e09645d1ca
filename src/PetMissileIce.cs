/*
 * Pet missile that flies to its target point like the others. On arrival or contact it freezes
 * each living enemy within AttackRange for IceTime through BeIced, then removes itself.
 */
using UnityEngine;

public class PetMissileIce : PetMissileParent
{
	private float AttackRange = 0.0f;
	private float IceTime = 0.0f;

	private Vector3 StartingPos = Vector3.zero;
	private float Distance = 0.0f;

	private void Start()
	{
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Ice_Fire");
	}

	protected override void SetAbiltities(Vector3 TargetPos, int Grade, int Level)	
	{
		this.StartingPos = this.transform.position;
		this.Direction = (TargetPos - this.StartingPos);
		this.Direction.Normalize();
		this.Distance = Vector3.Distance(this.StartingPos, TargetPos);
	}

	private void FixedUpdate()
	{
		if (Vector3.Distance(this.transform.position, StartingPos) < this.Distance)
		{
			MoveToTarget();
			CheckInScreen();
		}
		else
		{
			Ice();
		}
	}

	protected override void AttackEnemyListener(GameObject Enemy)
	{
		Ice();
	}

	private void Ice()
	{
		GameObject IceEffect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetIce"), this.transform.position, Quaternion.identity);
		if (IceEffect != null)
		{
			float DefaultRadius = 100.0f;
			// Same radius-100 scaling of the effect as the other missiles.
			IceEffect.transform.localScale = Vector3.one * (this.AttackRange / DefaultRadius);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Ice_Bomb");
		}

		// No combo is opened here, so freezing earns no combo score.
		EnemiesBaseAI[] ArrEnemy = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];
		if (ArrEnemy != null && ArrEnemy.Length > 0)
		{
			for (int i = 0; i < ArrEnemy.Length; i++)
			{
				if (!ArrEnemy[i].Dead)
				{
					if (Vector3.Distance(this.transform.position, ArrEnemy[i].transform.position) < this.AttackRange)
					{
						ArrEnemy[i].BeIced(this.IceTime);
					}
				}
			}
		}

		Destroy(this.gameObject);
	}
}
