/*
 * A missile that points at the world origin and flies along its up axis while the game is in Play.
 * Within 15 * ScreenRate of the origin it calls Fire. Fire spawns a boom visual and an
 * EnlargingBomb that carries the damage and a radius of Distance * ScreenRate, then destroys the
 * missile.
 */
using UnityEngine;

public class PowerShot_SATI2 : MonoBehaviour {
	/*
	 * Basic Attribute
	 */
	private float MovingSpeed;
	private bool Bomb;
	
	
	// Setting - parameters
	private float Distance;
	private float Damage;
	
	
	
	
	
	/*
	 * Init
	 */
	public void Init(float TmpDistance, float TmpDamage) {
		// Setting parameters
		Distance = TmpDistance;
		Damage = TmpDamage;
		
		// Sound
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot2_Fire");
		
		// Speed
		MovingSpeed = CVSATI.PowerShot_SATI2_MovingSpeed * Mng_Resolution.ScreenRate;
		
		// Movement
		FrequencyFunction.LookAtTarget(this.transform, Vector3.zero);
	}
	
	
	
	
	/*
	 * FixedUpdate
	 */
	private void FixedUpdate() {
		// In Play State.
		if(GameManager.gameState != GameState.Play || Bomb == true)
			return;
		
		
		// Movement
		transform.Translate(transform.up * MovingSpeed * Time.deltaTime , Space.World);
		
		// To bomb
		if(Vector3.Distance(this.transform.position , Vector3.zero ) < 15f * Mng_Resolution.ScreenRate) {
			Fire();
		}
	}
	
	

	
	
	/*
	 * Call Fire When Missile Reaches Core
	 */
	public void Fire() {
		// Setting Bomb first makes FixedUpdate return early, so the missile neither moves nor
		// fires a second time before Destroy takes effect.
		Bomb = true;
		
		// Sound
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot2_Bomb");
		Instantiate( Resources.Load("Prefabs/40_Play/PowerShot/2Boom"), this.transform.position, Quaternion.identity);
		
		// Enlarge Bomb - Damage
		float SpeedUpRate = 0.7f;
		EnlargingBomb Tmp_Bomb = (EnlargingBomb)Instantiate(Resources.Load("Prefabs/40_Play/Effects/EnlargingBomb", typeof(EnlargingBomb)), this.transform.position, Quaternion.identity);
		if(Tmp_Bomb != null) {
			// The bomb radius is scaled for resolution: a Distance of 100 at ScreenRate 1.5 gives
			// 150.
			Tmp_Bomb.Init(Distance * Mng_Resolution.ScreenRate, 0.5f, 1f, SpeedUpRate);
			Tmp_Bomb.SetDamage(Damage);
			Tmp_Bomb.OnCombo(Mng_Score.instance.GetComboIndex(), true);
		}
		

		Destroy(this.gameObject);
	}
}
