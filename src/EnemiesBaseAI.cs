/*
 * Runs one fruit enemy from spawn to removal. Init sets its level from the current mission,
 * episode and stage, reads speed, life, damage and score from ability tables, builds its life bar,
 * layers its skeleton and can fade it in. While it lives, MoveToTargetPos, CheckDamagedState and
 * WaitInAttack advance movement, timed slow, damage-over-time, damage-boost, ice and stun, all
 * kept in specialState. OnDamage applies damage boosts and the watermelon shield, refreshes the
 * bar and HP-band animation, and on a kill hands out score, records and drops before calling Die.
 * Die clears every effect, decrements the shared wave counters once and, after the death
 * animation, OffActive hides the object for reuse or destroys golden fruit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemiesBaseAI : MonoBehaviour
{
    /// <summary>
    /// Created by Init only when null, from one of three prefabs chosen by category, and then kept
    /// across reuse. It stays hidden until the first damage.
    /// </summary>
    public UIProgressBar Prg_Life;
    /// <summary>
    /// Picks the category, golden status, sounds, defense rate, kill record and animation routing
    /// used throughout the class.
    /// </summary>
    public EnemiesType enemyType;
    /// <summary>
    /// Holds the ice and stun flags and end times, plus the lists of slow, damage-over-time and
    /// damage-boost entries and their icons. Die resets all of it.
    /// </summary>
    public SpecialState specialState = new SpecialState();
    /// <summary>
    /// Set by SetLevel and then used as the index for the speed, life, damage and score lookups.
    /// </summary>
    public SInt enemyLevel = new SInt();
    /// <summary>
    /// Written at the very end of Init from the score table. BeIgnoreScoreGold only sticks if it is
    /// called after Init, because Init would overwrite a zero set earlier.
    /// </summary>
    SInt enemyScore = new SInt();

    /// <summary>
    /// A counter rather than a flag. SetInvincible raises and lowers it, so two overlapping grants
    /// need two releases. OnDamage ignores hits while it is above zero.
    /// </summary>
    SInt Invincible = new SInt(); //무적 관련 변수 (어떤 스킬로 잠시 무적)
    public SkeletonEnemies skeletonEnemy;

    /// <summary>
    /// Non-null only while CheckDangerAlarm finds the enemy inside the danger radius. If it is
    /// still set when the enemy is killed, OnDamage adds the danger bonus.
    /// </summary>
    public Effect_DangerAlarm dangerAlarm;
    /// <summary>
    /// The ice-cube effect, attached to the skeleton by BeIced and hidden when the ice ends or the
    /// enemy dies.
    /// </summary>
    public Effect_EnemyIced enemyIced;

    /// <summary>
    /// Cached by Init. The movement, direction and off-screen methods use it, so they must not run
    /// before Init.
    /// </summary>
    protected Transform TfMy;

    //////////////////////////////////////////////

    public bool IsMoving = false;

    /// <summary>
    /// Once true, OnDamage, Die, AttackToEarth and the status methods return early. OnActive clears
    /// it on reuse.
    /// </summary>
    public bool Dead = false;

    /// <summary>
    /// Makes sure the enemy adds to Mng_Wave.CountOfEnemies at most once per life, and Die
    /// subtracts it at most once.
    /// </summary>
    bool IsCounted = false;

    /// <summary>
    /// The enemy moves only while this is negative. Init sets it from its argument, and OnActive
    /// and Die reset it to -1.
    /// </summary>
    public int StopIndex = -1;

    /// <summary>
    /// The speed after resolution scaling and before any slow. Every slow change is computed as a
    /// fraction of this value.
    /// </summary>
    public float OriginMovingSpeed = 0;    
    /// <summary>
    /// The current speed, equal to OriginMovingSpeed minus the strongest active slow fraction of
    /// it.
    /// </summary>
    public float MovingSpeed = 0;
    /// <summary>
    /// A unit vector with its z matched to the enemy, set by SetMovingDirection.
    /// </summary>
    public Vector3 MovingDirection;
    /// <summary>
    /// TotalLife is the full life from the ability table, or 0.001 for small golden fruit. Life is
    /// the current life and can drop below zero on the killing hit.
    /// </summary>
    [HideInInspector]
    public float TotalLife = 0;

    public float Life = 0;

    /// <summary>
    /// On reaching the earth, this is scaled by the defense rates for normal fruit. For golden
    /// fruit it is passed to the fever-time reduction instead.
    /// </summary>
    public float Damage = 0;

    //////////////////////////////////////////////

    bool IgnoreScore = false;
    /// <summary>
    /// Together with IgnoreScore, this is set by BeIgnoreScoreGold and reset to false in Die, so
    /// each reuse starts with score and gold enabled.
    /// </summary>
    bool IgnoreGold = false;

    /// <summary>
    /// The HP band last shown. -1 forces the next surviving hit to replay the idle, iced or stunned
    /// animation.
    /// </summary>
    int LastHPState = -1;

    /// <summary>
    /// The most recent shield effect created when a watermelon blocks a hit from below. Die ends
    /// and clears it.
    /// </summary>
    public SkeletonEffectParent TmpEffectWatermelonShield;

    //////////////////////////////////////////////

    public void OnActive(bool OnCollider)
    {
        // Resets the state a reused object may still carry from its last life before it is shown
        // again.
        Dead = false;

        Invincible.set(0);

        StopIndex = -1;

        RigidBodyZero();

        // Full tint with opaque alpha undoes the darkening that the fade-in applies.
        ChangeSkeletonRGBA(1.0f);

        // Middle spawns pass false, so the collider stays off until FadeInInCoroutine finishes
        // growing the enemy. OnDamage and the status methods reject hits while the collider is
        // off.
        if (collider != null && OnCollider)
        {
            collider.enabled = true;
        }

        gameObject.SetActive(true);
    }
    public void OffActive()
    {
		// Golden fruit is removed for good. Every other type is hidden and moved far away so Init
		// can bring it back.
		if (IsGoldenFruit())
        {
            Destroy(gameObject);
        }
        else
        {
            Invincible.set(0);

            transform.position = new Vector3(0, 5000.0f, 0);

            if (collider != null)
            {
                collider.enabled = false;
            }

            gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// The score is zeroed at once, but Init resets it later, so this must be called after Init.
    /// Die clears both flags again.
    /// </summary>
    public void BeIgnoreScoreGold(bool TmpScore, bool TmpGold = true)
    {
        IgnoreScore = TmpScore;
        if (IgnoreScore)
            enemyScore.set(0);

        IgnoreGold = TmpGold;
    }

    /// <summary>
    /// Table-driven level unless the enemy is a tutorial apple or the table returns a negative
    /// value. In those cases the spawn sheet's level is used.
    /// </summary>
    void SetLevel(int SheetLevel)
    {
        int TmpMissionLevel = GameManager.MissionLevel.get();
        int TmpEpisodeIndex = GameManager.EpisodeIndex.get();
        int TmpStageIndex = GameManager.StageIndex.get();

        int EnemLevel = -1;

        if (enemyType != EnemiesType.TutorialApple0
            && enemyType != EnemiesType.TutorialApple1
            && enemyType != EnemiesType.TutorialApple2)
        {
            // A negative result means the table has no entry for this mission, episode and stage,
            // and the fallback below takes over.
            EnemLevel = CVEnemiesLevel.GetLevelOfEnemies(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);
        }

        if (EnemLevel < 0)
        {
            EnemLevel = SheetLevel;
            FADebug.Log("SheetLevel : " + SheetLevel);
        }

        enemyLevel.set(EnemLevel);

        // The skin depends only on type, episode and stage, not on the chosen level.
        skeletonEnemy.SetSkin(enemyType, TmpEpisodeIndex, TmpStageIndex);
    }
    /// <summary>
    /// The order inside matters. SetLevel must come before SetAbilities, which fills MovingSpeed.
    /// The resolution scale is applied before OriginMovingSpeed is copied, so slow math and the
    /// fade-in use the scaled speed.
    /// </summary>
    public void Init(SpawnType spawnType, int SheetLevel, Vector3 SpawnPos, int TmpStopIndex = -1)
    {
        LastHPState = -1;

        SetLevel(SheetLevel);

        // Position and the cached transform are set before OnActive enables the object and before
        // any coroutine moves it.
        transform.position = SpawnPos;
        TfMy = transform;

        // Any other spawn type skips OnActive here.
        switch (spawnType)
        {
            case SpawnType.Normal:
                OnActive(true);
                break;
            case SpawnType.Middle:
                OnActive(false);
                break;
        }

        StopIndex = TmpStopIndex;

        /////////////////////
        //Rock빼고 카운트한다.

        Mng_Wave.ZLayer++;

        // Rocks never count toward the wave's enemy total. The IsCounted check keeps a repeated
        // Init from counting the same object twice.
        if (enemyType != EnemiesType.Rock
            && IsCounted == false)
        {
            Mng_Wave.CountOfEnemies++;

            if (getCategory() == EnemyCategory.Boss)
                Mng_Wave.CountOfBoss++;

            IsCounted = true;
        }
        /////////////////////

        ////////////////////////////////////

        float newLayerZ = (float)Mng_Wave.ZLayer * 0.1f;
        // The starting fraction of life and of the life bar. It stays 1 except for bosses, which
        // take the spawner's last boss health rate.
        float ApearSwayRate = 1.0f;

        switch (getCategory())
        {
            case EnemyCategory.Normal:
                // About a 15% chance to schedule one idle voice after a random delay drawn from
                // the per-type range. For example, Strawberry waits between 2 and 8 seconds.
                if (Random.Range(0.0f, 1.0f) < 0.15f)
                {
                    float TmpTime0 = 0;
                    float TmpTime1 = 0;

                    switch (enemyType)
                    {
                        case EnemiesType.Apple:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 10.0f;
                            break;
                        case EnemiesType.Orange:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 10.0f;
                            break;
                        case EnemiesType.Pineapple:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.Strawberry:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 8.0f;
                            break;
                        case EnemiesType.Watermelon:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.Banana:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
						case EnemiesType.Kiwano:
							TmpTime0 = 2.0f;
							TmpTime1 = 15.0f;
							break;
						case EnemiesType.StarFruit:
							TmpTime0 = 2.0f;
							TmpTime1 = 15.0f;
							break;
                        case EnemiesType.Peach:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 10.0f;
                            break;
                        case EnemiesType.Pear:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 10.0f;
                            break;
                        case EnemiesType.GoldenApple:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.GoldenOrange:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.GoldenPineapple:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.GoldenStrawberry:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
                        case EnemiesType.GoldenWatermelon:
                            TmpTime0 = 2.0f;
                            TmpTime1 = 15.0f;
                            break;
						case EnemiesType.AppleHard:
							TmpTime0 = 2.0f;
							TmpTime1 = 10.0f;
							break;
                    }//end switch(enemyType)

                    // Types not listed above leave both times at zero, so no idle voice is
                    // scheduled for them.
                    if (TmpTime0 > 0 && TmpTime1 > 0)
                        Invoke("PlayAudioIdle", Random.Range(TmpTime0, TmpTime1));
                }

                // The skeleton's local z comes from the shared ZLayer counter times 0.1, for
                // example 2.5 when ZLayer is 25. StarFruit adds 1000, bosses 500 and drop ships
                // 300, which puts these groups on separate depth bands.
                if (enemyType == EnemiesType.StarFruit)
                    newLayerZ += 1000.0f;

                break;

            case EnemyCategory.Boss:
                // A non-positive rate is treated as full health. For example, 0.4 gives a boss 40%
                // of TotalLife and a bar at 0.4.
                ApearSwayRate = Spawner_Enemies.instance.LastBossHealthRate;

                if (ApearSwayRate <= 0)
                    ApearSwayRate = 1.0f;

				newLayerZ += 500.0f;

                break;

            case EnemyCategory.DropShip:
				newLayerZ += 300.0f;

                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/AppearDropShip", false);

                break;
        }//end switch

        skeletonEnemy.gameObject.SetActive(true);

        // Fills MovingSpeed, TotalLife and Damage. The lines after it depend on those values.
        SetAbilities(enemyLevel.get());

        // For example, TotalLife 200 with a boss rate of 0.4 gives a starting Life of 80.
        Life = TotalLife * ApearSwayRate;

        MovingSpeed *= Mng_Resolution.ScreenRate;

        /////////////////////////


        OriginMovingSpeed = MovingSpeed;
        /////////////////////////

        if (Prg_Life == null)
        {
			// The bar prefab and its local offset depend on category. Normal enemies sit 30 units
			// below the centre and the others 65, with z -4.
			EnemyCategory tmpGori = getCategory();

			if (tmpGori == EnemyCategory.Normal)
			{
				Prg_Life = (UIProgressBar)Instantiate(Spawner_Enemies.instance.Prg_EnemyEnemies, transform.TransformPoint(0.0f, 0.0f, -1.0f), Quaternion.identity);
			}
			else if (tmpGori == EnemyCategory.DropShip)
            {
                Prg_Life = (UIProgressBar)Instantiate(Spawner_Enemies.instance.Prg_EnemyDropShip, transform.TransformPoint(0.0f, 0.0f, -1.0f), Quaternion.identity);
            }
            else
            {
				Prg_Life = (UIProgressBar)Instantiate(Spawner_Enemies.instance.Prg_EnemyBoss, transform.TransformPoint(0.0f, 0.0f, -1.0f), Quaternion.identity);
			}

			// Parenting the bar makes it follow the enemy. The local scale is then forced back to
			// one.
			Prg_Life.transform.parent = transform;
            Prg_Life.transform.localScale = Vector3.one;

			if (getCategory() == EnemyCategory.Normal)
			{
				Prg_Life.transform.localPosition = new Vector3(0.0f, -30.0f, -4.0f);
			}
			else
			{
				Prg_Life.transform.localPosition = new Vector3(0.0f, -65.0f, -4.0f);
			}
		}

		// The bar starts at the same fraction as Life and is hidden until OnDamage shows it.
		Prg_Life.Value = ApearSwayRate;
        Prg_Life.gameObject.SetActive(false);

        /////////////////////////

        if (skeletonEnemy != null)
        {
            // Reparents the skeleton and applies the depth band worked out above. Banana is drawn
            // at 80% scale.
            skeletonEnemy.transform.parent = transform;
            skeletonEnemy.transform.localPosition = new Vector3(0, 0, newLayerZ);
        
            if (enemyType == EnemiesType.Banana)
            {
                skeletonEnemy.transform.localScale = Vector3.one * 0.8f;
            }
        }

        /////////////////////////
        
        CheckSpecialState();

        /////////////////////////

        InitListener();

        /////////////////////////

        if (spawnType == SpawnType.Middle)
        {
            // Only Middle spawns fade in. Their collider stays off until the fade ends.
            StartCoroutine(FadeInInCoroutine());
        }

        /////////////////////////

        enemyScore.set(CVEnemiesAbilities.GetEnemyScore(GameManager.MissionLevel.get(), enemyType, enemyLevel.get()));
    }

    /// <summary>
    /// Grows the skeleton from the starting size to full size while brightening it and sliding the
    /// enemy downward. It then restores full colour, turns on the collider and undoes the temporary
    /// +1000 z offset. It stops early if the enemy dies.
    /// </summary>
    IEnumerator FadeInInCoroutine()
    {
        // Moves the skeleton 1000 further in z for the length of the fade. Both exits of the loop
        // reach the matching -1000 below.
        skeletonEnemy.transform.localPosition = new Vector3(0, 0, skeletonEnemy.transform.localPosition.z + 1000);

        // Types without their own case use the apple appear time.
        float AppearTime = CVEnemies.EnemiesAppearTime_Apple;
        switch (enemyType)
        {
            case EnemiesType.Apple:
			case EnemiesType.AppleHard:
                AppearTime = CVEnemies.EnemiesAppearTime_Apple;
                break;
            case EnemiesType.Strawberry:
                AppearTime = CVEnemies.EnemiesAppearTime_Strawberry;
                break;
            case EnemiesType.Pineapple:
                AppearTime = CVEnemies.EnemiesAppearTime_Pineapple;
                break;
            case EnemiesType.Watermelon:
                AppearTime = CVEnemies.EnemiesAppearTime_Watermelon;
                break;
            case EnemiesType.Peach:
                AppearTime = CVEnemies.EnemiesAppearTime_Peach;
                break;
            case EnemiesType.Pear:
                AppearTime = CVEnemies.EnemiesAppearTime_Pear;
                break;
        }//end switch

        float TmpSize = CVEnemies.EnemiesAppearStartingSizeRate;
        // A rate chosen so the size reaches 1 in AppearTime seconds at time scale 1. For example,
        // a start of 0.5 and a time of 1 gives 0.5 per second.
        float EnlargingSpeed = (1.0f - TmpSize) / AppearTime;

        float TmpColor = CVEnemies.EnemiesAppearStartingColorRate;
        float ColorSpeed = (CVEnemies.EnemiesAppearFinalColorRate - TmpColor) / AppearTime;

        // A non-positive rate would never reach full size and would loop forever, so it is
        // replaced with 1 per second.
        if (EnlargingSpeed <= 0)
        {
            EnlargingSpeed = 1.0f;
        }

        // Starts fully dark. The colour then climbs toward the final colour rate at the same pace
        // as the size.
        ChangeSkeletonRGBA(0.0f);

        /////////////////////////////
        float AppearDownSpeed = OriginMovingSpeed;
        // The downward drift is a per-type fraction of the walking speed. Unlisted types drift at
        // the full OriginMovingSpeed.
        switch (enemyType)
        {
            case EnemiesType.Apple:
			case EnemiesType.AppleHard:
				AppearDownSpeed *= CVEnemies.AppearDownSpeed_Apple;
                break;
            case EnemiesType.Strawberry:
                AppearDownSpeed *= CVEnemies.AppearDownSpeed_Strawberry;
                break;
            case EnemiesType.Pineapple:
                AppearDownSpeed *= CVEnemies.AppearDownSpeed_Pineapple;
                break;
            case EnemiesType.Watermelon:
                AppearDownSpeed *= CVEnemies.AppearDownSpeed_Watermelon;
                break;
            case EnemiesType.Peach:
                AppearDownSpeed *= CVEnemies.AppearDownSpeed_Peach;
                break;
            case EnemiesType.Pear:
                AppearDownSpeed *= CVEnemies.AppearDownSpeed_Pear;
                break;
        }//end switch

        // Each step is scaled by deltaTime and the game's own time scale, so pausing the game
        // timer also pauses the fade.
        while (true)
        {
            //////////////
            //크기
            TmpSize += EnlargingSpeed * Time.deltaTime * Mng_Timer.TimeScale;
            skeletonEnemy.transform.localScale = TmpSize * Vector3.one;
            //////////////

            //////////////
            //색상
            TmpColor += ColorSpeed * Time.deltaTime * Mng_Timer.TimeScale;
            ChangeSkeletonRGBA(TmpColor);
            //////////////

            //////////////
            //위치
            TfMy.Translate(Vector3.down * Time.deltaTime * Mng_Timer.TimeScale * AppearDownSpeed, Space.World);
            //////////////

            if (TmpSize >= 1.0f)
            {
                ChangeSkeletonRGBA(1.0f);

                skeletonEnemy.transform.localScale = Vector3.one;

				if (collider != null)
				{
					collider.enabled = true;
				}

                break;
            }

            // Stops the fade if the enemy is killed mid-fade. The z offset is still undone after
            // the loop.
            if (Dead == true)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }//end while

        skeletonEnemy.transform.localPosition = new Vector3(0, 0, skeletonEnemy.transform.localPosition.z - 1000);
    }

    /// <summary>
    /// Sets R, G and B to the same value, with 0 black and 1 the normal tint, and keeps alpha at 1.
    /// Any exception from a missing skeleton is swallowed.
    /// </summary>
    void ChangeSkeletonRGBA(float TmpValue)
    {
        try
        {
            if (skeletonEnemy.anim.skeleton != null)
            {
                skeletonEnemy.anim.skeleton.R = TmpValue;
                skeletonEnemy.anim.skeleton.G = TmpValue;
                skeletonEnemy.anim.skeleton.B = TmpValue;
                skeletonEnemy.anim.skeleton.A = 1.0f;
            }
        }
        catch
        {
        }
    }

    /////////////////////////////////////////////

    public virtual void InitListener()
    {

    }

    /////////////////////////////////////////////

    void PlayAudioIdle()
    {
        // Scheduled by name through Invoke from Init.
        Mng_AudioVoice.instance.PlayEnemiesIdle(enemyType);
    }

    /////////////////////////////////////////////

    public void CheckSpecialState()
    {
        // Walking resumes only when neither ice nor stun holds the enemy. EscapeIcedMode and
        // EscapeStunnedMode both call this.
        if (specialState.IceMode == false && specialState.StunMode == false)
        {
            BeMoving();
        }
    }

    public void CheckDamagedState()
    {
        /////////////////////////////////////////////
        //슬로우정보
        if (specialState.arraySlow.Count > 0)
        {
            for (int i = 0; i < specialState.arraySlow.Count; i++)
            {
                // 끝났으면,
                if (Mng_Timer.PlayTime > specialState.arraySlow[i].EndTime)
                {
                    ////////////////////////////////////
                    float TmpRate = specialState.arraySlow[i].SlowRate;

                    // Computed while the expired entry is still in the list, so an entry tied for
                    // strongest still counts as the active one.
                    float MaxSlowRate = GetMaxSlowRate();
                    if (TmpRate >= MaxSlowRate)
                        MovingSpeed += OriginMovingSpeed * TmpRate;

                    specialState.arraySlow.RemoveAt(i);
                    ////////////////////////////////////

                    if (specialState.arraySlow.Count <= 0)
                    {
                        if (specialState.TmpSlow != null)
                        {
                            specialState.TmpSlow.Hide();
							specialState.TmpSlow = null;
                        }
                    }
                    else if (TmpRate >= MaxSlowRate)
                    {
                        MaxSlowRate = GetMaxSlowRate();
                        MovingSpeed -= OriginMovingSpeed * MaxSlowRate;
                    }

                    ////////////////////////////////////
                    break;
                    ////////////////////////////////////
                }
                ////////////////////////////////////
            }
        }
        /////////////////////////////////////////////
        //도트뎀 정보
        if (specialState.arrayDottedDamaged.Count > 0)
        {
            for (int i = 0; i < specialState.arrayDottedDamaged.Count; i++)
            {
                // 끝났으면,
                if (Mng_Timer.PlayTime > specialState.arrayDottedDamaged[i].EndTime)
                {
                    Mng_Score.instance.DestroySATICombo(specialState.arrayDottedDamaged[i].ComboIndex);

                    specialState.arrayDottedDamaged.RemoveAt(i);

                    if (specialState.arrayDottedDamaged.Count <= 0
                        && specialState.TmpDottedDamaged != null)
					{
						specialState.TmpDottedDamaged.Hide();
						specialState.TmpDottedDamaged = null;
					}

					break;
                }
                else
                {
                    // Scaled by deltaTime, so this branch applies the intended total only when the
                    // method runs once per frame.
                    float DamageRate = (specialState.arrayDottedDamaged[i].Damage * Time.deltaTime * Mng_Timer.TimeScale);
                    
                    // Credits the combo before the hit, because OnDamage may kill the enemy and
                    // Die then destroys the combo.
                    if (DamageRate >= Life)
                    { 
                        //도트 뎀에 의한 처치일 경우 안죽은 것으로 판정됨으로 미리 크레딧 지급
                        Mng_Score.instance.AddSATICombo(specialState.arrayDottedDamaged[i].ComboIndex, GetScore());
                    }
					// Marked as damage-over-time and shield-ignoring, so there is no watermelon
					// block, no hit effect and no OnDamageListener.
					OnDamage(DamageRate, transform.position, Quaternion.identity, true, true);
                }
            }
        }
        /////////////////////////////////////////////
        //데미지증가 정보
        if (specialState.arrayAddDamage.Count > 0)
        {
            for (int i = 0; i < specialState.arrayAddDamage.Count; i++)
            {
                // 끝났으면,
                if (Mng_Timer.PlayTime > specialState.arrayAddDamage[i].EndTime)
                {
                    specialState.arrayAddDamage.RemoveAt(i);

                    if (specialState.arrayAddDamage.Count <= 0
                        && specialState.TmpAddDamage != null)
					{
						specialState.TmpAddDamage.Hide();
						specialState.TmpAddDamage = null;
					}

					break;
                }
            }
        }
        /////////////////////////////////////////////
    }

	/// <summary>
	/// Flattens the target onto the enemy's own z before normalising, so movement stays in one
	/// depth plane.
	/// </summary>
	public void SetMovingDirection(Vector3 TmpTargetPos)
	{
		TmpTargetPos.z = TfMy.position.z;
		MovingDirection = TmpTargetPos - TfMy.position;
		MovingDirection.Normalize();
	}

    public void MoveToTargetPos()
    {
        // No movement while speed is zero or below, for example under a full slow of 1.0, or while
        // StopIndex holds the enemy.
        if (MovingSpeed > 0 && StopIndex < 0)
        {
            TfMy.Translate(MovingDirection * Time.deltaTime * MovingSpeed * Mng_Timer.TimeScale, Space.World);

            CheckDangerAlarm();
        }
    }
    /// <summary>
    /// The same as the plain overload, but the step and the zero-speed check are multiplied by the
    /// given rate.
    /// </summary>
    public void MoveToTargetPos(float TmpSpeedRate)
    {
        if (MovingSpeed*TmpSpeedRate > 0 && StopIndex < 0)
        {
            TfMy.Translate(MovingDirection * Time.deltaTime * MovingSpeed* TmpSpeedRate * Mng_Timer.TimeScale, Space.World);

            CheckDangerAlarm();
        }
    }

    /// <summary>
    /// Shows one alarm when inside the danger radius and hides it when outside. The alarm floats 75
    /// units times the screen rate above the enemy at z 100, parented so it follows.
    /// </summary>
    public void CheckDangerAlarm()
    {
        if (IsDangerArea())
        {
            if (dangerAlarm == null)
            {
                dangerAlarm = Mng_Effect.instance.GetPooledEffectEffectDangerAlram();

                Vector3 TmpDangerAlarmPos = transform.position + new Vector3(0, 75.0f * Mng_Resolution.ScreenRate, 0);
                TmpDangerAlarmPos.z = 100.0f;

                dangerAlarm.transform.position = TmpDangerAlarmPos;
                dangerAlarm.transform.parent = transform;

                dangerAlarm.Appear();
            }

        }
        else
        {
            if (dangerAlarm != null)
            {
                dangerAlarm.Hide();
                dangerAlarm = null;
            }
        }
    }
	/// <summary>
	/// Kills the enemy with no death-animation delay when Mng_Resolution reports its x is
	/// off-screen for the given rate.
	/// </summary>
	protected void CheckOut(float ScreenRate)
	{
		if(Mng_Resolution.CheckOut(TfMy.position.x, ScreenRate))
			Die(0);	
	}
    
    /////////////////////////////////////////////

    public void WaitInAttack()
    {
        // Ice has two phases. It stays Iced until its end time, then ShakingIce for one more
        // second, then it breaks.
        if (specialState.IceMode == true)
        {
            if(specialState.iceState == IceState.Iced)
            {
                if (Mng_Timer.PlayTime > specialState.TmpTimeOfIce)
                {
                    //일정한 시간이 지나면 떨리면서 곧 풀러난다는 신호.
                    specialState.iceState = IceState.ShakingIce;
                    specialState.TmpTimeOfIce = Mng_Timer.PlayTime + 1.0f;
                }
            }
            else
            {
                //떨리도록 세팅되었을 때는 떨리고, 시간이 소진되면 자연히 풀리도록~ 
                if (skeletonEnemy != null)
					skeletonEnemy.transform.localPosition = specialState.OriginPosOfIced + new Vector3(Mathf.PingPong(Time.time * 300.0f, 10.0f), 0, 0);

                if (Mng_Timer.PlayTime > specialState.TmpTimeOfIce)
                {
                    // A natural escape, not an attack, so the small ice-break effect and escape
                    // sound play.
                    EscapeIcedMode(false);
                }
            }
        }

        /////////////////////////////////////////////

        if (specialState.StunMode == true
            && Mng_Timer.PlayTime > specialState.TmpTimeOfStun)
        {
            EscapeStunnedMode();
        }
    }
    /// <summary>
    /// Called when the enemy reaches the earth. It damages the earth, or for golden fruit cuts
    /// fever time, shakes the camera, plays the hit effect and removes the enemy at once.
    /// </summary>
    public void AttackToEarth()
    {
        if (Dead == true)
            return;
        
        //////////////////////////

		if (!IsGoldenFruit())
		{
			// Adds the global defense rate to a per-type rate. For example, 0.1 plus 0.2 with
			// Damage 0.5 gives earth damage 0.35, shown as "-35".
			float TmpDefensePoint = 0.0f;

            // Only a positive global rate is added. Per-type rates are added as they are.
            if (Mng_PlayValues.instance.DefensiveRate_All > 0.0f)
                TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_All;

            switch (enemyType)
			{
				case EnemiesType.Apple:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Apple;
					break;
                case EnemiesType.AppleHard:
                    TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_AppleHard;
                    break;
                case EnemiesType.Orange:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Orange;
					break;
				case EnemiesType.Strawberry:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Strawberry;
					break;
				case EnemiesType.Pineapple:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Pineapple;
					break;
				case EnemiesType.Watermelon:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Watermelon;
					break;
				case EnemiesType.Peach:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Peach;
					break;
				case EnemiesType.Pear:
					TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Peach;
					break;
                case EnemiesType.Banana:
                    TmpDefensePoint += Mng_PlayValues.instance.DefensiveRate_Banana;

                    break;
			}
            // A total defense of 1 or more gives zero or negative damage.
            float TmpDamage = (1.0f - TmpDefensePoint) * Damage;
            Mng_Earth.instance.OnDamage(TmpDamage);

			// The text shows damage multiplied by 100 and rounded with no decimals.
			TextDamage TmpTextFront = (TextDamage)Instantiate(Resources.Load("Prefabs/40_Play/Text/TextDamage", typeof(TextDamage)), transform.position, Quaternion.identity);

			if (TmpTextFront != null)
			{
				TmpTextFront.Init("-" + (TmpDamage * 100.0f).ToString("N0"));
			}
		}
		else
		{
			// Golden fruit never hurt the earth. Their Damage value is passed as the amount of
			// fever time to remove.
			Mng_Wave tmpManager = FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
			if (tmpManager != null)
			{
				tmpManager.DecreaseFeverTime(Damage);
			}
		}

        /////////////////////////

        //지구의 중앙부근까지 가면 헤당 적은 사라지며 지구는 손상을 입게 된다.
        ShakeCamera tmpShakeCamera;

        tmpShakeCamera = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;
        if (tmpShakeCamera != null)
        {
            tmpShakeCamera.SetOption(4.0f, 20.0f);
            tmpShakeCamera.StartShake(1.0f);
        }

        //### 적이 지구에 닿으면 이펙트 생성
        Mng_Effect.instance.CreateEffectHitEarth(transform.position);
		
		// With a zero animation time, Die's coroutine calls OffActive during this same call.
		Die(0);
    }
    
    /// <summary>
    /// Adds or removes one grant. Releasing more than was granted is clamped back to zero, so an
    /// extra release cannot stack future grants.
    /// </summary>
    public void SetInvincible(bool state)
    {
        if (state == true)
        {
            Invincible.Add(1);
        }
        else
        {
            Invincible.Add(-1);

            if (Invincible.get() < 0)
            {
                Invincible.set(0);
            }
        }
    }

    protected void RigidBodyZero()
    {
        if (rigidbody != null)
        {
            rigidbody.velocity = Vector3.zero;
        }
    }

    public void OnDamage(float TmpDamage, Vector3 other_Pos, Quaternion other_Rot, bool IgnoreWatermelonShield = false, bool DotDamage = false)
    {
        // Velocity is zeroed even for hits that are about to be rejected.
        RigidBodyZero();

        if (Dead == true)
        {
            return;
        }

        //##########################
        if (Invincible.get() > 0)
        {
            return;
        }

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }

        //##########################

        bool IsNotShield = true;

        //////////////////////////////////////////////

        if (specialState.arrayAddDamage.Count > 0)
        {
            TmpDamage *= (1.0f + GetAccumulatedDamageRate());
        }
        //////////////////////////////////////////////

        //////////////////////////////////////////////
        //--------------------------------------------//
        //수박 방어도

        if (DotDamage == false && IgnoreWatermelonShield == false)
        {
            // A watermelon blocks direct hits from more than 10 units times the screen rate below
            // its centre. The shield is drawn on the left or right side when the hit is more than
            // 25 units times the screen rate off to that side, and at the bottom otherwise.
            if (enemyType == EnemiesType.Watermelon)
            {
                if (other_Pos.y < transform.position.y - 10.0f * Mng_Resolution.ScreenRate)
                {
                    ShieldDirection TmpDirection = ShieldDirection.Bottom;
                    if(Mathf.Abs(transform.position.x - other_Pos.x) > 25.0f * Mng_Resolution.ScreenRate)
                    { 
                        if (transform.position.x < other_Pos.x)
                        {
                            TmpDirection = ShieldDirection.Right;
                        }
                        else
                        {
                            TmpDirection = ShieldDirection.Left;
                        }
                    }
                    //##########################

                    TmpEffectWatermelonShield = Mng_Effect.instance.CreateEffectShield(transform, TmpDirection);

                    // Blocked hits still do reduced damage, scaled by the defence rate, and skip
                    // the normal hit effect.
                    TmpDamage *= CVEnemies.Watermelon_DefenceRate;
                    Mng_Audios.instance.OneShotAudio("Sounds/Voice/Enemies/Watermelon/Shield0", true);
                    IsNotShield = false;
                }
            }
        }
        //--------------------------------------------//
        //////////////////////////////////////////////

        /////////////////////////

        Life -= TmpDamage;


        // The bar appears on the first damage and tracks Life over TotalLife.
        if (Prg_Life != null)
        {
            if (Prg_Life.gameObject.activeInHierarchy == false)
            {
                Prg_Life.gameObject.SetActive(true);
            }

            Prg_Life.Value = Life / TotalLife;
        }

        // Runs after Life is reduced, so the effect can tell a surviving hit from a killing one.
        if (IsNotShield)
            CreateDamagedEffect(other_Pos, other_Rot, DotDamage);

        // Kill bookkeeping. It counts the kill, adds this enemy's score and has about a 15% chance
        // of a death voice.
        if(Life <= 0)
        {
            Mng_Score.instance.CountKillEnemies.Add(1);
            Mng_Score.instance.AddDestroyScore(GetScore(), enemyType);

            if (Random.Range(0.0f, 1.0f) < 0.15f)
            {
                Mng_AudioVoice.instance.PlayEnemiesDie(enemyType);
            }
        }

        /////////////////////////

        // death

        if (Life <= 0)
        {
            //////////////////////////////////////////////
            if (getCategory() == EnemyCategory.Boss)
            {
                if (specialState.IceMode)
                {
                    EscapeIcedMode(true);
                }
            }

            float tmpAnimEndTime = 0.0f;

            // A non-boss killed while frozen shatters its ice instead of animating. The delay
            // stays 0, so it vanishes at once.
            if (specialState.IceMode == false)
            {
                if (skeletonEnemy != null)
                {
                    PlayAnim_Die();

					tmpAnimEndTime = skeletonEnemy.GetAnimEndTime();
				}
            }
            else
            {
                EffectDestroyIceCube(true);
            }

            //------------------------

            if(enemyType == EnemiesType.StarFruit)
            {
                EatingItemType TmpEatingItemType = CVGoldExp.GetItemType(GameManager.MissionLevel.get(), GameManager.EpisodeIndex.get(), GameManager.StageIndex.get());
                Spawner_Enemies.instance.SpawnRandomItem(TmpEatingItemType, transform.position);
                Mng_Score.instance.CountKillStarFruit.Add(1);   //별모양 제거 확인용 추가
            }

			//------------------------
			if (!IgnoreGold)
			{
                // Bosses never drop gold. Others drop the number of seeds the score manager
                // reports as lacking, with a minimum of one, after half the death animation.
                if(getCategory() != EnemyCategory.Boss)
                {
                    int tmpLacking = Mng_Score.instance.GetLackingSpawnedSeed();

                    if (tmpLacking <= 0)
                        tmpLacking = 1;
                    
					Spawner_Enemies.instance.DropEatingItems(tmpLacking, getCategory(), transform, tmpAnimEndTime * 0.5f);
                }
            }
            //------------------------
            
            AddKillCount();

            // An active danger alarm at the moment of death gives a bonus effect and sound, and
            // adds to the score unless score is ignored.
            if (dangerAlarm != null)
            {
                if (IgnoreScore == false)
                {
                    Mng_Score.instance.AddDangerCount(transform.position, GetScore());
                }

				Mng_Effect.instance.CreateEffectDangerousJuice(transform.position);
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Danger_bonus", false);
			}

            // Die waits out the death animation before hiding the enemy.
            Die(tmpAnimEndTime);
        }
        else
        {
            // Animation is replayed only when the HP band changes, in the variant for the current
            // ice or stun state.
            int HpState = GetHPState();
            if (LastHPState != HpState)
            {
                if (specialState.IceMode)
                {
                    PlayAnim_Iced(HpState);
                }
                else if (specialState.StunMode)
                {
                    PlayAnim_Stunned(HpState);
                }
                else
                {
                    PlayAnim_Idle(HpState);
                }
            }
            LastHPState = HpState;

            // Damage-over-time ticks never reach the subclass damage hook.
            if (DotDamage == false)
                OnDamageListener();
        }
    }
    
    public bool IsDangerArea()
    {
        // True while the enemy is closer to the earth's centre than the danger distance.
        if (Vector3.Distance(transform.position, Mng_Earth.Tf_CenterOfEarth.position) < Mng_Earth.instance.GetDangerPointDistance())
        {
            return true;
        }
        return false;
    }
    protected virtual void OnDamageListener()
    {
        
    }

    /// <summary>
    /// Runs once per life. It turns off hits, releases the wave count, clears every status effect
    /// and its icon or effect, resets the ignore flags, runs the subclass hook, and then hides the
    /// enemy after AnimTime seconds.
    /// </summary>
    public void Die(float AnimTime)
    {
        if (Dead == true)
        {
            return;
        }

		Dead = true;

        collider.enabled = false;

        //Enemy가 죽었을 때 카운트에서 뺀다.
        if (IsCounted == true)
        {
            // IsCounted is cleared here, so a later Init on the reused object counts it again.
            Mng_Wave.DecreaseCountOfEnemies();
            IsCounted = false;
        }
        StopIndex = -1;

        //////////////////////////////////
        if (Prg_Life != null)
        {
            Prg_Life.gameObject.SetActive(false);
        }
        /////////////////////////////////

        /////////////////////////////////
        specialState.IceMode = false;
        // Clearing the flags before the effects means no later status check treats the dead enemy
        // as frozen or stunned.
        specialState.StunMode = false;

        if (specialState.TmpStunStar != null)
        {            
            Destroy(specialState.TmpStunStar);            
        }
                
        specialState.arraySlow.Clear();
        if (specialState.TmpSlow != null)
        {
            specialState.TmpSlow.Hide();
            specialState.TmpSlow = null;
        }

        // Closes each damage-over-time combo before its entry is dropped, so no combo is left open
        // after death.
        for (int i = 0; i < specialState.arrayDottedDamaged.Count; i++)
        { 
            Mng_Score.instance.DestroySATICombo(specialState.arrayDottedDamaged[i].ComboIndex);
        }
        specialState.arrayDottedDamaged.Clear();        
        if (specialState.TmpDottedDamaged != null)
        {
            specialState.TmpDottedDamaged.Hide();
            specialState.TmpDottedDamaged = null;
        }
        
        specialState.arrayAddDamage.Clear();
        if (specialState.TmpAddDamage != null)
        {
            specialState.TmpAddDamage.Hide();
            specialState.TmpAddDamage = null;
        }

        if (dangerAlarm != null)
        {
            dangerAlarm.Hide();
            dangerAlarm = null;
        }

        if (enemyIced != null)
        {
            enemyIced.Hide();
            enemyIced = null;
        }
        /////////////////////////////////


        IgnoreGold = false;
        IgnoreScore = false;

        if (TmpEffectWatermelonShield != null)
        {
            TmpEffectWatermelonShield.Die();
            TmpEffectWatermelonShield = null;
        }

        // Subclasses clean up here, after the base state is reset and before the hide is
        // scheduled.
        DieListener();

        StartCoroutine(DieInCoroutine(AnimTime));
    }

    IEnumerator DieInCoroutine(float AnimTime)
    {
        // A zero delay skips the wait entirely, so OffActive runs within the StartCoroutine call.
        if (AnimTime > 0)
        {
            yield return new WaitForSeconds(AnimTime);
        }

        OffActive();
    }

    public virtual void DieListener()
    {

    }

    protected void AddKillCount()
    {
        // Increments one lifetime record per type. Types not listed, such as Rock, add nothing.
        switch (enemyType)
        {
            case EnemiesType.Apple:
                Mng_Score.instance.records.KillCount_Apple++;
                break;
            case EnemiesType.Orange:
                Mng_Score.instance.records.KillCount_Orange++;
                break;
            case EnemiesType.Pineapple:
                Mng_Score.instance.records.KillCount_Pineapple++;
                break;
            case EnemiesType.Strawberry:
                Mng_Score.instance.records.KillCount_Strawberry++;
                break;
            case EnemiesType.Watermelon:
                Mng_Score.instance.records.KillCount_Watermelon++;
                break;
            case EnemiesType.Peach:
                Mng_Score.instance.records.KillCount_Peach++;
                break;
            case EnemiesType.Pear:
                Mng_Score.instance.records.KillCount_Pear++;
                break;
            case EnemiesType.Banana:
                Mng_Score.instance.records.KillCount_Banana++;
                break;
			case EnemiesType.Kiwano:
				Mng_Score.instance.records.KillCount_Kiwano++;
				break;
			case EnemiesType.AppleHard:
                Mng_Score.instance.records.KillCount_AppleHard++;
                break;
			case EnemiesType.StarFruit:
				Mng_Score.instance.records.KillCount_StarFruit++;
				break;
            case EnemiesType.GoldenApple:
				Mng_Score.instance.records.KillCount_GoldenApple++;
				break;
			case EnemiesType.GoldenOrange:
				Mng_Score.instance.records.KillCount_GoldenApple++;
				break;
			case EnemiesType.GoldenPineapple:
				Mng_Score.instance.records.KillCount_GoldenApple++;
				break;
			case EnemiesType.GoldenStrawberry:
				Mng_Score.instance.records.KillCount_GoldenApple++;
				break;
			case EnemiesType.GoldenWatermelon:
				Mng_Score.instance.records.KillCount_GoldenApple++;
				break;
			case EnemiesType.GoldenAppleBig:
                Mng_Score.instance.records.KillCount_GoldenAppleBig++;
                break;
            case EnemiesType.TutorialApple0:
                Mng_Score.instance.records.KillCount_TutorialApple0++;
                break;
            case EnemiesType.TutorialApple1:
                Mng_Score.instance.records.KillCount_Apple++;
                break;
            case EnemiesType.TutorialApple2:
                Mng_Score.instance.records.KillCount_AppleHard++;
                break;
            case EnemiesType.BossApple:
                Mng_Score.instance.records.KillCount_Boss_Apple++;
                break;
            case EnemiesType.BossOrange:
                Mng_Score.instance.records.KillCount_Boss_Orange++;
                break;
            case EnemiesType.BossPineapple:
                Mng_Score.instance.records.KillCount_Boss_Pineapple++;
                break;
            case EnemiesType.BossStrawberry:
                Mng_Score.instance.records.KillCount_Boss_Strawberry++;
                break;
            case EnemiesType.BossWatermelon:
                Mng_Score.instance.records.KillCount_Boss_Watermelon++;
                break;
            case EnemiesType.BossAppleHard:
                Mng_Score.instance.records.KillCount_Boss_AppleHard++;
                break;
            case EnemiesType.BossPear:
                Mng_Score.instance.records.KillCount_Boss_Pear++;
                break;
            case EnemiesType.DropShipApple:
                Mng_Score.instance.records.KillCount_DropShip_Apple++;
                break;
            case EnemiesType.DropShipOrange:
                Mng_Score.instance.records.KillCount_DropShip_Orange++;
                break;
            case EnemiesType.DropShipPineapple:
                Mng_Score.instance.records.KillCount_DropShip_Pineapple++;
                break;
            case EnemiesType.DropShipStrawberry:
                Mng_Score.instance.records.KillCount_DropShip_Strawberry++;
                break;
            case EnemiesType.DropShipWatermelon:
                Mng_Score.instance.records.KillCount_DropShip_Watermelon++;
                break;
        }
    }
    

    /////////////////////////////////////////////
    // Reaction to environment by AI

    public void BeMoving()
    {
        // Sets the walking flag and plays idle for the current HP band, passing -1 so the band is
        // computed. A dead enemy is ignored.
        if (Dead == true)
        {
            return;
        }

        IsMoving = true;
        PlayAnim_Idle(-1);
    }

	public void BeSlow(float TmpRate, float TmpTime)
	{
        // Slows only apply during play to a live enemy whose collider is on.
        if (GameManager.gameState != GameState.Play)
        {
            return;
        }

        if (Dead == true)
		{
			return;
		}

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }
        ///////////////////////
        //
        if (specialState.arraySlow.Count == 0 && specialState.TmpSlow == null)
		{
            float TmpScale = 1.0f;
            float TmpOffsetY = 0.0f;
            switch (getCategory())
            {
                case EnemyCategory.Normal:
                    TmpScale = 1.0f;
                    TmpOffsetY = 0.0f;
                    break;
                case EnemyCategory.DropShip:
                    TmpScale = 2.0f;
                    TmpOffsetY = 0.0f;
                    break;
                case EnemyCategory.Boss:
                    TmpScale = 2.0f;
                    TmpOffsetY = 0.0f;
                    break;
            }
            specialState.TmpSlow = Mng_Effect.instance.GetEnemyState(transform, Mng_Effect.EffectEnemyState.Slow, TmpScale, TmpOffsetY);        
        }

        /////////////////////////

        float MaxSlowRate = GetMaxSlowRate();
        // Only a stronger slow changes the speed. The previous strongest amount is restored before
        // the new one is applied. A weaker or equal slow is still stored so it can take over when
        // the stronger one expires.
        if (TmpRate > MaxSlowRate)
        {
            if (MaxSlowRate > 0)
                MovingSpeed += OriginMovingSpeed * MaxSlowRate;

            MovingSpeed -= OriginMovingSpeed * TmpRate;
        }

		// The end time is read against the game's play timer, which CheckDamagedState compares
		// later.
		StateSlow TmpSpecialSlow = new StateSlow();

        TmpSpecialSlow.SlowRate = TmpRate;
        TmpSpecialSlow.EndTime = Mng_Timer.PlayTime + TmpTime;

		specialState.arraySlow.Add(TmpSpecialSlow);

        BeSlowListener();
    }
    /// <summary>
    /// Returns the largest slow rate in the list, or 0 when it is empty.
    /// </summary>
    float GetMaxSlowRate()
    {
        float TmpMax = 0.0f;

        for (int i = 0; i < specialState.arraySlow.Count; i++)
        {
            if (TmpMax < specialState.arraySlow[i].SlowRate)
            {
                TmpMax = specialState.arraySlow[i].SlowRate;
            }
        }

        return TmpMax;
    }
    protected virtual void BeSlowListener()
    {

    }

    public void BeDottedDamaged(int TmpComboIndex, float TmpDamage, float TmpTime)
    {
        // Damage-over-time only applies during play to a live enemy whose collider is on.
        if (GameManager.gameState != GameState.Play)
        {
            return;
        }

        if (Dead == true)
		{
			return;
		}

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }

        //---------------------------
        if (specialState.arrayDottedDamaged.Count == 0 && specialState.TmpDottedDamaged == null)
		{

            float TmpScale = 1.0f;
            float TmpOffsetY = 50.0f;

            switch (getCategory())
            {
                case EnemyCategory.Normal:
                    switch (enemyType)
                    {
                        case EnemiesType.Apple:
                        case EnemiesType.GoldenApple:
                            TmpOffsetY = 60.0f;
                            break;
                        case EnemiesType.Pineapple:
                        case EnemiesType.Watermelon:
                        case EnemiesType.Peach:
                        case EnemiesType.GoldenPineapple:
                        case EnemiesType.GoldenWatermelon:

                        case EnemiesType.TutorialApple0:
                        case EnemiesType.TutorialApple1:
                            TmpOffsetY = 70.0f;
                            break;

                        case EnemiesType.Pear:
                            TmpOffsetY = 55.0f;
                            break;

                        case EnemiesType.GoldenAppleBig:

                        case EnemiesType.TutorialApple2:

                        case EnemiesType.AppleHard:
                            TmpOffsetY = 85.0f;
                            break;

                        case EnemiesType.Orange:
                        case EnemiesType.GoldenOrange:
                            TmpOffsetY = 52.5f;
                            break;
                        case EnemiesType.Strawberry:
                        case EnemiesType.Kiwano:
                        case EnemiesType.GoldenStrawberry:
                            TmpOffsetY = 57.5f;
                            break;

                        case EnemiesType.Banana:

                            break;
                        case EnemiesType.StarFruit:

                            break;
                    }
                    TmpScale = 1.0f;
                    break;

                case EnemyCategory.DropShip:
                    TmpScale = 2.0f;
                    TmpOffsetY = 55.0f;
                    break;

                case EnemyCategory.Boss:
                    TmpOffsetY = 100.0f;

                    switch (enemyType)
                    {
                        case EnemiesType.BossApple:
                            break;

                        case EnemiesType.BossOrange:

                            break;

                        case EnemiesType.BossStrawberry:

                            break;

                        case EnemiesType.BossPineapple:

                            break;

                        case EnemiesType.BossWatermelon:

                            break;

                        case EnemiesType.BossAppleHard:
                            TmpOffsetY = 150.0f;
                            break;

                        case EnemiesType.BossPear:

                            break;
                    }
                    TmpScale = 2.0f;
                    break;
            }
            specialState.TmpDottedDamaged = Mng_Effect.instance.GetEnemyState(transform, Mng_Effect.EffectEnemyState.DottedDamage, TmpScale, TmpOffsetY);        
        }

        /////////////////////////
        specialState.arrayDottedDamaged.Clear();
        StateDottedDamaged TmpSpecialDottedDamaged = new StateDottedDamaged();

        Mng_Score.instance.CreateSATICombo(TmpComboIndex, false);
        TmpSpecialDottedDamaged.ComboIndex = TmpComboIndex;
        // Stores damage per second. For example, 30 over 3 seconds gives 10. A TmpTime of zero
        // divides by zero.
        TmpSpecialDottedDamaged.Damage = TmpDamage/TmpTime;
        TmpSpecialDottedDamaged.EndTime = Mng_Timer.PlayTime + TmpTime;

        specialState.arrayDottedDamaged.Add(TmpSpecialDottedDamaged);


        BeElectricityListener();
    }
    protected virtual void BeElectricityListener()
    {
    }

    public void BeIced(float LastTime)
    {
        // Freezing only applies during play to a live enemy whose collider is on.
        if (GameManager.gameState != GameState.Play)
        {
            return;
        }

        if (Dead == true)
		{
			return;
		}

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }
        ////////////////////
        LastHPState = -1;
        IsMoving = false;

        Mng_Score.instance.CountIceEnemies.Add(1);

        specialState.IceMode = true;
        specialState.iceState = IceState.Iced;
        // Freezing lasts the given time plus the global bonus. WaitInAttack then adds one second
        // of shaking before release.
        specialState.TmpTimeOfIce = Mng_Timer.PlayTime + LastTime + Mng_PlayValues.instance.BonusIceTime;

        PlayAnim_Iced(-1);

        // Reuses a present ice effect. Otherwise it attaches one in front of or behind the
        // skeleton depending on whether the skeleton is turned.
        if (enemyIced == null)
        {
            enemyIced = Mng_Effect.instance.GetPooledEffectEffectEnemyIced();
            enemyIced.transform.parent = skeletonEnemy.transform;
            if (skeletonEnemy.transform.localEulerAngles.y == 0.0f)
            {
                enemyIced.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
            }
            else
            {
                enemyIced.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);
            }
            enemyIced.transform.localScale = Vector3.one;
            enemyIced.transform.localEulerAngles = Vector3.zero;
            enemyIced.Appear(enemyType);
        }

        // Ice overrides stun, so a stunned enemy loses its stun when frozen.
        if (specialState.StunMode)
        {
            EscapeStunnedMode();
        }

        /////////////////////////

        BeIcedListener();

        // Picks one of three freeze sounds, 0 to 2, since the integer upper bound is exclusive.
        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/freezeenemies" + Random.Range(0, 3), false);
    }
    protected virtual void BeIcedListener()
    {
        
    }
     /// <summary>
     /// Recentres the skeleton after the shake, plays idle, removes the ice effect, plays the break
     /// effect for an attack or an escape, and resumes walking unless stunned.
     /// </summary>
     protected void EscapeIcedMode(bool ByAttack)
    {
        if (skeletonEnemy != null)
        {
            Vector3 newPos = skeletonEnemy.transform.localPosition;
            newPos.x = 0;
            newPos.y = 0;
            skeletonEnemy.transform.localPosition = newPos;
            PlayAnim_Idle(-1);
        }
        if (enemyIced != null)
        {
            enemyIced.Hide();
            enemyIced = null;
        }

        EffectDestroyIceCube(ByAttack);

        specialState.IceMode = false;

        CheckSpecialState();
    }
    /// <summary>
    /// An attack shatters the ice with the large break effect and sound. A natural escape uses the
    /// small effect.
    /// </summary>
    protected void EffectDestroyIceCube(bool ByAttack)
    {
        if (ByAttack)
        {
            //### 얼은 적 공격하면 조각나는 효과
            Mng_Effect.instance.CreateEffectHitIcedEnemy(transform.position);
            Mng_Effect.instance.CreateEffect_BreakIceBig(transform.position);
            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Ice_Breake", true);
        }
        else
        {
            Mng_Effect.instance.CreateEffect_BreakIceSmall(transform.position);
            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Ice_Escape", true);
        }
    }

	public void BeStunned(float LastTime)
	{
        // Stun only applies during play to a live enemy whose collider is on.
        if (GameManager.gameState != GameState.Play)
        {
            return;
        }

        if (Dead == true)
		{
			return;
		}

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }

        ////////////////////
        LastHPState = -1;

        // Thawing first briefly restarts walking through CheckSpecialState, so IsMoving is cleared
        // only after it.
        if (specialState.IceMode)
        {
            EscapeIcedMode(false);
        }

        IsMoving = false;

        specialState.StunMode = true;
        // Stun lasts the given time plus the global bonus, and WaitInAttack ends it.
        specialState.TmpTimeOfStun = Mng_Timer.PlayTime + LastTime + Mng_PlayValues.instance.BonusStunTime;

        PlayAnim_Stunned(-1);


        BeStunnedListener();
    }
    protected virtual void BeStunnedListener()
    {

    }
    /// <summary>
    /// Clears the stun, removes the star effect and resumes walking unless frozen.
    /// </summary>
    protected void EscapeStunnedMode()
    {
        specialState.StunMode = false;

        if (specialState.TmpStunStar != null)
        {
            Destroy(specialState.TmpStunStar);
        }        
        
        CheckSpecialState();
    }

    
    public void BeAddDamageRate(float TmpDamageRate, float LastTime)
    {
        // Damage boosts only apply during play to a live enemy whose collider is on.
        if (GameManager.gameState != GameState.Play)
        {
            return;
        }

        if (Dead == true)
        {
            return;
        }

        //충돌체와 무관하게 하기 위해서 이 코드는 모든 타격 데미지 부분에 걸려있지 않는다.
        if (collider != null && collider.enabled == false)
        {
            return;
        }

        ////////////////////
        LastHPState = -1;

        //---------------------------
        if (specialState.arrayAddDamage.Count == 0 && specialState.TmpAddDamage == null)
        {
            float TmpScale = 1.0f;
            float TmpOffsetY = 0.0f;

            switch (getCategory())
            {
                case EnemyCategory.Normal:
                    if(enemyType == EnemiesType.AppleHard)
                    {
                        TmpScale = 1.2f;
                    }
                    else
                    { 
                        TmpScale = 1.0f;
                    }
                    TmpOffsetY = 0.0f;
                    break;

                case EnemyCategory.DropShip:
                    TmpScale = 2.0f;
                    TmpOffsetY = -50.0f;
                    break;
                
                case EnemyCategory.Boss:
                    TmpScale = 2.5f;
                    TmpOffsetY = -50.0f;
                    break;
            }
            specialState.TmpAddDamage = Mng_Effect.instance.GetEnemyState(transform, Mng_Effect.EffectEnemyState.AddDamage, TmpScale, TmpOffsetY);
        }

        /////////////////////////
        StateAddDamage TmpSpecialAddDamage = new StateAddDamage();

        TmpSpecialAddDamage.DamageRate = TmpDamageRate;
        TmpSpecialAddDamage.EndTime = Mng_Timer.PlayTime + LastTime;

        // Boosts stack in the list, but OnDamage uses only the strongest one.
        specialState.arrayAddDamage.Add(TmpSpecialAddDamage);

        // The hook without arguments is a separate virtual with the same name as this method.
        BeAddDamageRate();
    }
    protected virtual void BeAddDamageRate()
    {

    }
    /// <summary>
    /// Returns the largest boost rate, or 0 when there are none.
    /// </summary>
    float GetAccumulatedDamageRate()
    {
        float retRate = 0 ;

        if (specialState.arrayAddDamage.Count > 0)
        {
            retRate = specialState.arrayAddDamage[0].DamageRate;

            for (int i = 0; i < specialState.arrayAddDamage.Count; i++)
            {
                if (retRate < specialState.arrayAddDamage[i].DamageRate)
                {
                    retRate = specialState.arrayAddDamage[i].DamageRate;
                }
            }
        }

        return retRate;
    }

    /////////////////////////
    void CreateDamagedEffect(Vector3 other_Pos, Quaternion other_Rot, bool DotDamage)
    {
        // Rocks get their own break effect on direct hits and nothing from damage-over-time.
        if (enemyType != EnemiesType.Rock)
        {
            // A surviving direct hit plays the hit effect and a random sound, with three variants
            // for normal enemies and two for bosses and drop ships.
            if (Life > 0)
            {
                if (DotDamage == false)
                {
                    Mng_Effect.instance.CreateEffectHitEnemy(other_Pos);
                    switch (getCategory())
                    {
                        case EnemyCategory.Normal:
                            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/DamagedNormal" + Random.Range(0, 3), true);
                            break;
                        case EnemyCategory.Boss:
                        case EnemyCategory.DropShip:
                            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/DamagedHard" + Random.Range(0, 2), true);
                            break;
                    }
                }
            }
            else
            {
                // The killing hit splashes juice for unfrozen normal fruit, with a sound by type.
                // Drop ships instead play a mechanical sound and a shorter camera shake.
                switch (getCategory())
                {
                    case EnemyCategory.Normal:
                        if (specialState.IceMode == false)
                        {
                            Mng_Effect.instance.CreateEffect_Juice(enemyType, transform.position, other_Rot);

                            if (enemyType == EnemiesType.Banana)
                            {
                                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/DieBanana" + Random.Range(0, 3), true);
                            }
                            else if (enemyType == EnemiesType.Pineapple || enemyType == EnemiesType.Watermelon)
                            {
                                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/DieHard" + Random.Range(0, 3), true);
                            }
                            else
                            {
                                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/Die" + Random.Range(0, 3), true);
                            }
                        }
                        break;
                    case EnemyCategory.DropShip:
						Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/Mechanic" + Random.Range(0, 3), true);
						ShakeCamera tmpShakeCamera;
			            
						tmpShakeCamera = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;
						if (tmpShakeCamera != null)
						{
							tmpShakeCamera.SetOption(2.0f, 10.0f);
							tmpShakeCamera.StartShake(0.75f);
						}

                        break;
                }
            }
        }
        else
        {
			if (DotDamage == false)
			{
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/Rock", true);
				Mng_Effect.instance.CreateEffect_BreakRock(transform.position);
			}
        }
    }

    /////////////////////////

    public EnemyCategory getCategory()
    {
        EnemyCategory TmpCategory;

        // Seven boss types make up the boss category. The five drop-ship types plus GoldenAppleBig
        // make up the drop-ship category. Everything else, including Rock and the tutorial apples,
        // is Normal.
        if (enemyType == EnemiesType.BossApple
            || enemyType == EnemiesType.BossOrange
            || enemyType == EnemiesType.BossPineapple
            || enemyType == EnemiesType.BossStrawberry
            || enemyType == EnemiesType.BossWatermelon
            || enemyType == EnemiesType.BossAppleHard
            || enemyType == EnemiesType.BossPear
            )
        {
            TmpCategory = EnemyCategory.Boss;
        }
        else if (enemyType == EnemiesType.DropShipApple
            || enemyType == EnemiesType.DropShipOrange
            || enemyType == EnemiesType.DropShipPineapple
            || enemyType == EnemiesType.DropShipStrawberry
            || enemyType == EnemiesType.DropShipWatermelon
            || enemyType == EnemiesType.GoldenAppleBig
            )
        {
            TmpCategory = EnemyCategory.DropShip;
        }
        else
        {
            TmpCategory = EnemyCategory.Normal;
        }

        return TmpCategory;
    }

    /////////////////////////

	void SetAbilities(int Level)
	{
        // Life keeps the original level, while speed and damage use the adjusted one.
        int TmpSheetLevel = Level;
        /////////////////////
		if (enemyType == EnemiesType.TutorialApple2 && Level > 0)
		{
			Level = 0;
		}
        /////////////////////
        int TmpMissionLevel = GameManager.MissionLevel.get();
        
        // In SafeReturn play, speed comes from mission level 0 instead of the current one.
        if (Mng_Wave.playType != PlayType.SafeReturn)
        {
            MovingSpeed = CVEnemiesAbilities.GetEnemySpeed(TmpMissionLevel, enemyType, Level);
        }
        else
        {
            MovingSpeed = CVEnemiesAbilities.GetEnemySpeed(0, enemyType, Level);
        }

        TotalLife = CVEnemiesAbilities.GetEnemyLife(TmpMissionLevel, enemyType, TmpSheetLevel);
        Damage = CVEnemiesAbilities.GetEnemyDamage(TmpMissionLevel, enemyType, Level);
        
        // Small golden fruit have tiny life, so any hit that gets through kills them.
        // GoldenAppleBig keeps its table life.
        if (IsGoldenFruit() && enemyType != EnemiesType.GoldenAppleBig)
        {
            TotalLife = 0.001f;
        }
	}

    public int GetScore()
    {
        return enemyScore.get();
    }

    public bool IsGoldenFruit()
    {
        bool tmpRet = false;
        switch (enemyType)
        {
            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:
            case EnemiesType.GoldenAppleBig:
                 tmpRet = true;
                break;
        }
        return tmpRet;
    }

    /// <summary>
    /// Past the end of the array it returns the last element. For example, index 7 of a 5-element
    /// array gives element 4. An empty array throws.
    /// </summary>
    public int GetValueInArray(int TmpIndex, int[] valueArray)
    {
        //배열에 해당하는 값이 없을 때는 배열의 마지막 값을 가져오기
        if (TmpIndex < valueArray.Length)
        {
            return valueArray[TmpIndex];
        }
        else
        {
            return valueArray[valueArray.Length - 1];
        }
    }

    /// <summary>
    /// Writes through ref with the same clamp-to-last rule for floats.
    /// </summary>
    public void SetAbility(int TmpIndex, ref float Ability, float[] abilityArray)
    {
        //배열에 해당하는 값이 없을 때는 배열의 마지막 값을 가져오기
        if (TmpIndex < abilityArray.Length)
        {
            Ability = abilityArray[TmpIndex];
        }
        else
        {
            Ability = abilityArray[abilityArray.Length - 1];
        }
    }
    /// <summary>
    /// The integer version of the same clamp-to-last lookup.
    /// </summary>
    public void SetAbility(int TmpIndex, ref int Ability, int[] abilityArray)
    {
        //배열에 해당하는 값이 없을 때는 배열의 마지막 값을 가져오기
        if (TmpIndex < abilityArray.Length)
        {
            Ability = abilityArray[TmpIndex];
        }
        else
        {
            Ability = abilityArray[abilityArray.Length - 1];
        }
    }

    /////////////////////////

    protected void AppearInBackGround(float AnimTime)
    {
        // Grows the skeleton from zero with hits disabled, then re-enables the collider.
        StartCoroutine(AppearInBackGroundInCoroutine(AnimTime));
    }

    IEnumerator AppearInBackGroundInCoroutine(float AnimTime)
    {
        // The collider stays off for the whole growth, so damage and status effects are rejected
        // until the enemy is full size.
        collider.enabled = false;

        if (this.skeletonEnemy != null)
        {
            Vector3 OriginScale = skeletonEnemy.transform.localScale;

            skeletonEnemy.transform.localScale = Vector3.zero;

            float TmpScale = 0.0f;
            while (true)
            {
                // Grows by 1/AnimTime per second, up to the x of the original scale. For example,
                // with AnimTime 0.5 an original scale of 1 is reached in 0.5 seconds. The original
                // scale is then restored exactly.
                TmpScale += Time.deltaTime * Mng_Timer.TimeScale / AnimTime;
                if (TmpScale < OriginScale.x)
                {
                    skeletonEnemy.transform.localScale = Vector3.one * TmpScale;
                }
                else
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }

            skeletonEnemy.transform.localScale = OriginScale;

        }
        //
        collider.enabled = true;
    }

    public void DisappearInBackGround(float AnimTime)
    {
        // Shrinks the enemy out with hits off and then kills it immediately.
        StartCoroutine(DisappearInBackGroundInCoroutine(AnimTime));
    }

    IEnumerator DisappearInBackGroundInCoroutine(float AnimTime)
    {
        // The bar is hidden as the enemy starts to shrink.
        collider.enabled = false;

        if (Prg_Life != null)
        {
            Prg_Life.gameObject.SetActive(false);
        }

        if (skeletonEnemy != null)
        {
            Vector3 OriginScale = skeletonEnemy.transform.localScale;

            float TmpScale = OriginScale.x;
            while (true)
            {
                // Shrinks at 1/AnimTime per second from the current x scale until it reaches zero.
                TmpScale -= Time.deltaTime * Mng_Timer.TimeScale / AnimTime;
                if (TmpScale > 0)
                {
                    skeletonEnemy.transform.localScale = Vector3.one * TmpScale;
                }
                else
                {
                    break;
                }
                yield return new WaitForEndOfFrame();
            }
        }

        // A zero delay means OffActive runs right away. No score or drops are given on this path.
        Die(0.0f);
    }

    ///////////////////////////
    public bool IsAvailableUpCombo()
    {
        // True only for a dead enemy that is not a rock.
        bool tmpRet = false;
        if (Dead == true)
        {
            if (enemyType != EnemiesType.Rock)
            {
                tmpRet = true;
            }
        }
        return tmpRet;
    }

    protected int GetHPState()
    {
        // Bands by life fraction: 0.75 and above is 0, 0.45 and above is 1, 0.15 and above is 2,
        // and anything lower is 3. For example, 50 of 100 gives band 1. A non-positive TotalLife
        // counts as band 3.
        float HpRate = 0.0f;
        if (TotalLife > 0)
        {
            HpRate = Life / TotalLife;
        }
        int HpState = 0;
        if (HpRate >= 0.75f)
        {
            HpState = 0;
        }
        else if (HpRate >= 0.45f)
        {
            HpState = 1;
        }
        else if (HpRate >= 0.15f)
        {
            HpState = 2;
        }
        else
        {
            HpState = 3;
        }

        return HpState;
    }

    public void PlayAnim_Idle(int HpState)
    {
        // Any negative band means the current one is computed. Pineapple hands its animation to
        // the subclass override instead of the skeleton.
        if (skeletonEnemy == null)
        {
            return;
        }

        if (HpState < 0)
        {
            HpState = GetHPState();
        }

        if (enemyType != EnemiesType.Pineapple)
        {
            skeletonEnemy.Idle(enemyType, HpState);
        }
        else
        {
            PlayAnim_Idle_Listener(HpState);
        }
    }
    public virtual void PlayAnim_Idle_Listener(int HpState)
    {

    }

    public void PlayAnim_Iced(int HpState)
    {
        // The same routing as idle, but the Pineapple override does not receive the band.
        if (skeletonEnemy == null)
        {
            return;
        }

        if (HpState < 0)
        {
            HpState = GetHPState();
        }

        if (enemyType != EnemiesType.Pineapple)
        {
            skeletonEnemy.Iced(enemyType, HpState);
        }
        else
        {
            PlayAnim_Iced_Listener();
        }
    }
    public virtual void PlayAnim_Iced_Listener()
    {

    }

    public void PlayAnim_Stunned(int HpState)
    {
        // The same routing for the stunned animation. The Pineapple override does not receive the
        // band.
        if (skeletonEnemy == null)
        {
            return;
        }

        if (HpState < 0)
        {
            HpState = GetHPState();
        }

        if (enemyType != EnemiesType.Pineapple)
        {
            skeletonEnemy.Stunned(enemyType, HpState);
        }
        else
        {
            PlayAnim_Stunned_Listener();
        }
    }
    public virtual void PlayAnim_Stunned_Listener()
    {

    }

    public void PlayAnim_Die()
    {
        // The death animation has no band. Pineapple again defers to the subclass override.
        if (skeletonEnemy == null)
        {
            return;
        }

        if (enemyType != EnemiesType.Pineapple)
        {
            skeletonEnemy.Die(enemyType);
        }
        else
        {
            PlayAnim_Die_Listener();
        }
    }
    public virtual void PlayAnim_Die_Listener()
    {

    }
}
