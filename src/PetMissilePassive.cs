using UnityEngine;

/// <summary>
/// Flies straight to a fixed point and bursts there; the sound and burst prefab depend on
/// passiveType, and any other type plays nothing.
/// </summary>
public class PetMissilePassive : PetMissileParent {
	public PetPassiveType passiveType;

	private Vector3 StartingPos;

	private float Distance;
	
	
	
	private void Start () {
		switch(passiveType) {

		// Heart
		case PetPassiveType.Heart:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Heart_Fire");
			break;

		// Festival
		case PetPassiveType.Festival:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Festival_Fire");
			break;
		}
	}
	
	/*
	 * Override - Attribute
	 */
	protected override void SetAbiltities(Vector3 TargetPos, int Grade, int Level) {
		// Start point and distance are fixed here, so the missile stops at the aimed spot even if
		// the target moves.
		StartingPos = this.transform.position;
		
		// Normalized so MovingSpeed alone sets the step length.
		Direction = TargetPos - StartingPos;
		Direction.Normalize();
		
		// Calculate the distance
		Distance = Vector3.Distance(StartingPos , TargetPos);
		
		// Initial Speed
		MovingSpeed = 500f * Mng_Resolution.ScreenRate;
	}
	
	
	
	/*
	 * Sub-routine -- FixedUpdate
	 */
	private void FixedUpdate () {
		// While the target distance is not reached, keep moving in the original direction.
		if(Vector3.Distance(this.transform.position , StartingPos) < Distance) {
			// Movement
			MoveToTarget();
			// Checked after every move, so a missile that leaves the screen can be handled before
			// it reaches its distance.
			CheckInScreen();
		} else {
			// Runs once: Bomb destroys the object, so FixedUpdate is not called again.
			Bomb();
		}
	}
	
	
	
	/*
	 * Sub-routine -- Missile bombs after it arrives at the target
	 */
	private void Bomb() {
		switch(passiveType) {

		// Heart
		case PetPassiveType.Heart:
			
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Heart_Bomb");
			
			Instantiate( Resources.Load("Prefabs/40_Play/PetMissile/SoundMissile/HeartBoom"), transform.position, Quaternion.identity);
			break;

		// Festival
		case PetPassiveType.Festival:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Festival_Bomb");
			
			Instantiate(Resources.Load("Prefabs/40_Play/PetMissile/SoundMissile/FestivalBoom"), transform.position, Quaternion.identity);
			break;
		}
		
		// Reached for every passiveType, so an unlisted type still removes the missile.
		Destroy(this.gameObject);
	}
}
