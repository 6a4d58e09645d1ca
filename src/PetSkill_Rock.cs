using UnityEngine;

/// <summary>
/// A falling, spinning rock that damages enemies and feeds a combo until it first leaves the
/// screen.
/// </summary>
public class PetSkill_Rock : MonoBehaviour {
	/*
	 * Main Image
	 */
	public PackedSprite PS_Image;
	
	
	// Basic Attribute
	private float Damage;
	private float MovingSpeed;
	private float Acceleration;
	
	
	// Status
	private bool Inited;
	
	// Combo
	private int ComboIndex;
	
	// For Special Skill ... Only For Ice Rock
	private float IceTime;
	
	// Time To Show
	private float ShowTime;
	
	// For Rotation
	private float RotDirection;
	
	// SKILL Level
	private int SkillLevel;
	
	
	
	
	/*
	 * Call Init After Instantiated.
	 * 
	 * @Input - TmpIceTime Let the rock can be a ice rock.
	 */
	public void Init(int TmpComboIndex, float TmpSize, float TmpDamage, float TmpMovingSpeed, float TmpAcceleration, float TmpIceTime, int TmpSkillLevel) {
		// The combo is created here and must be destroyed once; FixedUpdate sets ComboIndex to -1
		// after doing so.
		ComboIndex = TmpComboIndex;
		Mng_Score.instance.CreateSATICombo(ComboIndex);
		
		// Monster Size for different resolution.
		TmpSize *= Mng_Resolution.ScreenRate;
		float MonsterSize = 100f;			// Original Size
		// Sizes are given against a base of 100, so TmpSize 50 at ScreenRate 2 gives scale 1.
		this.transform.localScale = Vector3.one * TmpSize/MonsterSize;
		
		// Appear effect
		Vector3 EffectPos = PS_Image.transform.TransformPoint (0f, 0f, -5f);
		GameObject Tmp_Effect = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetRockAppear"), EffectPos, Quaternion.identity);
		if(Tmp_Effect != null) {
			Tmp_Effect.transform.localScale = Vector3.one * TmpSize/MonsterSize;
		}
		
		
		// Damge
		Damage = TmpDamage;
		
		// Moving speed
		MovingSpeed = TmpMovingSpeed * Mng_Resolution.ScreenRate;
		
		// Acceleration
		Acceleration = TmpAcceleration * Mng_Resolution.ScreenRate;
		
		// Ice
		IceTime = TmpIceTime;
		// Play the ice rock animation or the default one
		if(IceTime > 0f) {
			// Any IceTime above 0 makes an ice rock that also freezes what it hits.
			PS_Image.PlayAnim((int)PetRock.IceRock);
		} else {
			PS_Image.PlayAnim((int)PetRock.Default);
		}
		
		
		SkillLevel = TmpSkillLevel;
		
		// Time to show the rock until the beginning of FixUpdate
		ShowTime = Mng_Timer.PlayTime + 0.15f;
		
		// Status
		Inited = false;
		
		// Collider
		if(collider != null) {
			collider.enabled = false;
		}
		// Default direction
		RotDirection = 1f;
		// LRRatio = 0.5
		if(Random.Range(0f, 1f) <= 0.5f) {
			// Half the rocks spin clockwise, half counter-clockwise.
			RotDirection *= -1f;
		}
	}
	
	
	
	/*
	 * Sub-routine - FixedUpdate
	 */
	private void FixedUpdate() {
		if(Inited == true) {
			// Acceleration
			MovingSpeed += Acceleration * Time.deltaTime;
			
			
			// Moving
			transform.Translate(Vector3.down * Time.deltaTime * MovingSpeed, Space.World);
			// Rotation
			transform.Rotate(Vector3.forward * Time.deltaTime * 90f * RotDirection, Space.World);
			
			
			// Combo
			if(ComboIndex >= 0) {
				// Combo closes at margin 1 but the rock lives until margin 1.5, so it drifts a
				// little past the edge before removal.
				if(Mng_Resolution.CheckOut(this.transform.position, 1f) == true) {
					Mng_Score.instance.DestroySATICombo(ComboIndex);
					ComboIndex = -1;
				}
			} else {
				// When it exceed the bound, destroy the rock instance
				if(Mng_Resolution.CheckOut(this.transform.position, 1.5f) == true) {
					Destroy(this.gameObject);
				}
			}
			
		} else {
			// On GameOver the rock starts falling at once so it can leave the screen and be
			// destroyed.
			if(Mng_Timer.PlayTime >= ShowTime || GameManager.gameState == GameState.GameOver) {
				Inited = true;
				
				// Collider
				if(collider != null) {
					collider.enabled = true;
				}
			}
		}
	}
	
	
	
	/*
	 * Trigger
	 */
	private void OnTriggerEnter(Collider other) {
		// In Play State and If it has not inited, do nothing.
		if(GameManager.gameState != GameState.Play)			return;
		// Blocks only when the rock is both not started and has a closed combo.
		if(Inited == false && ComboIndex < 0)				return;

		
        if(other.CompareTag("Enemies") == true) {
			EnemiesBaseAI Enemy = other.GetComponent<EnemiesBaseAI>();
			if(Enemy != null && Enemy.Dead == false) {
				// Attack Abilities
				if(IceTime > 0f) {
					Enemy.BeIced(IceTime);
				}
				float TmpDamage = Mng_Controller.GetFinalDamage(Damage, Enemy.enemyType);
				// Level 4 - FullPower.
				if(SkillLevel >= 0) {
					// A negative SkillLevel selects the fixed ice-rock rate instead of the
					// per-level table.
					TmpDamage *= FrequencyFunction.GetValueInArray(SkillLevel, CVPet.Rock_FullPower_DamageRate);
				} else {
					TmpDamage *= CVPet.Set_SATI4_C_IceRock_DamageRate;
				}
				
				
				// Damage
				Enemy.OnDamage(TmpDamage, this.transform.position, Quaternion.identity, true);
				// Combo
				if(Enemy.IsAvailableUpCombo() == true) {
					Mng_Score.instance.AddSATICombo(ComboIndex, Enemy.GetScore());
				}
			}
		}
	}
}
