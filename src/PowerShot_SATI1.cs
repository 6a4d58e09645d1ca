/*
 * A projectile that moves along its own up axis and scores hits into a combo slot. Call Init first
 * to open the combo and set the speed, then SetDamage, because Damage is 0 until it is set.
 * CreateParticles is optional. Every enemy hit is damaged and its score is added to the combo.
 * Leaving the screen ends the shot through Die. Touching an active black hole closes the combo and
 * hands the object over to that black hole.
 */
using UnityEngine;

public class PowerShot_SATI1 : MonoBehaviour {
	/*
	 * Basic Attribute
	 */
	private int ComboIndex;
	private float MovingSpeed;


	
	
	// Setting Parameters - Abilities
	private float Damage;
	private float BonusDamageRate;

	
	

	


	
	
	
	
	/*
	 * After Spawn
	 */
	public void Init(int TmpComboIndex, float TmpMovingSpeed) {
		// Init Combo Index
		ComboIndex = TmpComboIndex;
		// The combo opened here is closed either in Die or on the black-hole path, and each path
		// closes it once before the object is gone.
		Mng_Score.instance.CreateSATICombo(ComboIndex, true);
		
		
		
		// For changing resolution
		MovingSpeed = TmpMovingSpeed * Mng_Resolution.ScreenRate;
	}
	
	
	public void SetDamage(float TmpDamage, float TmpBonusDamageRate) {
		Damage = TmpDamage;
		BonusDamageRate = TmpBonusDamageRate;
	}
	
	
	
	/// <summary>
	/// Each prefab copy is attached at the local origin at half scale. Its particles' start size
	/// and speed are multiplied by ScreenRate * 0.5, so a ScreenRate of 2 leaves them unchanged.
	/// The ring is added only when its prefab is assigned.
	/// </summary>
	public void CreateParticles() {
		
		// Sound Circle
		GameObject tmpParticle = (GameObject)Instantiate( Mng_Controller.instance.Pf_SoundWaveDefault, transform.position, Quaternion.identity );
		if(tmpParticle != null) {
			tmpParticle.transform.parent = this.transform;
			tmpParticle.transform.localPosition = Vector3.zero;
			tmpParticle.transform.localScale = Vector3.one * 0.5f;
			
			
			ParticleSystem[] particles = tmpParticle.GetComponentsInChildren<ParticleSystem>(true);		// Including inactive particle.
			for(int a = 0; a < particles.Length; a++) {
				particles[a].startSize *= Mng_Resolution.ScreenRate * 0.5f;
				particles[a].startSpeed *= Mng_Resolution.ScreenRate * 0.5f;
			}
			
			// For pooling
			tmpParticle.SetActive(true);
		}
		
		
		/* ETC
		 * 
		 * Sound Ring
		 */
		if(Mng_Controller.instance.Pf_SoundWaveRing != null) {
			tmpParticle = (GameObject)Instantiate( Mng_Controller.instance.Pf_SoundWaveRing, transform.position, Quaternion.identity );
			if(tmpParticle != null) {
				tmpParticle.transform.parent = this.transform;
				tmpParticle.transform.localPosition = Vector3.zero;
				tmpParticle.transform.localScale = Vector3.one * 0.5f;
				
				
				ParticleSystem[] particles = tmpParticle.GetComponentsInChildren<ParticleSystem>(true);		// Including inactive particle.
				for(int a = 0; a < particles.Length; a++) {
					particles[a].startSize *=  Mng_Resolution.ScreenRate * 0.5f;
					particles[a].startSpeed *= Mng_Resolution.ScreenRate * 0.5f;
				}
				
				// For pooling
				tmpParticle.SetActive(true);
			}
		}
	}
	
	
	
	
	/*
	 * Sub-routine - For moving
	 */
	private void FixedUpdate() {
		// Moving
		transform.Translate(transform.up* MovingSpeed * Time.deltaTime , Space.World);
		
		// When Exceed max distance, destroy
		if(Mng_Resolution.CheckOut(this.transform.position, 2f) == true) {
			// Ends the shot once Mng_Resolution.CheckOut reports the position outside the screen
			// with a margin of 2.
			Die();
		}
	}
	
	
	
	
	/*
	 * Trigger
	 */
	private void OnTriggerEnter(Collider other) {
		// In Play State and If it has not inited, do nothing.
		if(GameManager.gameState != GameState.Play)
			return;
		
		
		
		
		if(other.CompareTag("Enemies")) {
			EnemiesBaseAI Enemy = other.GetComponent<EnemiesBaseAI>();
			if(Enemy != null && Enemy.Dead == false) {
				// With no bonus rate, the raw Damage is used. With a positive rate, the
				// type-adjusted damage is multiplied by it: a final damage of 10 at rate 1.5 gives
				// 15.
				float TmpDamage = Damage;
				// Bonus Damage
				if(BonusDamageRate > 0f) {
					TmpDamage = Mng_Controller.GetFinalDamage(Damage, Enemy.enemyType);
					TmpDamage *= BonusDamageRate;
				}
				
				// Damage
				Enemy.OnDamage(TmpDamage, this.transform.position, this.transform.rotation, false);
				
				// Combo
				if(Enemy.IsAvailableUpCombo() == true) {
					Mng_Score.instance.AddSATICombo(ComboIndex, Enemy.GetScore());
				}
			}
		}
		
		
		
		
		
		
		/*
		 * Common Case
		 */
		else if(other.CompareTag("BlackHole")) {
			BlackHallCollider BHCollider = other.GetComponent<BlackHallCollider>();
			if(BHCollider != null && BHCollider.OnCollider == true) {
				Mng_Score.instance.DestroySATICombo(ComboIndex);
				
				
				BHCollider.SuckObject(this.gameObject);
				// Only this component is destroyed, so the GameObject survives for SuckObject
				// while the shot stops moving and hitting.
				Destroy(this);
			}
		}
	}
	
	
	
	
	
	/*
	 * Sub-Routine - Die
	 */
	private void Die() {
		Mng_Score.instance.DestroySATICombo(ComboIndex);
		
		Destroy(this.gameObject);
	}
}
