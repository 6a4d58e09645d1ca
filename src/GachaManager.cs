using UnityEngine;

/// <summary>
/// 미니 SATI 뽑기 (capsule pickup). Draws pet types by the odds of GameData.GachaProb: one entry
/// per rarity, where the rarities Class_F..Class_C are the pet classes (eleven pet types each,
/// GameData.GetClassForType) and Event is the chance of the event pet in an event draw. A new
/// player's save has no entries, so Initialize adds the missing ones with their default odds.
/// A normal capsule draws over all classes, a rare capsule over Class_E and up.
/// </summary>
public static class GachaManager
{
	public enum RareType
	{
		Class_F = 0,
		Class_E,
		Class_D,
		Class_C,
		Event,
	}

	// 기본 확률 (%), RareType 순서. Event: 이벤트 뽑기 한 번에 이벤트 펫이 나올 확률 (서버의 배율이 곱해짐).
	static readonly int[] DefaultProb = { 70, 24, 5, 1, 5 };

	// 등급당 펫 종류 수 (44종 / 4등급)
	public const int TypesPerClass = 11;
	public const int ClassCount = 4;

	/// <summary>
	/// Adds to GameData.GachaProb every rarity it does not hold yet, at its default odds. Entries
	/// already there keep their current odds.
	/// </summary>
	public static void Initialize()
	{
		for (int i = 0; i < DefaultProb.Length; i++)
		{
			if (GetProbInfo((RareType)i) == null)
			{
				GameData.GachaProb.Add(new GachaProbInfo(i, DefaultProb[i]));
			}
		}
	}

	public static GachaProbInfo GetProbInfo(RareType type)
	{
		for (int i = 0; i < GameData.GachaProb.Count; i++)
		{
			if (GameData.GachaProb[i].RareIs_1.get() == (int)type)
				return GameData.GachaProb[i];
		}
		return null;
	}

	/// <summary>
	/// While a pet event runs, the event pet's chance is its default times the event's scale
	/// (Mng_Server.IsPetEvent puts it back to the default when the event is over).
	/// </summary>
	public static void SetEventScale(int scale)
	{
		Initialize();

		GachaProbInfo info = GetProbInfo(RareType.Event);
		info.Prob.set(info.DefaultProb.get() * Mathf.Max(1, scale));
	}

	/// <summary>
	/// A pet type from a normal capsule: a class by the odds of Class_F..Class_C, then one of that
	/// class's types at random.
	/// </summary>
	public static int DrawNormal()
	{
		return GetRandomTypeOfClass(DrawClass(0));
	}

	/// <summary>
	/// A pet type from a rare capsule: as a normal one, without the lowest class.
	/// </summary>
	public static int DrawRare()
	{
		return GetRandomTypeOfClass(DrawClass(1));
	}

	/// <summary>
	/// Whether an event draw brings the event pet (by the current odds of the Event entry).
	/// </summary>
	public static bool DrawEvent()
	{
		Initialize();

		int prob = GetProbInfo(RareType.Event).Prob.get();
		return Random.Range(0, 100) < prob;
	}

	static int DrawClass(int lowestClass)
	{
		Initialize();

		int total = 0;
		for (int c = lowestClass; c < ClassCount; c++)
		{
			total += Mathf.Max(0, GetProbInfo((RareType)c).Prob.get());
		}

		if (total <= 0)
			return lowestClass;

		// 0..total-1 을 누적 확률 구간에 넣는다.
		int roll = Random.Range(0, total);
		for (int c = lowestClass; c < ClassCount; c++)
		{
			roll -= Mathf.Max(0, GetProbInfo((RareType)c).Prob.get());
			if (roll < 0)
				return c;
		}
		return ClassCount - 1;
	}

	public static int GetRandomTypeOfClass(int petClass)
	{
		petClass = Mathf.Clamp(petClass, 0, ClassCount - 1);
		return petClass * TypesPerClass + Random.Range(0, TypesPerClass);
	}

	/// <summary>
	/// The n-th pet type of a class (n 0..10), as the tutorials hand out a fixed pet.
	/// </summary>
	public static int TypeOfClass(int petClass, int n)
	{
		petClass = Mathf.Clamp(petClass, 0, ClassCount - 1);
		return petClass * TypesPerClass + Mathf.Clamp(n, 0, TypesPerClass - 1);
	}
}
