/*
 * Drives a ship that moves in a straight line toward the centre of the earth, with health and
 * speed taken from level tables. Init raises the global enemy and ship counts, and Die lowers them
 * once. A ship with SpawnType.Middle first fades in through a coroutine, and only then does
 * StartMove switch it on. Once active, colliding enemies drain an optional shield first and then
 * the hull. Reaching the earth counts as a safe return, while being destroyed costs one of the
 * remaining ships and may end the game.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ship : MonoBehaviour {
    public SkeletonAnimation skeletonShip;
    public UIProgressBar Prg_Health;

    private float MovingSpeed = 0;
    private Vector3 MovingDirection;

    private float TotalHealth = 0;
    private float CurrentHealth = 0;

    private float ShieldHealth = 0;
    private ShieldShip shieldShip = null;

    private bool OnActive = false;
    private bool IsDead = false;

    /// <summary>
    /// The TmpLevel argument is replaced by the level looked up for the current mission, episode
    /// and stage. OnActive stays false until StartMove, so before that the ship neither moves nor
    /// reacts to enemies.
    /// </summary>
    public void Init(SpawnType spawnType, int TmpLevel) {
        this.OnActive = false;
        this.IsDead = false;

        Mng_Wave.CountOfEnemies++;

        Spawner_Ship.CurrentShipCount++;

        this.SetMovingDirection(Mng_Earth.Tf_CenterOfEarth.position);

        TmpLevel = CVEnemiesLevel.GetLevelOfShip(GameManager.MissionLevel.Get(), GameManager.EpisodeIndex.Get(), GameManager.StageIndex.Get());

        this.MovingSpeed = CVEnemiesAbilities.GetShipSpeed(GameManager.MissionLevel.Get(), TmpLevel);
        this.MovingSpeed *= Mng_Resolution.ScreenRate;

        this.TotalHealth = CVEnemiesAbilities.GetShipLife(GameManager.MissionLevel.Get(), TmpLevel);
        this.CurrentHealth = this.TotalHealth;

        this.RenewPrgBar();
        this.RenewAnimation();

        if(spawnType == SpawnType.Middle) {
            this.StartCoroutine(this.FadeInInCoroutine());
        } else {
            this.StartMove();
        }
    }

    /// <summary>
    /// When selected type 5 is active, a shield is added with health TotalHealth times the skill
    /// rate, raised further by any bonus. For example, 1000 health, a rate of 0.5 and a bonus of
    /// 0.2 give 600.
    /// </summary>
    private void StartMove() {
        // 활성화
        this.OnActive = true;

        if(Mng_Controller.SelectedSATIType.Get() == 5) {
            this.ShieldHealth = this.TotalHealth * CVSATI.Skill_SATI5_ShieldShipBonusHealthRate;
            if(Mng_PlayValues.instance.BonusRateShieldShip > 0) {
                this.ShieldHealth = this.ShieldHealth * (1 + Mng_PlayValues.instance.BonusRateShieldShip);
            }

            this.shieldShip = (ShieldShip)Instantiate(Resources.Load("Prefabs/40_Play/Effects/Effect_ShieldShip", typeof(ShieldShip)), this.transform.position, this.transform.rotation);
            if(this.shieldShip != null) {
                // The shield is parented to the ship so it follows it, placed one unit ahead in z
                // and drawn 1.5 times larger.
                this.shieldShip.transform.parent = this.transform;
                this.shieldShip.transform.localPosition = new Vector3(0, 0, -1);
                this.shieldShip.transform.localScale = Vector3.one * 1.5f;
                this.shieldShip.Show();
            }
        }
    }

    // 등장 미션

    private IEnumerator FadeInInCoroutine() {
        // 스파인의 위치를 세팅하기
        this.skeletonShip.transform.localPosition = new Vector3(0, 0, this.skeletonShip.transform.localPosition.z + 1000);
        
        // 등장 시간 구한 후, 속도 구하기
        float AppearTime = CVEnemies.EnemiesAppearTime_Ship;
        
        // Growth runs from the starting rate up to 1 over AppearTime. For example, a start of 0.5
        // over 1 second grows at 0.5 per second. The speed is forced to 1 when the start is
        // already 1 or more, and then the loop ends on its first pass.
        float TmpSize = CVEnemies.EnemiesAppearStartingSizeRate;
        float EnlargingSpeed = (1f - TmpSize) / AppearTime;
        
        float TmpColor = CVEnemies.EnemiesAppearStartingColorRate;
        float ColorSpeed = (CVEnemies.EnemiesAppearFinalColorRate - TmpColor) / AppearTime;
        
        if(EnlargingSpeed <= 0) {
            EnlargingSpeed = 1;
        }

        this.ChangeSkeletonRGBA(0);
        
        float AppearDownSpeed = this.MovingSpeed * CVEnemies.AppearDownSpeed_Apple;

        // Size, colour and downward drift advance only while the game is in Play, so a pause
        // freezes the appearance but the loop keeps waiting.
        while(true) {
            if(GameManager.gameState == GameState.Play) {
                // 점점 커지기
                TmpSize += EnlargingSpeed * Time.deltaTime;
                this.skeletonShip.transform.localScale = TmpSize * Vector3.one;

                // 점점 밝아지기
                TmpColor += ColorSpeed * Time.deltaTime;
                this.ChangeSkeletonRGBA(TmpColor);

                // 점근하면서 내려오기
                this.transform.Translate(Vector3.down * Time.deltaTime * AppearDownSpeed * Mng_Timer.TimeScale);
            }

            // The loop snaps to full brightness and full scale, and enables the collider only once
            // the ship is fully grown.
            if(TmpSize >= 1) {
                this.ChangeSkeletonRGBA(1);
                this.skeletonShip.transform.localScale = Vector3.one;

                if(this.collider != null) {
                    this.collider.enabled = true;
                }

                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // Undoes the z push of 1000 applied at the start of the appearance.
        this.skeletonShip.transform.localPosition = new Vector3(0, 0, this.skeletonShip.transform.localPosition.z - 1000);

        this.StartMove();
    }

    /// <summary>
    /// Sets all three colour channels to the same value and keeps alpha at 1, so the ship appears
    /// by brightening from black rather than by becoming opaque.
    /// </summary>
    private void ChangeSkeletonRGBA(float TmpValue) {
        this.skeletonShip.skeleton.R = TmpValue;
        this.skeletonShip.skeleton.G = TmpValue;
        this.skeletonShip.skeleton.B = TmpValue;
        this.skeletonShip.skeleton.A = 1;
    }

    private void FixedUpdate() {
        // 비활성화가 쉽도록 체크
        if(!this.OnActive) {
            return;
        }

        if (this.MovingSpeed > 0) {
            // The direction is fixed when it is set, and speed is scaled both by ScreenRate in
            // Init and by Mng_Timer.TimeScale here.
            this.transform.Translate(this.MovingDirection * Time.deltaTime * this.MovingSpeed * Mng_Timer.TimeScale);
        }
    }

    public void SetMovingDirection(Vector3 TmpTargetPos) {
        // Flattening the target to the ship's own z keeps movement in the play plane.
        TmpTargetPos.z = this.transform.position.z;

        this.MovingDirection = TmpTargetPos - this.transform.position;
        this.MovingDirection.Normalize();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Enemies") == true) {
            if(this.OnActive == false) {
                return;
            }

            EnemiesBaseAI EnemiesAI = other.GetComponent<EnemiesBaseAI>();
            if (EnemiesAI != null) {
                if(EnemiesAI.Dead == true) {
                    return;
                }

                // Enemies in ice mode die with no harm to the ship, and stunned enemies deal
                // nothing. Every live enemy that touches an active ship is removed afterwards.
                if(EnemiesAI.specialState.IceMode == true) {
                    EnemiesAI.OnDamage(EnemiesAI.TotalLife, this.transform.position, this.transform.rotation, true, false);
                } else if(EnemiesAI.specialState.StunMode == false) {
                    if(this.ShieldHealth > 0 && this.shieldShip != null) {
                        Mng_Audios.instance.OneShotAudio("Sounds/Voice/Enemies/Watermelon/Shield0", true);

                        // Damage beyond the remaining shield does not carry over to the hull. For
                        // example, a shield of 50 hit for 80 breaks, and health is unchanged.
                        this.ShieldHealth -= EnemiesAI.Damage;
                        if(this.ShieldHealth <= 0) {
                            this.shieldShip.Die();
                            this.shieldShip = null;
                        } else {
                            this.shieldShip.Damaged();
                        }
                    } else {
                        Mng_Effect.instance.CreateEffectHitShip(EnemiesAI.transform.position, this.transform.position);

                        this.OnDamage(EnemiesAI.Damage);
                    }
                }

                EnemiesAI.Die(0);
            }
        }
        else if (other.CompareTag("earth") == true) {
            this.Die(false);
        }
    }

    private void OnDamage(float Damage) {
        // Hits are ignored outside Play or while the earth is invincible.
        if(GameManager.gameState != GameState.Play || Mng_Earth.instance.IsInvincible() == true) {
            return;
        }

        this.CurrentHealth -= Damage;
        this.RenewPrgBar();
        if (this.CurrentHealth <= 0) {
            // 흔들기
            ShakeCamera shakeCamera = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;
            if(shakeCamera != null) {
                shakeCamera.SetOption(16f, 20f);
                shakeCamera.StartShake(1f);
            }

            // 효과
            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/Mechanic" + UnityEngine.Random.Range(0, 3), true);

            this.Die(true);
        } else {
            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/DamagedHard" + UnityEngine.Random.Range(0, 2), true);

            this.RenewAnimation();
        }
    }

    private void RenewPrgBar() {
        this.Prg_Health.Value = this.CurrentHealth / this.TotalHealth;
    }

    private void RenewAnimation() {
        float TmpRate = 0;
        if(this.TotalHealth > 0) {
            TmpRate = this.CurrentHealth / this.TotalHealth;
        }

        int AnimIndex = 0;
        // Health fractions of 0.7 and above use the first animation, 0.3 and above the second, and
        // lower the third. For example, 0.5 of health selects space_ship_02.
        if(TmpRate >= 0.7f) {
            AnimIndex = 0;
        } else if(TmpRate >= 0.3f) {
            AnimIndex = 1;
        } else {
            AnimIndex = 2;
        }

        this.skeletonShip.state.ClearTrack(0);
        switch(AnimIndex) {
        case 0:
            this.skeletonShip.state.SetAnimation(0, "space_ship_01", true);
            break;
        case 1:
            this.skeletonShip.state.SetAnimation(0, "space_ship_02", true);
            break;
        case 2:
            this.skeletonShip.state.SetAnimation(0, "space_ship_03", true);
            break;
        case 3:
            this.skeletonShip.state.SetAnimation(0, "space_ship_04", true);
            break;
        }
    }

    private void Die(bool ByAttack) {
        // Die can be reached from both the earth trigger and lethal damage. The flag keeps the
        // counters from being lowered twice.
        if(this.IsDead) {
            return;
        }
        this.IsDead = true;

        Mng_Wave.DecreaseCountOfEnemies();

        Spawner_Ship.CurrentShipCount--;

        if (ByAttack == false) {
            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/EatItem", false);

            Spawner_Ship.SafeCount++;
            Mng_Score.instance.SetOptionValue(Spawner_Ship.SafeCount.ToString());

            Mng_Effect.instance.CreateEffectEatingSeed(this.transform.position);

            Mng_Score.instance.AddShipScore((int)CVLevel.ScoreRemainShipC, this.transform.position);
        } else {
            Mng_Effect.instance.CreateEffectShakeBoom(this.transform.position);

            // 공격에 의해서 우주선이 파괴됐다면 남은 우주선 수 감소시키기
            Mng_Score.instance.RemainShip.Add(-1);
            Mng_Score.instance.RenewUISafeReturn();

            if(Mng_Score.instance.RemainShip.Get() <= 0 && GameManager.instance != null) {
                GameManager.instance.DecisionFinishGame();
            }
        }

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
