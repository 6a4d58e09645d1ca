using UnityEngine;

/// <summary>
/// 플레이 값 (scene 3). The bonuses that hold for one stage: the pets' passives add to them when
/// the team is set up (AIPet.SetPassive) and the shots, enemies and ships read them. Damage rates
/// raise the damage dealt to that kind of enemy (Mng_Controller.GetFinalDamage), defensive rates
/// lower the damage that kind deals to the earth (EnemiesBaseAI), the bonus times lengthen the ice
/// and stun states, and the ship bonus multiplies the shield of a ship to escort. Every value is 0
/// until something adds to it; GameManager resets them when a stage is set up.
/// </summary>
public class Mng_PlayValues : MonoBehaviour
{
	private static Mng_PlayValues s_Instance = null;
	public static Mng_PlayValues instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Mng_PlayValues)) as Mng_PlayValues;
			}
			return s_Instance;
		}
	}

	// 공격력 증가율 (0.1 = 10%)
	public float	DamageRate_All;
	public float	DamageRate_Apple;
	public float	DamageRate_Orange;
	public float	DamageRate_Strawberry;
	public float	DamageRate_Pineapple;
	public float	DamageRate_Watermelon;
	public float	DamageRate_Banana;
	public float	DamageRate_Peach;
	public float	DamageRate_Pear;
	public float	DamageRate_Boss;

	// 방어율 (적이 지구에 주는 피해 감소)
	public float	DefensiveRate_All;
	public float	DefensiveRate_Apple;
	public float	DefensiveRate_AppleHard;
	public float	DefensiveRate_Orange;
	public float	DefensiveRate_Strawberry;
	public float	DefensiveRate_Pineapple;
	public float	DefensiveRate_Watermelon;
	public float	DefensiveRate_Banana;
	public float	DefensiveRate_Peach;

	// 상태이상 시간 추가 (초)
	public float	BonusIceTime;
	public float	BonusStunTime;

	// 큐브 획득 확률 추가
	public float	BonusCubeRate;

	// 호위 우주선 보호막 배율 추가 (Ship: 보호막 * (1 + 값))
	public int		BonusRateShieldShip;

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	/// <summary>
	/// Back to no bonus, before the team of a new stage adds its own.
	/// </summary>
	public void Init()
	{
		DamageRate_All = 0f;
		DamageRate_Apple = 0f;
		DamageRate_Orange = 0f;
		DamageRate_Strawberry = 0f;
		DamageRate_Pineapple = 0f;
		DamageRate_Watermelon = 0f;
		DamageRate_Banana = 0f;
		DamageRate_Peach = 0f;
		DamageRate_Pear = 0f;
		DamageRate_Boss = 0f;

		DefensiveRate_All = 0f;
		DefensiveRate_Apple = 0f;
		DefensiveRate_AppleHard = 0f;
		DefensiveRate_Orange = 0f;
		DefensiveRate_Strawberry = 0f;
		DefensiveRate_Pineapple = 0f;
		DefensiveRate_Watermelon = 0f;
		DefensiveRate_Banana = 0f;
		DefensiveRate_Peach = 0f;

		BonusIceTime = 0f;
		BonusStunTime = 0f;
		BonusCubeRate = 0f;
		BonusRateShieldShip = 0;
	}
}
