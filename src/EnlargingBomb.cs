/*
 * Runs an expanding blast that scales itself up from zero to a size matched to an attack range
 * over a set time, damaging each live enemy its trigger touches, and destroys itself once it is
 * full size. Init must run first, because it sets the target scale and growth speed. SetDamage and
 * SetDamageRate choose between flat damage and damage proportional to the enemy's life. OnCombo
 * links the blast to a score combo, which collects hits and is closed when the blast dies.
 */
using UnityEngine;

public class EnlargingBomb : MonoBehaviour {
    public PackedSprite PS_Texture;
    public float TextureSize;

    private float MaxSize = 0;
    private float TmpSize = 0;
    private float Speed;
    
    private float MaxDamage = 0;
    // 평범한 적들, 보스, 낙하선
    private float DamageRateNormal;
    private float DamageRateDropShip;
    private float DamageRateBoss;
    private float MinDamageRate;
    private float MaxDamageRate;
    private CarrierType carrierType;
    private int ComboIndex = -1;
    
    /// <summary>
    /// The sprite's half-width is scaled by ScreenRate and then multiplied back by ScreenRate, so
    /// MaxSize works out to 2 * AttackRange / TextureSize. For example, TextureSize 200 and
    /// AttackRange 300 give MaxSize 3, and an AnimTime of 0.5 gives a Speed of 6 per second.
    /// </summary>
    public void Init(float AttackRange, float TmpMinDamageRate, float TmpMaxDamageRate, float AnimTime) {
        this.transform.localScale = Vector3.zero;
        this.ComboIndex = -1;

        // 몇 배율만큼 커지는지 구하기
        float TmpOldSize = this.TextureSize * 0.5f * Mng_Resolution.ScreenRate;

        this.MaxSize = AttackRange / TmpOldSize;
        this.MaxSize *= Mng_Resolution.ScreenRate;

        // 속도 구하기
        this.Speed = this.MaxSize / AnimTime;

        this.MinDamageRate = TmpMinDamageRate;
        this.MaxDamageRate = TmpMaxDamageRate;

        RenderingEffect.instance.FadeOut(this.PS_Texture, AnimTime);
    }

    public void SetDamage(float TmpMaxDamage) {
        this.MaxDamage = TmpMaxDamage;
    }

    public void SetDamageRate(float TmpDamageRateNormal, float TmpDamageRateDropShip, float TmpDamageRateBoss) {
        this.DamageRateNormal = TmpDamageRateNormal;
        this.DamageRateDropShip = TmpDamageRateDropShip;
        this.DamageRateBoss = TmpDamageRateBoss;
    }

    public void OnCombo(int TmpComboIndex, bool IgnoreReset) {
        this.ComboIndex = TmpComboIndex;
        if (this.ComboIndex >= 0) {
			Mng_Score.instance.CreateSATICombo(this.ComboIndex, IgnoreReset);
        }
    }

    private void FixedUpdate() {
        // The scale grows each physics step until it reaches MaxSize, and the last step can go
        // past it. The step after that destroys the object.
        if (this.TmpSize < this.MaxSize) {
            this.TmpSize += this.Speed * Time.deltaTime;

            this.transform.localScale = Vector3.one * this.TmpSize;
        }
        else {
            // 오브젝트 파괴하기
            this.Die();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Enemies") == true) {
            EnemiesBaseAI EnemiesAI = other.GetComponent<EnemiesBaseAI>();
            if (EnemiesAI != null) {
                if (EnemiesAI.Dead == true) {
                    return;
                }

                float TmpDamage = 0;
                // A positive MaxDamage gives flat damage. Otherwise the damage is the enemy's
                // TotalLife times its category rate, so TotalLife 500 at rate 0.2 deals 100. A
                // category not listed keeps full TotalLife.
                if(this.MaxDamage > 0) {
                    TmpDamage = this.MaxDamage;
                } else {
                    TmpDamage = EnemiesAI.TotalLife;
                    switch(EnemiesAI.getCategory()) {
                    case EnemyCategory.Normal:
                        TmpDamage *= this.DamageRateNormal;
                        break;
                    case EnemyCategory.DropShip:
                        TmpDamage *= this.DamageRateDropShip;
                        break;
                    case EnemyCategory.Boss:
                        TmpDamage *= this.DamageRateBoss;
                        break;
                    }
                }

                EnemiesAI.OnDamage(TmpDamage, this.transform.position, this.transform.rotation, true, false);

                // The hit counts toward the combo only when OnCombo set a non-negative index and
                // the enemy allows it.
                if(this.ComboIndex >= 0 && EnemiesAI.IsAvailableUpCombo()) {
                    Mng_Score.instance.AddSATICombo(this.ComboIndex, EnemiesAI.GetScore());
                }
            }
        }
    }

    private void Die() {
        // Closes the combo before the object is gone.
        if(this.ComboIndex >= 0) {
			Mng_Score.instance.DestroySATICombo(this.ComboIndex);
        }

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
