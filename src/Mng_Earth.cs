/*
 * Owns the Earth's shield health and its on-screen feedback: the health bar, the shield tint, a
 * pulsing red alert at low health, and camera shake on hits. It also picks which Earth model is
 * active, parents SATI and its pets onto that model, and in ocean-hero and survival play moves the
 * ship back and forth between two markers. Awake places the markers, SetEarthPosition chooses the
 * model, and InitHealth sets the health pool. After that, FixedUpdate animates the bar, alert and
 * ship while OnDamage, OnHeal and IncreaseMaxHealth change health. Tf_CenterOfEarth and earthPos
 * are static, so other classes read them directly. Health ratios divide by MaxHealth, so
 * InitHealth must run before damage or healing.
 */
using UnityEngine;
using System;

public class Mng_Earth : MonoBehaviour 
{
    public Transform Transform_CenterOfEarth;
    /// <summary>
    /// Static copy of Transform_CenterOfEarth set in Awake, so other code can reach the Earth
    /// centre without a reference to this component.
    /// </summary>
    public static Transform Tf_CenterOfEarth;
    public Transform Tf_DangerPoint;

    public PackedSprite[] PS_ShieldGreen;
    public PackedSprite[] PS_RedAlert;

    public Transform Tf_OceanHero_Left;
    public Transform Tf_OceanHero_Right;
    public Transform Tf_Ship;
    public GameObject GO_IcedShip;

    public float CurrentHealth ;
    public float MaxHealth ;
    public float AccumulatedDamage;
    /// <summary>
    /// A counter rather than a flag, so overlapping invincibility sources nest; see SetInvincible.
    /// </summary>
    private int Invincible = 0 ;
    /// <summary>
    /// State of the red alert pulse: the current direction and the current alpha, which runs
    /// between 0 and 1.
    /// </summary>
    private bool IncreaseAlphaOfRedAlert = false;
    private float TmpAlpha = 0.0f;
    public UIProgressBar Prg_ShieldHealth;

    public Earth[] Earths;
    private int EarthIndex = 0;

    public static EarthPos earthPos;
    /// <summary>
    /// The alert keeps pulsing only while health is at or below this share. OnDamage shows the
    /// alert below 30%, so a hit at 28% shows the alert, and the pulse then hides itself at its
    /// next low point.
    /// </summary>
    private float AlertHealthRate = 0.25f; //  25%

    public float DangerPointDistance;

    private static Mng_Earth s_Instance = null;
    /// <summary>
    /// Lazy singleton that searches the scene on first access and caches the result.
    /// </summary>
    public static Mng_Earth instance { get { if (s_Instance == null) { s_Instance = FindObjectOfType(typeof(Mng_Earth)) as Mng_Earth; } return s_Instance; } }

    private bool IcedShip = false;
    public float EarthMovingSpeed = 0.0f;

    /// <summary>
    /// ShieldRate is the chance per damaging hit of spawning a shield, and ShieldTime is passed to
    /// that shield.
    /// </summary>
    public float ShieldRate;
    public float ShieldTime = 0;


    /// <summary>
    /// Positions the Earth centre, the danger point and the two ship bounds from CVLevel constants.
    /// The ship bounds are symmetric around the parent.
    /// </summary>
    void Awake()
    {
        Tf_CenterOfEarth = Transform_CenterOfEarth ;
        Tf_CenterOfEarth.localPosition = new Vector3( 0 , CVLevel.YPosCenterOfEarth , 0 ) ;
        Tf_DangerPoint.localPosition = new Vector3( 0 , CVLevel.YPosDangerPoint , 0 ) ;
        Tf_OceanHero_Left.localPosition = new Vector3( -CVLevel.XPosOceanHeroShip , 0 , 0 ) ;
        Tf_OceanHero_Right.localPosition = new Vector3( CVLevel.XPosOceanHeroShip , 0 , 0 ) ;
    }

    public void InitEarth()
    {
        SaveShield();
    }

    public void SetEarthPosition(PlayType playType, EarthPosition TmpEarthPos, float MovingSpeed, float MaxPos)
    {
        Vector3 TmpPos = Vector3.zero;
        Vector3 TmpRotate = Vector3.zero;
		if (TmpEarthPos == EarthPosition.Rnd) {
			if (UnityEngine.Random.Range(0.0f, 1.0f) <= 0.5f) {
				TmpEarthPos = EarthPosition.Left;
			} else {
				TmpEarthPos = EarthPosition.Right;
			}
		}

        // Ocean-hero and survival use model 1 with no background. Other modes use model 0, reset
        // it to the origin with zero rotation, and align the first BG_Earth to it while keeping
        // that background's own depth.
        if (playType == PlayType.OceanHero || playType == PlayType.Survival) {
            earthPos = EarthPos.OceanHero;

            SelectEarth(1);
        } else {
            earthPos = EarthPos.Normal;

            SelectEarth(0);
            Earths[EarthIndex].transform.position = TmpPos;
            Earths[EarthIndex].transform.eulerAngles = TmpRotate;
            BG_Earth bg = FindObjectOfType(typeof(BG_Earth)) as BG_Earth;
            if (bg != null)
            {
                TmpPos = Earths[EarthIndex].transform.position;
                TmpPos.z = bg.transform.position.z;
                bg.transform.position = TmpPos;
                bg.transform.eulerAngles = Earths[EarthIndex].transform.eulerAngles;

            }
        }

        // The speed is scaled by the screen rate so the ship crosses the same share of the screen
        // at any resolution.
        EarthMovingSpeed = MovingSpeed * Mng_Resolution.ScreenRate;

        BG_Earth[] TmpBGs = FindObjectsOfType(typeof(BG_Earth)) as BG_Earth[];
        if (TmpBGs != null) {
            for (int i = 0; i < TmpBGs.Length; i++) {
                if (earthPos == EarthPos.OceanHero) {
                    TmpBGs[i].gameObject.SetActive(false);
                } else {
                    TmpBGs[i].gameObject.SetActive(true);
                }
            }
        }

        UpdateShieldColor(1.0f);
    }

    public float GetDangerPointDistance()
    {
        return Vector3.Distance(Tf_CenterOfEarth.position, Tf_DangerPoint.position);
    }

    /// <summary>
    /// Activates only the chosen model and reparents SATI onto its SATI anchor. Each pet slot stays
    /// hidden unless an initialized pet has a SlotIndex equal to that slot; such a pet is
    /// reparented there with its local transform reset.
    /// </summary>
    void SelectEarth(int Index)
    {
        EarthIndex = Index;

        for (int i = 0; i < Earths.Length; i++)
        {
            if (i == EarthIndex)
            {
                Earths[i].gameObject.SetActive(true);

                SATIController.instance.transform.parent = Earths[i].Tf_SATIPos;
                SATIController.instance.transform.localPosition = Vector3.zero;
                SATIController.instance.transform.localScale = Vector3.one;
				if (Earths[i].Tf_PetPos != null) {
					AIPet[] petController = SATIController.instance.aiPets;
					if (petController != null) {
                        for (int ii = 0; ii < Earths[i].Tf_PetPos.Length; ii++)
                        {
							Earths[i].Tf_PetPos[ii].gameObject.SetActive(false);
							for (int j = 0; j < petController.Length; j++)
							{
								if (petController[j] != null && petController[j].SlotIndex == ii &&
									petController[j].Inited)
								{
									Earths[i].Tf_PetPos[ii].gameObject.SetActive(true);
									petController[j].transform.parent = Earths[i].Tf_PetPos[ii];
									petController[j].transform.localPosition = Vector3.zero;
									petController[j].transform.localScale = Vector3.one;
									petController[j].transform.localEulerAngles = Vector3.zero;
								}
							}
						}
					}
                }
            }
            else
            {
                Earths[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Example: if GetHP returns 1000 and HealthRate is 0.8, current and max health both become
    /// 800. The bar is set to full at once instead of easing.
    /// </summary>
    public void InitHealth( int EarthLevel , float HealthRate )
    {
        CurrentHealth = CVEarthShield.GetHP( EarthLevel ) ;
        CurrentHealth *= HealthRate ;
        MaxHealth = CurrentHealth ;
        Prg_ShieldHealth.Value = 1.0f;
        UpdateShieldColor(1.0f);
    }

    void Start () 
    {
        HideRedAlertAlpha(true);
        for (int i = 0; i < PS_RedAlert.Length; i++)
        {
            // Each alert strip is 73 units wide scaled by the screen rate and as tall as the
            // screen.
            PS_RedAlert[i].SetSize(73.0f * Mng_Resolution.ScreenRate, Screen.height);
        }
    }

    /// <summary>
    /// Eases the bar toward the health ratio. With a 0.02 s step it covers 6% of the remaining gap
    /// each call.
    /// </summary>
    void UpdateUI()
    {
        float TmpRate = CurrentHealth / MaxHealth;
        Prg_ShieldHealth.Value = Mathf.Lerp(Prg_ShieldHealth.Value, TmpRate, Time.deltaTime * 3.0f);
    }

    void UpdateShieldColor(float HealthRate)
    {
        for (int i = 0; i < PS_ShieldGreen.Length; i++)
        {
            // Red stays at 1 while green and blue fall with health. Alpha runs from 0.3529 at zero
            // health to 1 at full, so half health gives (1, 0.5, 0.5, about 0.676).
            PS_ShieldGreen[i].Color = new Color(1.0f, 1.0f * HealthRate, 1.0f * HealthRate, Mathf.Lerp(0.3529f, 1.0f, HealthRate));
        }
    }

    void FixedUpdate()
    {
        if (GameManager.gameState != GameState.GameOver) {
            UpdateUI();
        }

        // The bar updates in every state except GameOver, but the alert pulse and ship movement
        // run only during Play. Only the first alert sprite's hidden state is checked.
        if (GameManager.gameState == GameState.Play) {
            if (!PS_RedAlert[0].IsHidden()) {
                // Alpha climbs to 1 and falls to 0 at one unit per second. At the bottom the alert
                // hides if health is above AlertHealthRate, and otherwise starts climbing again.
                if (IncreaseAlphaOfRedAlert) {
                    TmpAlpha += Time.deltaTime;
                    if (TmpAlpha > 1.0f) {
                        TmpAlpha = 1.0f;
                        IncreaseAlphaOfRedAlert = false;
                    }
                    SetRedAlertAlpha(TmpAlpha);
                } else {
                    TmpAlpha -= Time.deltaTime;
                    if (TmpAlpha < 0.0f) {
                        TmpAlpha = 0.0f;
                        if (CurrentHealth > MaxHealth * AlertHealthRate) {
                            HideRedAlertAlpha(true);
                        } else {
                            IncreaseAlphaOfRedAlert = true;
                        }
                    }
                    SetRedAlertAlpha(TmpAlpha);
                }
            }

            // A frozen ship stops moving. Its direction flips once it has passed a marker in its
            // current direction of travel.
            if (earthPos == EarthPos.OceanHero && !IcedShip)
            {
                Tf_Ship.Translate(Vector3.right * EarthMovingSpeed * Time.deltaTime, Space.World);
                if (EarthMovingSpeed > 0.0f)
                {
                    if (Tf_Ship.position.x > Tf_OceanHero_Right.position.x)
                    {
                        EarthMovingSpeed *= -1.0f;
                    }
                }
                else
                {
                    if (Tf_Ship.position.x < Tf_OceanHero_Left.position.x)
                    {
                        EarthMovingSpeed *= -1.0f;
                    }
                }
            }
        }
    }

    public void SetIcedShipState(bool TmpIsIced)
    {
        IcedShip = TmpIsIced;
        if (IcedShip)
        {
            GO_IcedShip.SetActive(true);
        }
        else
        {
            GO_IcedShip.SetActive(false);
        }
    }

    public void SetRedAlertAlpha(float alpha)
    {
        for (int i = 0; i < PS_RedAlert.Length; i++)
        {
            PS_RedAlert[i].Color = new Color(255.0f, 255.0f, 255.0f, alpha);
        }
    }

    /// <summary>
    /// Always restarts the pulse from alpha 0. When showing, the pulse starts by rising.
    /// </summary>
    public void HideRedAlertAlpha( bool Hide)
    {
        TmpAlpha = 0.0f;
        SetRedAlertAlpha(TmpAlpha);

        for (int i = 0; i < PS_RedAlert.Length; i++)
        {
            PS_RedAlert[i].Hide(Hide);
        }

        if (!PS_RedAlert[0].IsHidden()) {
            IncreaseAlphaOfRedAlert = true;
        }
    }

    public void OnDamage( float TmpDamage )
    {
        // Hits are ignored outside Play, while any invincibility is active, or while OnBot is
        // above zero.
        if( GameManager.gameState != GameState.Play || 
            Invincible > 0 ||
            GameManager.instance.OnBot.get() > 0 )
        {
            return ;
        }

        string FileName = "Sounds/40_Play/AttackEarth";
        // The integer Random.Range excludes its upper bound, so the sound suffix is 0, 1 or 2.
        Mng_Audios.instance.OneShotAudio(Mng_Text.CombineString(new string[] { FileName, UnityEngine.Random.Range(0, 3).ToString() }), true);
        Mng_Controller.instance.AddPowerShotDeltaTime(CVSATI.PowerShot_FillAmountByDamaged);
        Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.NoDamage, 0);

        Mng_Score.instance.ResetCombo();
        CurrentHealth -= TmpDamage ;
        AccumulatedDamage += TmpDamage;

        UpdateShieldColor(CurrentHealth / MaxHealth);
        ShakeCamera shakeCamera = (ShakeCamera)FindObjectOfType(typeof(ShakeCamera));
        if (shakeCamera != null) {
            shakeCamera.SetOption(8.0f, 20.0f);
            shakeCamera.StartShake(1.0f);
        }

        // At zero health the shield sprites are hidden and the game is asked to decide the
        // outcome. No alert or shield roll happens on this hit.
        if (CurrentHealth <= 0 ) {
            for (int i = 0; i < PS_ShieldGreen.Length; i++)
            {
                PS_ShieldGreen[i].Hide(true);
            }

            if( GameManager.instance != null )
            {
                GameManager.instance.DecisionFinishGame() ;
            }
        } else {
            // Example: with max 800 and current 250, a 20-point hit leaves 230, which is 28.75%,
            // so the alert is shown again. Each such hit restarts the pulse from zero.
            if (CurrentHealth / MaxHealth < 0.3f) {
                HideRedAlertAlpha(false);
            }

            if (UnityEngine.Random.Range(0.0f, 1.0f) < ShieldRate) {
                Mng_Earth.instance.CreateShield(ShieldTime, true);
            }
        }
    }

    public void OnHeal( float TmpHeal ) 
    {
        CurrentHealth += TmpHeal;
        if( CurrentHealth >= MaxHealth )
        {
            CurrentHealth = MaxHealth ;
        }
        UpdateShieldColor(CurrentHealth / MaxHealth);
    }

    /// <summary>
    /// Current and max health rise by the same amount, so the missing health stays the same. For
    /// example, 600/800 plus 100 becomes 700/900.
    /// </summary>
    public void IncreaseMaxHealth(float TmpHealth) {
        MaxHealth += TmpHealth;
        CurrentHealth += TmpHealth;
        if (CurrentHealth >= MaxHealth)
        {
            CurrentHealth = MaxHealth;
        }
        UpdateShieldColor(CurrentHealth / MaxHealth);
    }

    /// <summary>
    /// Refills health and reshows the shield sprites that OnDamage hides at zero health.
    /// </summary>
    public void SaveShield()
    {
        CurrentHealth = MaxHealth ;
        UpdateShieldColor(CurrentHealth / MaxHealth);

        for (int i = 0; i < PS_ShieldGreen.Length; i++)
        {
            PS_ShieldGreen[i].Hide(false);
        }
    }

    /// <summary>
    /// Example: two true calls and one false call still leave the Earth invincible. Extra false
    /// calls stop at 0 instead of going negative.
    /// </summary>
    public void SetInvincible( bool State )
    {
        if( State )
        {
            Invincible ++ ;
        }
        else
        {
            Invincible -- ;
            if( Invincible < 0 )
            {
                Invincible = 0 ;
            }
        }
    }

    public bool IsInvincible()
    {
        if( Invincible <= 0 )
        {
            return false ;
        }
        else
        {
            return true ;
        }
    }

    /// <summary>
    /// Spawns the shield prefab at the Earth centre with its z rotation cleared, then passes the
    /// duration and the enemy-kill flag to it.
    /// </summary>
    public void CreateShield( float shieldTime, bool KillEnemy ) 
    {
        string ItemPath = "Prefabs/40_Play/Items/Item_Shield";
        Item_Shield tmp_Shield = (Item_Shield)Instantiate(Resources.Load(ItemPath, typeof(Item_Shield)), Tf_CenterOfEarth.position, Quaternion.identity);
        if (tmp_Shield != null) {
            Vector3 EulerAngles = tmp_Shield.transform.eulerAngles;
            EulerAngles.z = 0.0f;
            tmp_Shield.transform.eulerAngles = EulerAngles;

            tmp_Shield.Init(shieldTime, KillEnemy);
        }
    }
}
