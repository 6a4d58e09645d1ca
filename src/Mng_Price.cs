using UnityEngine;

/// <summary>
/// Prices of upgrades and purchases. Upgrade prices rise with the level being left; the string
/// forms are plain integers (int.Parse reads them back).
/// </summary>
public static class Mng_Price
{
	/// <summary>
	/// Gold to upgrade the SATI at list position index of GameData.satis from its level.
	/// </summary>
	public static string SATIPrice(int index)
	{
		int level = GameData.satis[index].Level.get();
		return (100 + 150 * level + 20 * level * level).ToString();
	}

	/// <summary>
	/// Gold to upgrade the earth from earthLevel.
	/// </summary>
	public static string EarthPrice(int earthLevel)
	{
		return (80 + 120 * earthLevel + 15 * earthLevel * earthLevel).ToString();
	}

	/// <summary>
	/// Gold to upgrade the pet at list position index of GameData.pets: CV.PetUpgradePrice of its
	/// class at its level (4 is the top level, priced as 3).
	/// </summary>
	public static string MiniSATIPrice(int index, int petClass)
	{
		int level = Mathf.Clamp(GameData.pets[index].Level.get(), 0, CV.PetUpgradePrice.GetLength(1) - 1);
		return CV.PetUpgradePrice[ClampClass(petClass), level].ToString();
	}

	/// <summary>
	/// Gold to fuse pets of a class.
	/// </summary>
	public static int MiniSATIFusionPrice(int petClass)
	{
		return 1000 * (ClampClass(petClass) + 1);
	}

	/// <summary>
	/// Gold a pet sells for: more for a higher class and level.
	/// </summary>
	public static int MiniSATISellPrice(int index)
	{
		Pet pet = GameData.pets[index];
		return 200 * (ClampClass(pet.GetClass()) + 1) * (pet.Level.get() + 1);
	}

	/// <summary>
	/// Gems to reroll a pet's passive: 5, then 5 more for each reroll done, at most 30.
	/// </summary>
	public static int GetPassiveChangePrice(int index)
	{
		int count = GameData.pets[index].PassiveChangeCount.get();
		return Mathf.Min(5 + 5 * count, 30);
	}

	/// <summary>
	/// Price of one blueprint piece of a SATI type (1..5): gems when IsCash is above 0, else gold.
	/// </summary>
	public static int GetSATIBlueprintPrice(int type, int IsCash)
	{
		if (IsCash > 0)
		{
			return 5 + type;
		}
		return 2000 * type;
	}

	/// <summary>
	/// Price of all the pieces of a SATI type the player still lacks (type 1 has 8 pieces, the
	/// others 12), in gems when IsCash is above 0, else in gold.
	/// </summary>
	public static int SATIPriceCalc(int type, int IsCash)
	{
		int total = (type == 1) ? 8 : 12;
		int remain = total;

		for (int i = 0; i < GameData.blueprint.Count; i++)
		{
			if (GameData.blueprint[i].SATIType.get() == type)
			{
				remain = total - GameData.blueprint[i].CurrentCount.get();
				break;
			}
		}

		if (remain < 0)
		{
			remain = 0;
		}

		return GetSATIBlueprintPrice(type, IsCash) * remain;
	}

	static int ClampClass(int petClass)
	{
		return Mathf.Clamp(petClass, 0, CV.PetUpgradePrice.GetLength(0) - 1);
	}
}
