/*
 * Flies like the bomb missile, but on arrival or contact it starts damage over time on each living
 * enemy within AttackRange, handing TotalDamage and DamageTime to BeDottedDamaged.
 */
using UnityEngine;

public class PetMissileElectricity : PetMissileParent
{
	private float AttackRange = 0.0f;
	private float TotalDamage = 0.0f;
	private float DamageTime = 0.0f;

	private Vector3 StartingPos = Vector3.zero;
	private float Distance = 0.0f;

	private void Start()
	{
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Electricity_Fire");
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
		// Runs every physics step until the travelled distance reaches the start-to-target
		// distance; the burst then fires even if no enemy was touched.
		if (Vector3.Distance(this.transform.position, StartingPos) < this.Distance)
		{
			MoveToTarget();
			CheckInScreen();
		}
		else
		{
			Electricity();
		}
	}

	protected override void AttackEnemyListener(GameObject Enemy)
	{
		Electricity();
	}

	private void Electricity()
	{
		GameObject ElectricityEffect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetElectricity"), this.transform.position, Quaternion.identity);
		if (ElectricityEffect != null)
		{
			float DefaultRadius = 100.0f;
			ElectricityEffect.transform.localScale = Vector3.one * (this.AttackRange / DefaultRadius);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Electricity_Bomb");
		}

		int ComboIndex = -1;
		// A combo is opened and closed around the hits, but unlike the bomb no score is added to
		// it here.
		EnemiesBaseAI[] ArrEnemy = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];

		if (ArrEnemy != null && ArrEnemy.Length > 0)
		{
			ComboIndex = Mng_Score.instance.GetComboIndex();
			Mng_Score.instance.CreateSATICombo(ComboIndex, true);

			for (int i = 0; i < ArrEnemy.Length; i++)
			{
				if (!ArrEnemy[i].Dead)
				{
					// Strict comparison: an enemy exactly at AttackRange is not hit.
					if (Vector3.Distance(this.transform.position, ArrEnemy[i].transform.position) < this.AttackRange)
					{
						ArrEnemy[i].BeDottedDamaged(-1, this.TotalDamage, this.DamageTime);
					}
				}
			}

			if (ComboIndex >= 0)
			{
				Mng_Score.instance.DestroySATICombo(ComboIndex);
			}
		}

		Destroy(this.gameObject);
	}
}
