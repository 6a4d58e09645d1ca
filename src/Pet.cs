using UnityEngine;

/// <summary>
/// A mini SATI (pet) the player owns. Type is the pet (0..43); its class and property follow from
/// the type (GameData.GetClassForType, GetPropertiesForType). Level 0..4, DamageRate the pet's own
/// share 0.8..1 of its class damage, and one passive skill: Passive, its grade PassiveLevelType
/// (0 normal, 1 rare, 2 epic) and PassiveLevel, the row of the passive's value table. Code tells
/// pets apart, so a team keeps its pets when the list order changes.
/// </summary>
public class Pet
{
	/// <summary>
	/// Classes by GetClass(); Pet_C is the highest.
	/// </summary>
	public enum PetClassType
	{
		Pet_F = 0,
		Pet_E,
		Pet_D,
		Pet_C,
	}

	/// <summary>
	/// Properties by GetProperties(): the kind of charge effect the pet brings (Etc is the rock).
	/// </summary>
	public enum PetPropertiesEffectType
	{
		Etc = 0,
		Ice,
		Electricity,
		Fire,
	}

	static int codeCounter = 0;

	public string Code = string.Empty;
	public SInt Type = new SInt();
	public SInt Level = new SInt();
	public float DamageRate = 1f;
	public PetPassiveType Passive = PetPassiveType.None;
	public SInt PassiveLevel = new SInt();
	public SInt PassiveLevelType = new SInt();
	public SInt PassiveChangeCount = new SInt();

	public Pet()
	{
	}

	/// <summary>
	/// A newly found pet of that type: level 0, a random damage share and a random passive.
	/// </summary>
	public Pet(int type)
	{
		Code = NewCode();
		Type.set(type);
		DamageRate = FrequencyFunction.GetRandomValue(0.8f, 1f);
		SetPassive();
	}

	public Pet(int type, int level, int passiveLevel, float damageRate, PetPassiveType passive, int passiveLevelType, int passiveChangeCount)
	{
		Code = NewCode();
		Type.set(type);
		Level.set(level);
		PassiveLevel.set(passiveLevel);
		DamageRate = damageRate;
		Passive = passive;
		PassiveLevelType.set(passiveLevelType);
		PassiveChangeCount.set(passiveChangeCount);
	}

	public static string NewCode()
	{
		codeCounter++;
		return string.Format("{0:x}{1:x4}", System.DateTime.Now.Ticks, codeCounter & 0xFFFF);
	}

	public int GetClass()
	{
		return GameData.GetClassForType(Type.get());
	}

	public int GetProperties()
	{
		return GameData.GetPropertiesForType(Type.get());
	}

	/// <summary>
	/// The class damage at the pet's level, times its own share.
	/// </summary>
	public float GetDamage()
	{
		return CVPet.GetDefaultDamagePet(GetClass(), Level.get()) * DamageRate;
	}

	/// <summary>
	/// Draws a new passive skill and grade (normal 70%, rare 25%, epic 5%); the value row follows
	/// the grade.
	/// </summary>
	public void SetPassive()
	{
		Passive = (PetPassiveType)Random.Range((int)PetPassiveType.DamageRate_All, (int)PetPassiveType.DamageRate_Boss + 1);

		int roll = Random.Range(0, 100);
		int grade = 0;
		if (roll >= 95)
		{
			grade = 2;
		}
		else if (roll >= 70)
		{
			grade = 1;
		}
		PassiveLevelType.set(grade);
		PassiveLevel.set(grade);
	}
}
