using UnityEngine;

/// <summary>
/// Ice shot: same path as the stun shot but freezes enemies, and travels 5 times the
/// start-to-target distance.
/// </summary>
public class PowerShot_SATI4 : MonoBehaviour {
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


	// Setting - Parameters
	private float IceTime;
	private float Damage;
	
	
	private int ComboIndex;
	
	
	
	
	
	
	
	/*
	 * Init
	 */
	public void Init(float TmpIceTime, float TmpDamage) {
		// Setting - Parameters
		IceTime = TmpIceTime;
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
		transform.Rotate(0f, 0f, -TargetRot);
		
		// Calcualte Direction and Distance
		TmpDirection = TargetPos - StartingPos;
		TmpDirection.Normalize();
		// 5 times rather than 1.5, so the shot and its growing effect stay far longer off screen.
		MaxDistance = Vector3.Distance(this.transform.position, TargetPos) * 5f;
		
		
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
		// Effect scale keeps growing until Die.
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
				// Ice
				Enemy.BeIced(IceTime);
				
				// Damage
				Enemy.OnDamage(Damage, this.transform.position, Quaternion.identity, true);
				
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
		
		Mng_Score.instance.DestroySATICombo(ComboIndex);
		
		
		Destroy(this.gameObject);
	}
}
