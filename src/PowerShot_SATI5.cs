/*
 * A Spine-animated unit that appears, roams the screen and fires bombs for a limited time.
 * StartInCoroutine may fly it to OpenPos with the closed animation, then plays open and idle, sets
 * the attack and death timers, and sets On. While On, FixedUpdate moves it between random
 * on-screen points. Every AttackSpeed seconds it shoots an EnlargingBomb and pauses. After
 * LastTime it closes and is destroyed once the animation track is empty.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class PowerShot_SATI5 : MonoBehaviour {
	public SkeletonAnimation anim;
	
	
	/*
	 * For Basic Attribute
	 */
	private float DieTime;
	private float NextAttackTime;
	private float MovingSpeed;
	
	
	
	// For Move
	private Vector3 Direction;
	private Vector3 TargetPos;
	private int Count;
	
	
	// For Z Sort
	private bool On;
	
	// For High Damage
	private bool Wait;
	private float NextMoveTime;
	
	
	
	/*
	 * For Abilities
	 */
	private float Damage;
	
	
	
	/*
	 * Setting Parameters
	 */
	private float AttackSpeed;
	private float AttackRange;
	private float LastTime;
	
	
	
	
	/// <summary>
	/// Must be called before the opening animation ends, in practice before Init, because
	/// StartInCoroutine reads AttackSpeed and LastTime after that animation.
	/// </summary>
	public void SetAbilities(float TmpAttackSpeed, float TmpAttackRange, float TmpLastTime) {
		AttackSpeed = TmpAttackSpeed;
		AttackRange = TmpAttackRange;
		LastTime = TmpLastTime;
	}
	
	
	
	public void Init(float TmpDamage, Vector3 OpenPos, bool GoToTargetPos) {
		TargetPos = OpenPos;
		
		Damage = TmpDamage;
		
		
		// Sound
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker/AMPAppear");
		
		
		StartCoroutine( StartInCoroutine(GoToTargetPos) );
	}
	
	
	
	
	/*
	 * StartInCoroutine
	 */
	private IEnumerator StartInCoroutine(bool GoToTargetPos) {
		On = false;
		
		// Keeps the OpenPos given to Init when flying there; otherwise picks a random on-screen
		// point.
		if(GoToTargetPos == false) FindNextTarget();
		// This slower appear speed is used only for the flight to OpenPos; it is replaced once the
		// unit is idle.
		MovingSpeed = CVSATI.PowerShot_SATI5_MovingSpeedInAppear * Mng_Resolution.ScreenRate;
		Direction = TargetPos - this.transform.position;
		Direction.Normalize();
		
		
		// Moving
		if(GoToTargetPos == true) {
			anim.state.ClearTracks();
			anim.state.SetAnimation(0, "amp_close", true);
			
			while(true) {
				// Moving
				if(Vector3.Distance(this.transform.position, TargetPos) > 20f * Mng_Resolution.ScreenRate) {
					transform.Translate(Direction * MovingSpeed * Time.deltaTime, Space.World);
				} else {
					break;
				}
				
				yield return new WaitForFixedUpdate();
			}
		}
		
		
		
		// Open
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "amp_open", false);
		// Waits for the open animation's end time plus 0.2 seconds before switching to idle.
		yield return new WaitForSeconds(anim.state.GetCurrent(0).EndTime + 0.2f);
		
		// Idle
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "amp_idle", true);
		
		
		MovingSpeed = CVSATI.PowerShot_SATI5_MovingSpeed * Mng_Resolution.ScreenRate;
		
		// Init
		NextAttackTime = Mng_Timer.PlayTime + AttackSpeed;
		DieTime = Mng_Timer.PlayTime + LastTime;
		
		
		// Find NExt Target
		FindNextTarget();
		
		
		// Set to True - Z Sort
		On = true;
	}
	
	
	
	
	/*
	 * FixedUpdate
	 */
	private void FixedUpdate() {
		if(GameManager.gameState != GameState.Play)							return;
		// On stays false during the appearance and after death, so no moving or attacking happens
		// then.
		if(On == false)														return;
		
		
		if(Wait == false) {
			// Moving
			if(Vector3.Distance(this.transform.position, TargetPos) > 20f * Mng_Resolution.ScreenRate) {
				transform.Translate(Direction * MovingSpeed * Time.deltaTime, Space.World);
			} else {
				// Arriving near the target at once picks a new random one, which keeps the unit
				// wandering.
				FindNextTarget();
			}
			
			
			
			// Attack
			if(Mng_Timer.PlayTime > NextAttackTime) {
				
				// Animation
				anim.state.ClearTracks();
				anim.state.SetAnimation(0, "amp_shoot", false);
				anim.state.AddAnimation(0, "amp_idle", true, 0f);
				
				
				
				// Damage
				float SpeedUpRate = 0.33f;
				EnlargingBomb Tmp_Bomb = (EnlargingBomb)Instantiate(Resources.Load("Prefabs/40_Play/Effects/EnlargingBomb", typeof(EnlargingBomb)), this.transform.position, Quaternion.identity);
				if(Tmp_Bomb != null) {
					// Init
					Tmp_Bomb.Init(AttackRange * Mng_Resolution.ScreenRate, 1f, 1f, SpeedUpRate);
					Tmp_Bomb.SetDamage(Damage);
					Tmp_Bomb.OnCombo(Mng_Score.instance.GetComboIndex(), true);
					
					
					// Sound - Bomb
					int RandomIndex = Random.Range (0, 2);
					// Random.Range with integer bounds excludes the maximum, so the index is 0 or
					// 1 and is appended to the bomb sound path.
					Mng_Audios.instance.OneShotAudio( Mng_Text.CombineString(new string[] {"Sounds/40_Play/WaveSound/PowerShot5_Bomb", RandomIndex.ToString() }) );
				}
				
				
				

				// Next Move Time
				NextMoveTime = Mng_Timer.PlayTime + SpeedUpRate;
				
				// Extend Die Time
				DieTime += SpeedUpRate;
				
				
				// Wait stops movement and attacks for SpeedUpRate, which is 0.33 seconds. DieTime
				// was pushed back by the same amount, so with LastTime 5 and three attacks the
				// unit lives about 5.99 seconds.
				Wait = true;
			}
			
			
			
		} else {
			if(Mng_Timer.PlayTime > NextMoveTime) {
				if(Mng_Timer.PlayTime > DieTime) {
					// Clearing On before Die stops FixedUpdate while the close animation plays.
					On = false;
					Die();
				} else {
					Wait = false;
					NextAttackTime = Mng_Timer.PlayTime + AttackSpeed;
					
					Count += 1;
				}
			}
		}
	}
	
	
	
	/*
	 * Sub-routine
	 */
	private void FindNextTarget() {
		// Picks a random point inside the CVSATI screen bounds and aims the normalized Direction
		// at it from the current position.
		TargetPos = Spawner_Enemies.instance.GetRandomPosInScreen(CVSATI.PowerShot_SATI5_MinWidth, CVSATI.PowerShot_SATI5_MaxWidth, CVSATI.PowerShot_SATI5_MinHeight, CVSATI.PowerShot_SATI5_MaxHeight);

		Direction = TargetPos - this.transform.position;
		Direction.Normalize();
	}
	
	
	
	/*
	 * Die
	 */
	private void Die() {
		// Animation
		anim.state.ClearTracks();
		anim.state.SetAnimation(0, "amp_close", false);
		
		StartCoroutine(DieInCoroutine());
	}
	
	
	

	private IEnumerator DieInCoroutine() {
		while(true) {
			yield return new WaitForFixedUpdate();
			
			// Checks once per physics step and destroys the object only when track 0 has no
			// current entry.
			if(anim.state.GetCurrent(0) == null)			break;
		}
		
		Destroy(this.gameObject);
	}
}
