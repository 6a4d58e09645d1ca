/*
 * Sets up one pet slot in play. CreatePet stores the pet, has the PetController spawn its model
 * and adds the pet's damage to Mng_Controller. It then picks an icon frame for the pet's passive
 * and, only when a frame exists, applies that passive through SetPassive. SetPassive looks up a
 * bonus for the passive and its level in a CVPet table and adds it to shared singletons such as
 * Mng_PlayValues, Mng_Earth, Mng_Score and Mng_Controller. Nothing in this class takes those
 * bonuses back, so each successful CreatePet call adds them again on top of earlier ones.
 */
using UnityEngine;


public class AIPet : MonoBehaviour
{
	/// <summary>
	/// Icon whose animation frame shows the passive; CreatePet turns it off when the passive has no
	/// frame.
	/// </summary>
	public PackedSprite PS_Passive;
	public PetController petController;
	/// <summary>
	/// Passed on to petController.CreatePet, which turns the model 180 degrees around Y for slot 0
	/// and leaves every other slot unrotated.
	/// </summary>
	public int SlotIndex = 0;
	/// <summary>
	/// True only after CreatePet received a non-null pet; a null pet leaves it false and leaves the
	/// icon and model as they were.
	/// </summary>
	public bool Inited = false;

	/// <summary>
	/// Holds a default Pet until CreatePet replaces it, so the field is not null before setup.
	/// </summary>
	public Pet pet = new Pet();

	/// <summary>
	/// A null TmpPet only clears Inited. The damage is added before the passive is looked at, so a
	/// pet whose passive has no icon still contributes damage.
	/// </summary>
	public void CreatePet(Pet TmpPet)
	{
		this.Inited = false;
		if (TmpPet != null)
		{
			this.Inited = true;
			this.pet = TmpPet;

			petController.CreatePet(SlotIndex, pet.Type.get(), pet.GetProperties());
			Mng_Controller.instance.AddPetDamage(pet.GetDamage());

			// -1 means no icon. It stays -1 for any passive value not listed below, and then the
			// passive's stat bonus is skipped as well.
			int PassiveSpriteID = -1;
			switch ((PetPassiveType)pet.Passive)
			{
				case PetPassiveType.DamageRate_All:
					{
						PassiveSpriteID = 0;
						break;
					}
				// All six fruit damage passives share icon frame 1, and the six fruit defence
				// passives below share frame 3.
				case PetPassiveType.DamageRate_Apple:
				case PetPassiveType.DamageRate_Orange:
				case PetPassiveType.DamageRate_Strawberry:
				case PetPassiveType.DamageRate_Pineapple:
				case PetPassiveType.DamageRate_Watermelon:
				case PetPassiveType.DamageRate_Banana:
					{
						PassiveSpriteID = 1;
						break;
					}
				case PetPassiveType.DefensiveRate_All:
					{
						PassiveSpriteID = 2;
						break;
					}
				case PetPassiveType.DefensiveRate_Apple:
				case PetPassiveType.DefensiveRate_Orange:
				case PetPassiveType.DefensiveRate_Strawberry:
				case PetPassiveType.DefensiveRate_Pineapple:
				case PetPassiveType.DefensiveRate_Watermelon:
				case PetPassiveType.DefensiveRate_Banana:
					{
						PassiveSpriteID = 3;
						break;
					}
				case PetPassiveType.IncreaseHealthEarth:
					{
						PassiveSpriteID = 4;
						break;
					}
				case PetPassiveType.GoldBonusRate:
					{
						PassiveSpriteID = 5;
						break;
					}
				case PetPassiveType.DecreaseTimeCharging:
					{
						PassiveSpriteID = 6;
						break;
					}
				case PetPassiveType.Heart:
					{
						PassiveSpriteID = 11;
						break;
					}
				case PetPassiveType.Festival:
					{
						PassiveSpriteID = 12;
						break;
					}
				case PetPassiveType.GetRate_Cube:
					{
						PassiveSpriteID = 13;
						break;
					}
				case PetPassiveType.Increase_IceTime:
					{
						PassiveSpriteID = 16;
						break;
					}
				case PetPassiveType.Increase_StunTime:
					{
						PassiveSpriteID = 17;
						break;
					}
				case PetPassiveType.Shield_Earth:
					{
						PassiveSpriteID = 18;
						break;
					}
				case PetPassiveType.DamageRate_Boss:
					{
						PassiveSpriteID = 19;
						break;
					}
			}

			// SetPassive is called only here, so a passive without an icon frame never changes any
			// stats.
			if (PassiveSpriteID >= 0)
			{
				this.PS_Passive.gameObject.SetActive(true);
				this.PS_Passive.PlayAnim(PassiveSpriteID);
				this.SetPassive(pet.Passive, pet.PassiveLevel.get());
			}
			else
			{
				this.PS_Passive.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each case follows one pattern: clamp PassiveLevel to the last index of that passive's CVPet
	/// table, read the value, and add it to a shared field. For example, with a five-entry table,
	/// level 2 reads entry 2 and level 9 is clamped to 4, so levels past the end all give the top
	/// value. Only the upper end is clamped, so PassiveLevel must not be negative. A passive type
	/// with no case here is ignored.
	/// </summary>
	private void SetPassive(PetPassiveType PassiveType, int PassiveLevel)
	{
		switch (PassiveType)
		{
			case PetPassiveType.DamageRate_All:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_All.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_All.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_All[tmpLv];
					// Adds rather than sets, so bonuses from several pets, or from repeated calls,
					// sum together.
					Mng_PlayValues.instance.DamageRate_All += DamageRatePlus;
					break;
				}
			// The six fruit cases below differ only in which MiniSATI_DamageRate table they read
			// and which same-named Mng_PlayValues field they add to.
			case PetPassiveType.DamageRate_Apple:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Apple.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Apple.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Apple[tmpLv];
					Mng_PlayValues.instance.DamageRate_Apple += DamageRatePlus;
					break;
				}
			case PetPassiveType.DamageRate_Orange:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Orange.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Orange.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Orange[tmpLv];
					Mng_PlayValues.instance.DamageRate_Orange += DamageRatePlus;
					break;
				}
			case PetPassiveType.DamageRate_Strawberry:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Strawberry.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Strawberry.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Strawberry[tmpLv];
					Mng_PlayValues.instance.DamageRate_Strawberry += DamageRatePlus;
					break;
				}
			case PetPassiveType.DamageRate_Pineapple:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Pineapple.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Pineapple.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Pineapple[tmpLv];
					Mng_PlayValues.instance.DamageRate_Pineapple += DamageRatePlus;
					break;
				}
			case PetPassiveType.DamageRate_Watermelon:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Watermelon.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Watermelon.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Watermelon[tmpLv];
					Mng_PlayValues.instance.DamageRate_Watermelon += DamageRatePlus;
					break;
				}
			case PetPassiveType.DamageRate_Banana:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Banana.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Banana.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Banana[tmpLv];
					Mng_PlayValues.instance.DamageRate_Banana += DamageRatePlus;
					break;
				}
			// The defensive cases mirror the damage ones, using the MiniSATI_DefensiveRate tables
			// and the matching DefensiveRate fields.
			case PetPassiveType.DefensiveRate_All:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_All.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_All.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_All[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_All += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Apple:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Apple.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Apple.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Apple[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Apple += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Orange:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Orange.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Orange.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Orange[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Orange += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Strawberry:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Strawberry.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Strawberry.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Strawberry[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Strawberry += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Pineapple:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Pineapple.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Pineapple.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Pineapple[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Pineapple += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Watermelon:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Watermelon.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Watermelon.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Watermelon[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Watermelon += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.DefensiveRate_Banana:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DefensiveRate_Banana.Length)
					{
						tmpLv = CVPet.MiniSATI_DefensiveRate_Banana.Length - 1;
					}

					float DefensiveRatePlus = CVPet.MiniSATI_DefensiveRate_Banana[tmpLv];
					Mng_PlayValues.instance.DefensiveRate_Banana += DefensiveRatePlus;
					break;
				}
			case PetPassiveType.IncreaseHealthEarth:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.IncreaseHealthEarthRate.Length)
					{
						tmpLv = CVPet.IncreaseHealthEarthRate.Length - 1;
					}

					// Unlike the other cases, the table value is a fraction of the Earth's current
					// MaxHealth: rate 0.1 with MaxHealth 500 adds 50. The result therefore depends
					// on what MaxHealth is at the moment this runs, including increases from pets
					// set up earlier.
					float incHealth = CVPet.IncreaseHealthEarthRate[tmpLv] * Mng_Earth.instance.MaxHealth;
					Mng_Earth.instance.IncreaseMaxHealth(incHealth);
					break;
				}
			case PetPassiveType.GoldBonusRate:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_IncreaseRateGoldBonusRate.Length)
					{
						tmpLv = CVPet.MiniSATI_IncreaseRateGoldBonusRate.Length - 1;
					}

					float IncreaseGoldRate = CVPet.MiniSATI_IncreaseRateGoldBonusRate[tmpLv];
					Mng_Score.instance.GoldBonusRateEndGame += IncreaseGoldRate;
					break;
				}
			case PetPassiveType.DecreaseTimeCharging:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.DecreaseRateChargingTime.Length)
					{
						tmpLv = CVPet.DecreaseRateChargingTime.Length - 1;
					}

					float incRate = CVPet.DecreaseRateChargingTime[tmpLv];
					// This bonus is handed to Mng_Controller through a method instead of a direct
					// field increment.
					Mng_Controller.instance.AddDeceasingRateOfFullPowerTime(incRate);
					break;
				}
			case PetPassiveType.Increase_IceTime:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_Increase_IceTime.Length)
					{
						tmpLv = CVPet.MiniSATI_Increase_IceTime.Length - 1;
					}

					float IceTimeAddValue = CVPet.MiniSATI_Increase_IceTime[tmpLv];
					Mng_PlayValues.instance.BonusIceTime += IceTimeAddValue;
					break;
				}
			case PetPassiveType.Increase_StunTime:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_Increase_StunTime.Length)
					{
						tmpLv = CVPet.MiniSATI_Increase_StunTime.Length - 1;
					}

					float StunTimeAddValue = CVPet.MiniSATI_Increase_StunTime[tmpLv];
					Mng_PlayValues.instance.BonusStunTime += StunTimeAddValue;
					break;
				}
			case PetPassiveType.Shield_Earth:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_ShieldRate.Length)
					{
						tmpLv = CVPet.MiniSATI_ShieldRate.Length - 1;
					}

					float ShieldRatePlus = CVPet.MiniSATI_ShieldRate[tmpLv];
					Mng_Earth.instance.ShieldRate += ShieldRatePlus;

					// Shield rate and shield time have separate tables. The level is reset from
					// PassiveLevel and clamped again against the second table's own length, which
					// may differ from the first.
					tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_ShieldTime.Length)
					{
						tmpLv = CVPet.MiniSATI_ShieldTime.Length - 1;
					}

					float ShieldTimePlus = CVPet.MiniSATI_ShieldTime[tmpLv];
					Mng_Earth.instance.ShieldTime += ShieldTimePlus;
					break;
				}
			case PetPassiveType.DamageRate_Boss:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_DamageRate_Boss.Length)
					{
						tmpLv = CVPet.MiniSATI_DamageRate_Boss.Length - 1;
					}

					float DamageRatePlus = CVPet.MiniSATI_DamageRate_Boss[tmpLv];
					Mng_PlayValues.instance.DamageRate_Boss += DamageRatePlus;
					break;
				}
			case PetPassiveType.GetRate_Cube:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_BonusCubeRate.Length)
					{
						tmpLv = CVPet.MiniSATI_BonusCubeRate.Length - 1;
					}

					float BonusCubeRatePlus = CVPet.MiniSATI_BonusCubeRate[tmpLv];
					Mng_PlayValues.instance.BonusCubeRate += BonusCubeRatePlus;
					break;
				}
			case PetPassiveType.Heart:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_ShotHeartRate.Length)
					{
						tmpLv = CVPet.MiniSATI_ShotHeartRate.Length - 1;
					}

					float ShotHeartRatePlus = CVPet.MiniSATI_ShotHeartRate[tmpLv];
					// The Heart and Festival bonuses go to Mng_Controller rather than
					// Mng_PlayValues.
					Mng_Controller.instance.ShotHeartRate += ShotHeartRatePlus;
					break;
				}
			case PetPassiveType.Festival:
				{
					int tmpLv = PassiveLevel;
					if (tmpLv >= CVPet.MiniSATI_ShotFestivalRate.Length)
					{
						tmpLv = CVPet.MiniSATI_ShotFestivalRate.Length - 1;
					}

					float ShotFestivalRatePlus = CVPet.MiniSATI_ShotFestivalRate[tmpLv];
					Mng_Controller.instance.ShotFestivalRate += ShotFestivalRatePlus;
					break;
				}
		}
	}

	/// <summary>
	/// Only hides the icon; the model and the bonuses added in CreatePet stay in place.
	/// </summary>
	public void Die()
	{
		this.PS_Passive.gameObject.SetActive(false);
	}
}
