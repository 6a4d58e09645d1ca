using UnityEngine;

/// <summary>
/// Stun shot that flies from below the screen upward, stunning and hurting every enemy it touches
/// under one combo.
/// </summary>
public class PowerShot_SATI0 : MonoBehaviour {
	/*
	 * For Basic Attribute
	 */
	// For effect
	public Transform Tf_Effect;
	
	// For moving
	private Vector3 StartingPos;
	
	// For change size
	public float EnlargeSpeed;
	private float TmpScale;
	
	// For moving
	public float MovingSpeed;
	
	
	/*
	 * For Abilities
	 */
	private Vector3 TmpDirection;
	
	// For distance
	private float MaxDistance;
	

	
	
	// Setting Parameters
	private float StunTime;
	private float Damage;

	

	// For combo
	private int ComboIndex;
	

	
	
	
	
	/*
	 * Init
	 */
	public void Init(float TmpStunTime, float TmpDamage) {
		// Setting Parameters
		StunTime = TmpStunTime;
		Damage = TmpDamage;
		
		// Init
		StartingPos = new Vector3(0f, Screen.height * (-1f), 0f);
		StartingPos.z = 0f;
		this.transform.position = StartingPos;
		
		// Rotation
		Vector3 TmpRot = new Vector3(0f, 0f, 45f);
		
		// Effect.
		Tf_Effect.parent = null;
		Tf_Effect.eulerAngles = TmpRot;
		Tf_Effect.localScale = Vector3.zero;
		
		// Get rotation to target pos (0, Screen Height)
		Vector3 TargetPos = new Vector3(0, Screen.height, 0);
		Vector3 Difference = transform.InverseTransformPoint(TargetPos);
		float TargetRot = Mathf.Atan2(Difference.x, Difference.y) * Mathf.Rad2Deg;
		// Turns the shot's up axis toward the target.
		transform.Rotate(0f, 0f, -TargetRot);
		
		// Calcualte Direction and Distance
		TmpDirection = TargetPos - StartingPos;
		TmpDirection.Normalize();
		// 1.5 times the start-to-target distance, so the shot runs well past the top edge before
		// Die.
		MaxDistance = Vector3.Distance(this.transform.position, TargetPos) * 1.5f;
		
		
		// For different resolution
		EnlargeSpeed *= Mng_Resolution.ScreenRate;
		MovingSpeed *= Mng_Resolution.ScreenRate;
		
		
		
		// Init Combo Index
		ComboIndex = Mng_Score.instance.GetComboIndex();
		Mng_Score.instance.CreateSATICombo(ComboIndex, true);
	}
	
	
	
	
	
	/*
	 * Sub-routine
	 */
	private void FixedUpdate() {
		// Change Scale
		TmpScale += (Time.deltaTime * EnlargeSpeed);
		// Scale grows without limit for as long as the shot lives.
		Tf_Effect.localScale = (Vector3.one * TmpScale);
		
		// Start moving
		transform.Translate(TmpDirection * Time.deltaTime * MovingSpeed, Space.World);
		
		
		// When Exceed max distance, destroy
		if(Vector3.Distance(StartingPos, transform.position) > MaxDistance) {
			Die();
		}
	}
	
	
	
	/*
	 * Trigger
	 */
	private void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Enemies")) {
			EnemiesBaseAI Enemy = other.GetComponent<EnemiesBaseAI>();
			if(Enemy != null && Enemy.Dead == false) {
				// 0 - Stun
				Enemy.BeStunned(StunTime);
				
				// Damage
				Enemy.OnDamage(Damage, Enemy.transform.position, Quaternion.identity, true);
				
				// Combo
				if(Enemy.IsAvailableUpCombo() == true) {
					Mng_Score.instance.AddSATICombo(ComboIndex, Enemy.GetScore());
				}
			}
		}
	}
	
	
	
	

	
	/*
	 * Sub-Routine - Die
	 */
	private void Die() {
		if(Tf_Effect.gameObject != null) {
			Destroy(Tf_Effect.gameObject);
		}
		
		// Each shot closes the combo it opened in Init.
		Mng_Score.instance.DestroySATICombo(ComboIndex);
		
		
		Destroy(this.gameObject);
	}
}
