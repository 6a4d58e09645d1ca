/*
 * Drives one fired sound wave along a three-point spline and applies its hits. SetValue builds the
 * path, the speeds and the per-shot counters. CreateParticle attaches effects chosen from the
 * pets' properties and the full-power flag. Each FixedUpdate moves the wave until the reachable
 * length is used up, while OnTriggerEnter applies pet effects, damage, combo and kill feedback.
 * Die runs once: it fires full-power pet skills and SATI power shots, then detaches particles,
 * frees the combo slot and path, and destroys the wave. SetValue must run before CreateParticle
 * and before the first FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoundWaveController : MonoBehaviour
{
	/// <summary>
	/// Every particle system attached by CreateParticle, kept so that Die can detach them and let
	/// them fade instead of vanishing with the wave.
	/// </summary>
	public List<ParticleSystem> listParticles = new List<ParticleSystem>();
	/// <summary>
	/// Number of enemies this shot has killed. Reported as the best combo in one shot when the wave
	/// reaches its path end.
	/// </summary>
	SInt ComboInOneShot = new SInt();

	public BezierSplineComponent Path;
	BaseSpline.SplineIterator Path_Iterator;
	float MovingSpeed;
	float Acceleration;
	/// <summary>
	/// Spline distance at which the wave stops and dies, clamped by SetValue to at most 99% of the
	/// spline length.
	/// </summary>
	float ReachableLength;
	Vector3 TmpPos;
	public float Damage;
	int ComboIndex;

	/// <summary>
	/// Set when the shot was fired with a touch rate of at least 1. It switches effects, ice
	/// behaviour and death skills to their full-power forms.
	/// </summary>
	bool OnFullPower = false;
	/// <summary>
	/// Guards Die so the live-wave counter is decremented and death effects fire only once, even if
	/// a hit and the path end both call it.
	/// </summary>
	bool IsDead = false;
	/// <summary>
	/// Position stored after each Move, used as the hit point passed to OnDamage.
	/// </summary>
	Vector3 LastPos;

	#region SoundwaveSetting
	public void SetValue(Vector3 PosA, Vector3 PosB, Vector3 PosC, float TmpReachableLength, float damage, float defaultSpeed, float acceleration, float TouchRate){
		// Called once per shot: resets the per-shot kill count, bumps the live-wave and shot
		// counters (Die undoes only the live count) and dalvetix a combo slot.
		ComboInOneShot.set(0);
		
		if(TouchRate >= 1)
			OnFullPower = true;
		else
			OnFullPower = false;
		
		Mng_Controller.CurrentSoundWaveCount++;
		Mng_Controller.ShotCount++;
		
		ComboIndex = Mng_Score.instance.GetComboIndex();
		Mng_Score.instance.CreateSATICombo(ComboIndex, false);

		// The path is unparented and reset to identity scale and origin, so its control points are
		// world positions and the wave's own movement and rotation cannot drag the spline.
		Path.transform.parent = null;
		Path.transform.localScale = Vector3.one;
		Path.transform.position = Vector3.zero;
		Path.Spline.m_points[0].m_point = PosA;
		Path.Spline.m_points[1].m_point = PosB;
		Path.Spline.m_points[2].m_point = PosC;
		Path.Spline.Build();
		ReachableLength = TmpReachableLength;
		if(ReachableLength > Path.Spline.Length)
			ReachableLength = Path.Spline.Length; 
		// Example: a requested length of 500 on a 400-long spline is clamped to 400, then reduced
		// to 396.
		ReachableLength *= 0.99f;
		Path_Iterator = Path.Spline.GetIterator();
		Path_Iterator.SetTransform( Path.transform);		
		
		Damage = damage;
		
		// Both speed and acceleration are multiplied by the screen rate, so the travel time along
		// a resolution-scaled path stays comparable.
		MovingSpeed = defaultSpeed* Mng_Resolution.ScreenRate;
		Acceleration = acceleration* Mng_Resolution.ScreenRate;
	}
	public void CreateParticle(int satiType, int satiLevel, float soundwaveSize){
		soundwaveSize *= Mng_Resolution.ScreenRate;
		// The wave's own scale and every attached particle's start size and speed are multiplied
		// by the same screen-adjusted factor.
		transform.localScale *= soundwaveSize;

		bool FullPowerMode = false;
		// Full-power visuals need both a full-power shot and at least one pet. Otherwise the
		// default wave, the optional ring and one particle per pet are attached.
		if(Mng_Controller.instance.pets.Count > 0){
			if(OnFullPower)
				FullPowerMode = true;
		}
		string particleName = string.Empty;
		if( !FullPowerMode){
			if(satiLevel >29)		satiLevel = 29;
			GameObject go;
			go = (GameObject) Instantiate(Mng_Controller.instance.Pf_SoundWaveDefault, transform.position, Quaternion.identity);
			if(go != null){
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				ParticleSystem[] PS = go.GetComponentsInChildren<ParticleSystem>(true);
				for(int i = 0; i < PS.Length; i++){
					PS[i].startSize *= soundwaveSize;
					PS[i].startSpeed *= soundwaveSize;
					listParticles.Add(PS[i]);
				}
				go.SetActive(true);
			}
			if(Mng_Controller.instance.Pf_SoundWaveRing != null){
				go = (GameObject)Instantiate(Mng_Controller.instance.Pf_SoundWaveRing, transform.position, Quaternion.identity);
				if(go != null){
					go.transform.parent = transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					ParticleSystem[] PS = go.GetComponentsInChildren<ParticleSystem>(true);
					for(int i = 0; i < PS.Length; i++){
						PS[i].startSize *= soundwaveSize;
						PS[i].startSpeed *= soundwaveSize;
						listParticles.Add(PS[i]);
					}
					go.SetActive(true);
				}
			}

			//돌 특성치
			for(int i = 0; i < Mng_Controller.instance.pets.Count; i++){
				PetPlayAbilities tmpP = Mng_Controller.instance.pets[i];
				go = GetPetParticle(tmpP);
				if(go != null){
					go.transform.parent = transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					ParticleSystem[] PS = go.GetComponentsInChildren<ParticleSystem>(true);
					for(int j = 0; j < PS.Length; j++){
						PS[j].startSize *= soundwaveSize;
						PS[j].startSpeed *= soundwaveSize;
						listParticles.Add(PS[j]);
					}
				}
			}
		} else{
			// Collects each distinct pet property once. Pets with properties 3, 1, 3 give the list
			// [3, 1].
			List<int> listProperty = new List<int>();
			for(int i = 0; i < Mng_Controller.instance.pets.Count;i++){
				int tmpP = Mng_Controller.instance.pets[i].Properties;
				bool AddOn = true;
				for(int j = 0; j < listProperty.Count; j++){
					if(tmpP == listProperty[j]){
						AddOn = false;
						break;
					}
				}
				if(AddOn)	listProperty.Add(tmpP);
			}
			//특성 파악 완료
			int Ran = -1;
			
			// With only one distinct property, that property picks both the single-element effect
			// and the shot sound.
			if(listProperty.Count == 1){//단일속성.
				switch(listProperty[0]){
				case 0:particleName = "Prefabs/40_Play/PetEffect/STONE_SONIC_F";break;
				case 1:particleName = "Prefabs/40_Play/PetEffect/ICE_SONIC_F";break;
				case 2:particleName = "Prefabs/40_Play/PetEffect/ELEC_SONIC_F";break;
				case 3:particleName = "Prefabs/40_Play/PetEffect/FIRE_SONIC_F";break;
				}
				Ran = listProperty[0];
			}else{
				// The list is sorted ascending and the lowest two properties pick the mixed
				// effect. For example, [3, 1] becomes [1, 3] and gives FIRE_ICE, and [0, 2, 3]
				// gives STONE_ELEC. A third property affects only the sound draw below.
				int tmp = 0;
				for(int i = 0; i < listProperty.Count;i++){
					for(int j = i+1; j < listProperty.Count;j++){
						if(listProperty[i] > listProperty[j]){
							tmp = listProperty[i];
							listProperty[i] = listProperty[j];
							listProperty[j] = tmp;
						}
					}
				}
				//복합속성.
				switch(listProperty[0]){
				case 0:
					switch(listProperty[1]){
					case 1: particleName = "Prefabs/40_Play/PetEffect/Mix/STONE_ICE_SONIC_F";break;
					case 2: particleName = "Prefabs/40_Play/PetEffect/Mix/STONE_ELEC_SONIC_F";break;
					case 3: particleName = "Prefabs/40_Play/PetEffect/Mix/STONE_FIRE_SONIC_F";break;
					}
					break;
				case 1:
					switch(listProperty[1]){
					case 2: particleName = "Prefabs/40_Play/PetEffect/Mix/ELEC_ICE_SONIC_F";break;
					case 3: particleName = "Prefabs/40_Play/PetEffect/Mix/FIRE_ICE_SONIC_F";break;
					
					}
					break;
				case 2:
					switch(listProperty[1]){
					case 3: particleName = "Prefabs/40_Play/PetEffect/Mix/ELEC_FIRE_SONIC_F";break;
					}
					break;
				
				}
				// The sound comes from one distinct property chosen uniformly at random, because
				// the int Range excludes its upper bound.
				Ran = listProperty[Random.Range(0, listProperty.Count)];
			}
			string SoundFilePath = string.Empty;
			switch(Ran){
			case 0:SoundFilePath = "Sounds/40_Play/Pet/FullPowerShot_Rock";break;
			case 1:SoundFilePath = "Sounds/40_Play/Pet/FullPowerShot_Ice";break;
			case 2:SoundFilePath = "Sounds/40_Play/Pet/FullPowerShot_Elec";break;
			case 3:SoundFilePath = "Sounds/40_Play/Pet/FullPowerShot_Fire";break;
			}
			// If no prefab name matched, for example a property outside 0–3, neither the sound nor
			// the effect is produced.
			if(!string.IsNullOrEmpty(particleName)){
				Mng_Audios.instance.OneShotAudio(SoundFilePath, false);
				GameObject go = (GameObject)Instantiate( Resources.Load(particleName, typeof(GameObject)), transform.position, Quaternion.identity);
				
				if(go != null){
					go.transform.parent = transform;
					// The combined effect sits 5 units toward the camera side in local Z, unlike
					// the other effects, which sit at the wave's origin.
					go.transform.localPosition = new Vector3(0f, 0f, -5);
					go.transform.localScale = Vector3.one;
					ParticleSystem[] PS = go.GetComponentsInChildren<ParticleSystem>(true);
					foreach(ParticleSystem ps in PS){
						ps.startSize *= soundwaveSize;
						ps.startSpeed *= soundwaveSize;
						listParticles.Add(ps);
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps a pet's property 0–3 to its particle prefab and instantiates it. Any other property
	/// leaves the path empty, and any exception from loading or instantiating is swallowed,
	/// returning null.
	/// </summary>
	public static GameObject GetPetParticle(PetPlayAbilities pet){
		
		string particleName = string.Empty;
		switch(pet.Properties){
		case 0:particleName = "Prefabs/40_Play/PetEffect/STONE_PARTICLE";break;
		case 1:particleName = "Prefabs/40_Play/PetEffect/ICE_PARTICLE";break;
		case 2:particleName = "Prefabs/40_Play/PetEffect/ELEC_PARTICLE";break;
		case 3:particleName = "Prefabs/40_Play/PetEffect/FIRE_PARTICLE";break;
		}
		GameObject go = null;
		try{
			go = (GameObject)Instantiate( Resources.Load(particleName));
		}catch{
		}
		return go;
	}
	public void AddPetSkill(){
	}
	#endregion
	
	#region Common
	void FixedUpdate(){
		Move();
		// Recorded after moving, so a later trigger callback reports the latest position the wave
		// reached.
		LastPos = transform.position;
	}
	void Move(){
		if(Path_Iterator != null){
			// Speed grows linearly every step. With speed 300 and acceleration 100, after 0.5 s of
			// steps it is 350 before screen scaling.
			MovingSpeed += Acceleration * Time.deltaTime;
			if(Path_Iterator.GetOffset() < ReachableLength){
				Path_Iterator.Iterate(MovingSpeed * Time.deltaTime);
				TmpPos = Path_Iterator.GetPosition();
				// Rotation is skipped when this step crossed the reachable length, so the final
				// step does not turn toward a point past the end.
				if(Path_Iterator.GetOffset() < ReachableLength){
					Vector3 localTarget = transform.InverseTransformPoint(TmpPos );
					// Atan2(x, y) measures the angle from local +Y to the target, so rotating by
					// its negative turns local up toward the next path point.
					float angle = Mathf.Atan2(localTarget.x, localTarget.y) * Mathf.Rad2Deg;
					transform.Rotate(0, 0, -angle);
				}

				// Z is flattened so the wave stays on the 2D play plane whatever the spline's
				// depth.
				TmpPos.z = 0;
				transform.position = TmpPos;
			}else{

				// Reaching the end of the path is the only place the one-shot kill count is
				// reported, and only if it is positive.
				if( ComboInOneShot.get() > 0 ){
					Mng_Score.instance.SetBestComboInOneShot(ComboInOneShot.get());
				}
				Die(OnFullPower);
			}
		}else{
			// Without an iterator, because SetValue never ran, the wave dies at once with no
			// full-power effects.
			Die(false);
		}
	}

	public void DestroyPath(){
		Mng_Score.instance.DestroySATICombo(ComboIndex);
		// The path was unparented in SetValue, so it is not destroyed with the wave and has to be
		// destroyed here.
		if(Path.gameObject != null)
			Destroy( Path.gameObject );
	}
	public void Die(bool TmpOnFullPower){
		if(IsDead)
			return;
		IsDead = true;

		Mng_Controller.CurrentSoundWaveCount --;
		// Full-power death skills run once per pet. Rock launches a rock projectile, electricity
		// and fire damage every live enemy within a scaled radius, and ice does nothing here.
		if(TmpOnFullPower){
			for(int i = 0; i < Mng_Controller.instance.pets.Count; i++){
				EnemiesBaseAI[] enemies = null;
				PetPlayAbilities Pet = Mng_Controller.instance.pets[i];
				int tmpLevel = Pet.GetSkillLevel();
				switch(Pet.Properties){
				case 0:
					float Size = FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Rock_FullPower_Size);

					Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Rock_Spawn", false);
					//발사체 세팅
					PetSkill_Rock RockObject = (PetSkill_Rock) Instantiate(Resources.Load("Prefabs/40_Play/Effects/PetSkill_Rock", typeof(PetSkill_Rock)), transform.position, Quaternion.identity);
					if(RockObject != null){ 
						RockObject.Init(ComboIndex, Size, Damage, CVPet.Rock_FullPower_MovingSpeed, CVPet.Rock_FullPower_Acceleration,  0f, tmpLevel);
					}
					break;
				case 1:

					break;
				case 2://작은 번개
					// The radius comes from the pet's skill-level table, scaled by the screen rate
					// like the wave's speed.
					float Distance = FrequencyFunction.GetValueInArray(tmpLevel, 
				                                                   CVPet.Electricity_FullPower_Distance) * Mng_Resolution.ScreenRate;
					#region 빠르게 넓게 퍼지는 빛
					Effect_WhiteBling TmpWhiteB;
					TmpWhiteB= (Effect_WhiteBling)Instantiate(Resources.Load("Prefabs/40_Play/Etc/ThunderBling", typeof(Effect_WhiteBling)), Vector3.zero, Quaternion.identity);
					if(TmpWhiteB != null){
						TmpWhiteB.Init(0.005f, 0.005f, 0.01f, 0.5f);
					}
					#endregion

					#region 폭탄 이펙트
					GameObject BombParticle;
					BombParticle = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetElectricityFullPower"), transform.position, Quaternion.identity);
					if(BombParticle != null){
						Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Electricity_Bomb", false);
					}
					#endregion

					enemies = GameObject.FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];
					if(enemies != null && enemies.Length > 0){
						for(int j = 0; j < enemies.Length; j++){
							// Each enemy in range takes its type-adjusted damage times the level's
							// electricity rate, and scoring enemies add their score to this shot's
							// combo.
							if(Vector3.Distance(transform.position, enemies[j].transform.position) < Distance && enemies[j].Dead == false){
								float tmpDamage = Mng_Controller.GetFinalDamage(Damage, enemies[j].enemyType);
								float tmp = tmpDamage * FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Electricity_FullPower_DamageRate);
								enemies[j].OnDamage(tmp, transform.position, transform.rotation, true, false);

								if(enemies[j].IsAvailableUpCombo()){
									Mng_Score.instance.AddSATICombo(ComboIndex, enemies[j].GetScore());
								}
							}
						}
					}

					break;
				case 3://불

					float TmpDistance = FrequencyFunction.GetValueInArray(tmpLevel, 
				                        CVPet.Fire_FullPower_Distance) * Mng_Resolution.ScreenRate;
					GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_PetBoomNew"), transform.position, Quaternion.identity);
					if(go != null){
						float Ratio = 100f;
						// The explosion effect is scaled against a 100-unit baseline, so a
						// 250-unit radius gives scale 2.5.
						go.transform.localScale = Vector3.one* (TmpDistance/ Ratio);
						Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Pet/Pet_Fire_Bomb", false);
					}

					enemies = GameObject.FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];
					if(enemies != null && enemies.Length > 0){
						for(int j = 0; j < enemies.Length; j++){
							if(Vector3.Distance(transform.position, enemies[j].transform.position) < TmpDistance && enemies[j].Dead == false){
								float tmpDamage = Mng_Controller.GetFinalDamage(Damage, enemies[j].enemyType);
								float tmp = tmpDamage * FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Fire_FullPower_DamageRate);
								enemies[j].OnDamage(tmp, transform.position, transform.rotation, true, false);

								if(enemies[j].IsAvailableUpCombo()){
									Mng_Score.instance.AddSATICombo(ComboIndex, enemies[j].GetScore());
								}
							}
						}
					}
					break;
				}
			}
		}
		//나이테 Power Shot 발동
		if(Mng_Controller.instance.OnSetAbilitySoundWave){
			// SATI power shots: type 1 fires on every death, types 3, 4 and 5 only on full-power
			// deaths, and type 0 is handled as a stun on hit.
			switch(Mng_Controller.SelectedSATIType.get()){
			case 1:
				PowerShot_SATI1 PowerShot = (PowerShot_SATI1)Resources.Load("Prefabs/40_Play/PowerShot/1", typeof(PowerShot_SATI1));
				int tmpMissileCount = CVPet.Set_SATI1_C_MissileCount;
				float initAngle = 0f;
				// Missiles are spread evenly around the circle. Eight missiles are 45° apart,
				// starting at 0°.
				float Angle = 360f/tmpMissileCount;
				for(int i = 0; i < tmpMissileCount; i++){
					PowerShot_SATI1 shot = (PowerShot_SATI1) Instantiate(PowerShot, transform.position, Quaternion.identity);
					if(shot != null){
						shot.Init(ComboIndex, CVPet.Set_SATI1_C_MissileSpeed);
						shot.SetDamage(Damage, CVPet.Set_SATI1_C_DamageRate);
						shot.CreateParticles();
						shot.transform.eulerAngles = new Vector3(0,0, initAngle + Angle*i);
					}
				}
				break;
			case 3:
				if(TmpOnFullPower){
					// The int Range excludes the maximum, so the seed count runs from MinGold up
					// to MaxGold − 1. The same count is both added as bonus and spawned.
					int randomSeedCount = Random.Range(CVPet.Set_SATI3_C_MinGold, CVPet.Set_SATI3_C_MaxGold);
					Mng_Score.instance.AddGoalBonusSeed(randomSeedCount);
					for(int i = 0; i < randomSeedCount; i++){
						Spawner_Enemies.instance.SpawnSeed(EatingItemType.Seed0, transform.position);
					}
				}
				break;
			case 4:
				if(TmpOnFullPower){
					PetSkill_Rock tmp = (PetSkill_Rock) Instantiate(Resources.Load("Prefabs/40_Play/Effects/PetSkill_Rock", typeof(PetSkill_Rock)), transform.position, Quaternion.identity);
					if(tmp != null){
						tmp.Init(ComboIndex, CVPet.Set_SATI4_C_IceRock_Size, Damage, CVPet.Set_SATI4_C_IceRock_MovingSpeed, CVPet.Set_SATI4_C_IceRock_Acceleration, CVPet.Set_SATI4_C_IceRock_IceTime, -1);
					}
				}
				break;
			case 5:
				if(TmpOnFullPower){
					PowerShot_SATI5 PowerShot5 = (PowerShot_SATI5)Resources.Load("Prefabs/40_Play/PowerShot/5", typeof(PowerShot_SATI5));
					int tmpShotCount = CVPet.Set_SATI5_C_Count;
	
					for(int i = 0; i < tmpShotCount;i++){
						PowerShot_SATI5 shot = (PowerShot_SATI5)Instantiate(PowerShot5, transform.position, Quaternion.identity);
						if(shot != null){
							// Each burst shot gets the wave's damage times the set's damage rate
							// as its maximum damage.
							float MaxDamage = Damage * CVPet.Set_SATI5_C_DamageRate;
							shot.SetAbilities(CVPet.Set_SATI5_C_AttackSpeed, CVPet.Set_SATI5_C_AttackRange, CVPet.Set_SATI5_C_Time);
							shot.Init(MaxDamage, transform.position, false);
						}
					}	
					Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot5", false);
				}
				break;
			}
		}
		// DestroyPath runs before cleanup so the combo slot is released even though the particles
		// live on briefly.
		DestroyPath();
		for(int i = 0; i < listParticles.Count; i++){
			if(listParticles[i] != null){
				listParticles[i].enableEmission = false;
				listParticles[i].transform.parent = null;
				// Each particle is detached and its emission stopped, then destroyed after its
				// start lifetime capped at 0.3 s. A lifetime of 1.2 gives 0.3, and 0.2 stays 0.2.
				float tmpTime = listParticles[i].startLifetime;
				listParticles[i].enableEmission = false;
				if(tmpTime > 0.3f)
					tmpTime = 0.3f;
				Destroy(listParticles[i].gameObject, tmpTime);
			}
		}
		listParticles.Clear();
		Destroy(gameObject);
	}
	void OnTriggerEnter(Collider other){
		// Only objects tagged Enemies that carry an EnemiesBaseAI and are not already dead count
		// as hits.
		if(other.CompareTag("Enemies")){
			if(other.GetComponent<EnemiesBaseAI>() != null){
				EnemiesBaseAI enemy = other.GetComponent<EnemiesBaseAI>();
				if(enemy != null && enemy.Dead == false){

					// This type-adjusted damage is used for the direct hit, the fire damage over
					// time and the golden-apple seed count.
					float FinalDamage = Mng_Controller.GetFinalDamage(Damage, enemy.enemyType);

					if(Mng_Controller.instance.pets.Count > 0){
						for(int i = 0; i < Mng_Controller.instance.pets.Count; i++){
							PetPlayAbilities Pet = Mng_Controller.instance.pets[i];
							int tmpLevel = Pet.GetSkillLevel();
							switch(Pet.Properties){
							case 0:
								break;
							case 1:

								// Ice pets slow the enemy on a normal shot and freeze it on a
								// full-power shot, both using the pet level's table values.
								if(OnFullPower == false)
									enemy.BeSlow(
										FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Ice_Normal_SlowRate),
										FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Ice_Normal_Duration));
								else
									enemy.BeIced(FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Ice_FullPower_SlowTime));
								break;
							case 2:
								break;
							case 3:
								// Fire adds damage over time equal to the final damage times the
								// level's bonus rate, credited to this shot's combo slot.
								enemy.BeDottedDamaged(ComboIndex, FinalDamage * FrequencyFunction.GetValueInArray(tmpLevel, 
						                      CVPet.Fire_Normal_BonusDamageRate), FrequencyFunction.GetValueInArray(tmpLevel, CVPet.Fire_Normal_Duration));
								break;
							}
						}
					}
					// Boost damage is flagged whenever the game manager's OnBot counter is
					// positive.
					bool OnBoostPower = false;
					if(GameManager.instance.OnBot.get() > 0)
						OnBoostPower = true;

					enemy.OnDamage(FinalDamage, LastPos, transform.rotation, OnBoostPower, false);

					#region 돌특성 발동
					// A Rock enemy that is not iced stops the wave. The wave dies without
					// full-power effects, though the hit is still scored below.
					if(enemy.enemyType == EnemiesType.Rock 
					   && enemy.specialState.IceMode == false){
						Die(false);
					}
					#endregion

					else if(enemy.enemyType == EnemiesType.GoldenAppleBig){
						// Seeds scale with damage and are truncated. Damage 37.5 at rate 0.2 drops
						// 7 seeds.
						int seedCount = (int)(FinalDamage * CVEnemies.BigGoldenApple_Damaged_SeedDropRate);
						
						Spawner_Enemies.instance.DropEatingItems(seedCount, EnemyCategory.Normal, enemy.transform.position);
					}
					// Alive is checked after OnDamage, so this branch splits surviving enemies
					// from ones the hit just killed.
					if(enemy.Dead == false){
						
						// A surviving non-boss enemy adds a zero-score step to the combo, and
						// bosses add nothing while alive.
						if(enemy.getCategory() != EnemyCategory.Boss)
							Mng_Score.instance.AddSATICombo(ComboIndex, 0);
						
						#region 적을 맞혔을 때
						if(Mng_Controller.instance.pets.Count > 0){
							for(int i = 0; i < Mng_Controller.instance.pets.Count; i++){
								PetPlayAbilities Pet = Mng_Controller.instance.pets[i];
								int tmpLevel = Pet.GetSkillLevel();
								switch(Pet.Properties){
								case 0:
									break;
								case 1:
									break;
								case 2:
									enemy.BeAddDamageRate(FrequencyFunction.GetValueInArray(tmpLevel, 
				                      						CVPet.Electricity_Normal_BonusDamageRate), FrequencyFunction.GetValueInArray(tmpLevel, 
				              							CVPet.Electricity_Normal_Duration));
									break;
								case 3:
									break;
								}
							}
							
							// The SATI type 0 stun sits inside the pet check, so it applies only
							// while at least one pet is present.
							if(Mng_Controller.instance.OnSetAbilitySoundWave){
								if(Mng_Controller.SelectedSATIType.get() == 0){
									enemy.BeStunned(CVPet.Set_SATI0_C_StunTime);
								}
							}
						}
						#endregion
						
					}else{	//적 사망시
						
						// Kills raise both the one-shot kill count and the combo, with the enemy's
						// score.
						ComboInOneShot.Add(1);
						
						Mng_Score.instance.AddSATICombo(ComboIndex, enemy.GetScore());
						
						bool OnSpecialKill = false;
						// Kills count as special for enemies with a danger alarm, Banana or
						// StarFruit, bosses and drop ships, and this choice selects the kill
						// effect.
						if(enemy.dangerAlarm != null)	OnSpecialKill = true;
						if(OnSpecialKill == false){
							switch(enemy.getCategory()){
							case EnemyCategory.Normal:
								if(enemy.enemyType == EnemiesType.Banana || enemy.enemyType == EnemiesType.StarFruit)
									OnSpecialKill = true;break;
							case EnemyCategory.Boss: OnSpecialKill = true;break;
							case EnemyCategory.DropShip: OnSpecialKill = true;break;
							}
						}																
						Mng_Effect.instance.CreateEffectShotEnemy(transform.position, 
						                                          transform.rotation, 
						                                          OnSpecialKill);
					}

				}
			}
		}else if(other.CompareTag("BlackHole")){
			BlackHallCollider BH = other.GetComponent<BlackHallCollider>();
			if(BH != null){
				// While the black hole's collider is active it takes the wave object, and only
				// this component and the path are removed, so no further movement or hits occur.
				if( BH.OnCollider ){
					BH.SuckObject(gameObject);
					DestroyPath();
					Destroy(this);
				}
			}
		}
	}
		
	#endregion
}
