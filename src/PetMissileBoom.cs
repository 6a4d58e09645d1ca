/*
 * A pet missile that flies straight toward the point given to Init and explodes there or on
 * touching an enemy. The explosion damages every living enemy closer than AttackRange, adds combo
 * score for each enemy that allows it, then removes the missile.
 */
using UnityEngine;

public class PetMissileBoom : PetMissileParent
{
	private float Damage = 0.0f;
	private float AttackRange = 0.0f;
	private Vector3 StartingPos = Vector3.zero;
	private float Distance = 0.0f;

	private void Start()
	{
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Bomb_Fire");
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
		// Distance from the start is compared, so the missile explodes once it has covered the
		// start-to-target distance, even if the last step carries it past the target.
		if (Vector3.Distance(this.transform.position, StartingPos) < this.Distance)
		{
			MoveToTarget();
			CheckInScreen();
		}
		else
		{
			Bomb();
		}
	}

	protected override void AttackEnemyListener(GameObject Enemy)
	{
		Bomb();
	}

	private void Bomb()
	{
		GameObject BoomEffect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetBoomNew"), this.transform.position, Quaternion.identity);
		if (BoomEffect != null)
		{
			float DefaultRadius = 100.0f;
			// The effect prefab is sized for a radius of 100, so an AttackRange of 150 scales it
			// by 1.5.
			BoomEffect.transform.localScale = Vector3.one * (this.AttackRange / DefaultRadius);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Bomb_Bomb");
		}

		int ComboIndex = -1;
		EnemiesBaseAI[] ArrEnemy = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];

		if (ArrEnemy != null && ArrEnemy.Length > 0)
		{
			ComboIndex = Mng_Score.instance.GetComboIndex();
			Mng_Score.instance.CreateSATICombo(ComboIndex, true);

			for (int i = 0; i < ArrEnemy.Length; i++)
			{
				// Turns the missile toward each enemy so that the rotation passed to OnDamage
				// faces that enemy.
				FrequencyFunction.LookAtTarget(this.transform, ArrEnemy[i].transform.position);
				if (Vector3.Distance(this.transform.position, ArrEnemy[i].transform.position) < this.AttackRange)
				{
					if (!ArrEnemy[i].Dead)
					{
						ArrEnemy[i].OnDamage(this.Damage, this.transform.position, this.transform.rotation);
						if (ArrEnemy[i].IsAvailableUpCombo())
						{
							Mng_Score.instance.AddSATICombo(ComboIndex, ArrEnemy[i].GetScore());
						}
					}
				}
			}
		}

		if (ComboIndex >= 0)
		{
			Mng_Score.instance.DestroySATICombo(ComboIndex);
		}

		Destroy(this.gameObject);
	}
}
