/*
 * Handles a pickup that is launched and then pulled toward the Earth's centre. InitSeed activates
 * it, picks the animation for its type and calls Reset, which applies a random mostly-upward
 * force, stronger during fever, and gives seeds a spin. Each fixed step spins it and pushes it
 * toward the target. Touching "earth" calls Die, which plays an effect and sound; seeds are
 * returned to the pool, while random boxes add a cube and are destroyed. A black hole takes the
 * object instead.
 */
using UnityEngine;

public class EatingItem : MonoBehaviour 
{
	public EatingItemType itemType;

	float rotateSpeed;
	Vector3 TargetPos;

	public void InitSeed(EatingItemType Type, Vector3 SpawnPos)
	{
		// OnActive clears rotation and spin first, so only the seed types that Reset handles end
		// up spinning.
		OnActive (SpawnPos);
		itemType = Type;
		
		PackedSprite PS = gameObject.GetComponent<PackedSprite>();
		
		if(PS != null)
		{
			int AniIndex = 0;
			
			switch( itemType )
			{
			case EatingItemType.Seed0: AniIndex = 0; break;
			case EatingItemType.Seed1: AniIndex = 1; break;
			case EatingItemType.Seed2: AniIndex = 2; break;
			case EatingItemType.Seed3: AniIndex = 3; break;
			case EatingItemType.RandomBoxC: AniIndex = 4; break;
			case EatingItemType.RandomBoxB: AniIndex = 5; break;
			case EatingItemType.RandomBoxA: AniIndex = 6; break;
			}
			
			PS.PlayAnim(AniIndex);
		}
		
		// Must run after itemType is set, because Reset's spin switch reads it.
		Reset ();
	}

	void Reset()
	{
		rigidbody.velocity = Vector3.zero;
		// The target is fixed once per launch rather than followed.
		TargetPos = Mng_Earth.Tf_CenterOfEarth.position;

		if (Mng_Score.instance.OnFever) 
		{
			// The direction has x in -45..45 and y in 200..600 before normalizing, so it stays
			// mostly upward; the integer Range gives 15000..29999, and a roll of 20000 yields a
			// force of 50000 times ScreenRate here, or half that outside fever.
			Vector3 Force = new Vector3 (Random.Range (-45.0f, 45.0f), Random.Range (200.0f, 600.0f), 0.0f);
			rigidbody.AddForce (Force.normalized * Random.Range (15000, 30000) * Mng_Resolution.ScreenRate * 2.5f);
		} 
		else 
		{
			Vector3 Force = new Vector3 (Random.Range (-45.0f, 45.0f), Random.Range (200.0f, 600.0f), 0.0f);
			rigidbody.AddForce (Force.normalized * Random.Range (15000, 30000) * 0.5f * Mng_Resolution.ScreenRate * 2.5f);
		}
		
		switch( itemType )
		{
		case EatingItemType.Seed0:
		case EatingItemType.Seed1:
		case EatingItemType.Seed2:
		case EatingItemType.Seed3:
			// Integer Range gives a start angle of 0..179 degrees and a spin of 256..511 degrees
			// per second.
			transform.Rotate (Vector3.forward * Random.Range (0, 180));
			rotateSpeed = Random.Range (256, 512);
			break;
		default:
			break;
		}
	}

	void FixedUpdate () 
	{
		Rotate ();
		GoToTargetPos ();
	}

	protected void Rotate()
	{
		transform.Rotate (Vector3.forward * rotateSpeed * Time.deltaTime);
	}

	protected void GoToTargetPos() 
	{
		// The direction is normalized, so the pull has the same strength at any distance; only its
		// direction changes.
		rigidbody.AddForce ((TargetPos - transform.position).normalized * Time.deltaTime * 62500 * Mng_Resolution.ScreenRate);
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.CompareTag ("earth")) 
		{
			Die ();
		} 
		else if (other.CompareTag ("BlackHole")) 
		{
			BlackHallCollider BC = other.GetComponent<BlackHallCollider> ();
			
			if(BC != null)
			{
				if(BC.OnCollider)
				{
					// Removing only this component stops further movement and Die calls, leaving
					// the GameObject to the black hole.
					BC.SuckObject (gameObject);
					Destroy(this);
				}
			}
		} 
	}

	public void Die()
	{
		Mng_Effect.instance.CreateEffectEatingSeed (transform.position);

		switch (itemType) 
		{
		case EatingItemType.Seed0:
			// Integer Range(0,4) appends 0..3 to the clip path, e.g. "EatSeedNormal2"; the jewel
			// sounds use 0..2.
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedNormal", Random.Range(0,4).ToString()}), true );
			Mng_Score.instance.CheckLackingSeed();
			OffActive();
			break;
		case EatingItemType.Seed1:
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			Mng_Score.instance.CheckLackingSeed();
			OffActive();
			break;
		case EatingItemType.Seed2:
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			Mng_Score.instance.CheckLackingSeed();
			OffActive();
			break;
		case EatingItemType.Seed3:
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			Mng_Score.instance.CheckLackingSeed();
			OffActive();
			break;


		case EatingItemType.RandomBoxC: 
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			// Random boxes are destroyed rather than pooled; C, B and A pass cube indices 0, 1 and
			// 2.
			Mng_Score.instance.AddCube(0); Destroy (gameObject);
			break;
		case EatingItemType.RandomBoxB: 
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			Mng_Score.instance.AddCube(1); Destroy (gameObject);
			break;
		case EatingItemType.RandomBoxA: 
			Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] {"Sounds/40_Play/EatSeedJewel", Random.Range(0,3).ToString()}), true );
			Mng_Score.instance.AddCube(2); Destroy (gameObject);
			break;
		}
	}

	public void OnActive(Vector3 SpawnPos)
	{
		transform.position = SpawnPos;
		transform.rotation = Quaternion.identity;
		rotateSpeed = 0.0f;
		gameObject.SetActive (true);
	}

	public void OffActive()
	{
		// Parked far above the play area before deactivation, as in the other pooled objects.
		transform.position = new Vector3 (0, 5000, 0);
		gameObject.SetActive (false);
	}
}
