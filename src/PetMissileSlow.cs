/*
 * Fires a missile in a straight line toward a target point set in SetAbiltities. When it has
 * travelled that distance, or when AttackEnemyListener reports a hit, Slow spawns a scaled effect,
 * slows every living non-Rock enemy within AttackRange, and destroys the missile.
 */
using UnityEngine;

public class PetMissileSlow : PetMissileParent {
	
	private float AttackRange;				// Attack distance
	private float SlowRate;					// Slowdown
	private float SlowTime;					// Slow time
	
	private Vector3 StartingPos;

	private float Distance;

	
	
	private void Start () {
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Slow_Fire");
	}
	
	/*
	 * Override - Attribute
	 */
	protected override void SetAbiltities(Vector3 TargetPos, int Grade, int Level) {
		// The starting point is kept so FixedUpdate can compare the distance travelled with
		// Distance. The missile bursts once it has covered the full length, even if it has not
		// landed exactly on the target.
		StartingPos = this.transform.position;
		
		Direction = TargetPos - StartingPos;
		Direction.Normalize();
		
		// Calculate the distance
		Distance = Vector3.Distance(StartingPos , TargetPos);
	}
	
	

	/*
	 * Sub-routine -- FixedUpdate
	 */
	private void FixedUpdate () {
		// While the target distance is not reached, keep moving in the original direction.
		if(Vector3.Distance(this.transform.position , StartingPos) < Distance) {
			// Movement
			MoveToTarget();
			CheckInScreen();
		} else {
			Slow();
		}
	}

	
	
	/*
	 * Override -- AttackEnemy
	 */
	protected override void AttackEnemyListener(GameObject Enemy) {
		Slow ();
	}
	
	
	
	/*
	 * Sub-routine -- Slowdown
	 * 
	 * Effect_PetSlow
	 */
	private void Slow() {
		GameObject Tmp_Effect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetSlow"), this.transform.position, Quaternion.identity);
		if(Tmp_Effect != null) {
			float EffectSize = 100f;		// Effect Size
			// The effect prefab is treated as 100 units wide, so an AttackRange of 200 gives a
			// scale of 2.
			Tmp_Effect.transform.localScale = Vector3.one * AttackRange/EffectSize;
			
			
			// SFX - Slow
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Slow_Bomb");
		}
		
		
		// Scans every EnemiesBaseAI in the scene. An enemy is slowed only if it is not a Rock, not
		// Dead, and strictly closer than AttackRange.
		EnemiesBaseAI[] Enemies = (FindObjectsOfType(typeof(EnemiesBaseAI))) as EnemiesBaseAI[];
		if(Enemies != null && Enemies.Length > 0) {
			for(int i = 0; i < Enemies.Length; i++) {
				if(Enemies[i].enemyType != EnemiesType.Rock && Enemies[i].Dead == false) {
					if(Vector3.Distance(this.transform.position, Enemies[i].transform.position) < AttackRange) {
						Enemies[i].BeSlow(SlowRate, SlowTime);
					}
				}
			}
		}
		
		Destroy(this.gameObject);
	}
}
