using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Procurios.Public;
using BlackJack.BJBase.CommonData;

/// <summary>
/// The player's whole state and the lookups around it. SaveGameData writes it as JSON, encoded by
/// Encryptor, into PlayerPrefs "GameData"; LoadGameData reads such a text back (GetSaveData gives
/// the stored one). Nothing stored, or a text that cannot be read, gives a new player.
/// The state is first read from PlayerPrefs when GameData is first used.
/// </summary>
public static class GameData
{
	/// <summary>
	/// Forced rewards of the 3-capsule popup: each counter turns 1 once its reward was given.
	/// </summary>
	public static class compulsionReward
	{
		public static int R0;
		public static int R1;
		public static int R2;
		public static int R3;
		public static int R4;
		public static int R5;
		public static int R6;
		public static int R7;
		public static int R8;
	}

	const string SaveKey = "GameData";
	const int SaveVersion = 1;
	const string TimeFormat = "yyyyMMddHHmmss";

	// 신규 유저 시작값
	public const int NewPlayerGold = 0;
	public const int NewPlayerCash = 0;
	public const int PetEventCountMax = 10;

	// 맵 구성: 모드(노말, 하드) x 에피소드 3 x 스테이지 30
	const int MissionCount = 2;
	const int EpisodeCount = 3;
	const int StageCount = 30;

	// 펫 44종: 등급 4단계(11종씩), 속성 4종
	const int PetTypeCount = 44;
	const int PetClassCount = 4;
	const int PetPropertiesCount = 4;

	const int CatTripMinutes = 240;
	const int ShareRewardCash = 5;

	static readonly string[] FurnitureKeys = {"AUDIO", "CARPET", "CAT", "CENTEREMBLEM", "COMPUTER",
		"FLOOR", "INSTRUMENT", "REFRIGERATOR", "TV", "WALL", "WALLDECO"};

	public static UserInfo userinfo;
	public static TutorialInfo tutorial;
	public static ItemInfo items;
	public static List<BlueprintInfo> blueprint;
	public static List<GachaProbInfo> GachaProb;
	public static List<FURNITURE> furniture;
	public static List<Pet> pets;
	public static List<SATI> satis;

	/// <summary>
	/// True when the last LoadGameData read a stored save; false for a new player.
	/// </summary>
	public static bool OnSuccessLoad = false;

	static DateTime savedServerTime;
	static DateTime localTimeAtServerTime;
	static bool hasServerTime = false;
	static TimeSpan timeGapWithServer = TimeSpan.Zero;

	static bool isStageClear = true;

	static GameData()
	{
		LoadGameData(GetSaveData());
	}

	#region Save / Load

	/// <summary>
	/// The save text as stored (encoded), empty when there is none.
	/// </summary>
	public static string GetSaveData()
	{
		return PlayerPrefs.GetString(SaveKey, string.Empty);
	}

	public static void SaveGameData()
	{
		Hashtable root = new Hashtable();
		root["Version"] = SaveVersion;
		root["User"] = FieldsToTable(typeof(UserInfo), userinfo);
		root["Tutorial"] = FieldsToTable(typeof(TutorialInfo), tutorial);
		root["Items"] = FieldsToTable(typeof(ItemInfo), items);
		root["CompulsionReward"] = FieldsToTable(typeof(compulsionReward), null);
		root["Blueprint"] = ListToArray(blueprint);
		root["GachaProb"] = ListToArray(GachaProb);
		root["Furniture"] = ListToArray(furniture);
		root["Pets"] = ListToArray(pets);
		root["SATIs"] = ListToArray(satis);

		string json = JSON.JsonEncode(root);
		PlayerPrefs.SetString(SaveKey, Encryptor.GetEncryptString(json, true));
	}

	/// <summary>
	/// Replaces the state with the save text (as GetSaveData gives it). An empty or unreadable
	/// text starts a new player; values the save does not hold keep the new player's values.
	/// </summary>
	public static void LoadGameData(string saveData)
	{
		SetNewPlayer();
		OnSuccessLoad = false;

		if (string.IsNullOrEmpty(saveData))
		{
			// a new player: the first hero goes in the book, as each later one does (GetSATI)
			BookManager.AddObjectToCollection("SATI", 0);
			return;
		}

		Hashtable root = JSON.JsonDecode(Encryptor.GetDecryptString(saveData, true)) as Hashtable;
		if (root == null)
		{
			Debug.Log("GameData: the save cannot be read, a new player starts.");
			return;
		}

		try
		{
			TableToFields(root["User"] as Hashtable, typeof(UserInfo), userinfo);
			TableToFields(root["Tutorial"] as Hashtable, typeof(TutorialInfo), tutorial);
			TableToFields(root["Items"] as Hashtable, typeof(ItemInfo), items);
			TableToFields(root["CompulsionReward"] as Hashtable, typeof(compulsionReward), null);

			if (root["Blueprint"] is ArrayList) blueprint = ArrayToList<BlueprintInfo>(root["Blueprint"] as ArrayList);
			if (root["GachaProb"] is ArrayList) GachaProb = ArrayToList<GachaProbInfo>(root["GachaProb"] as ArrayList);
			if (root["Furniture"] is ArrayList) furniture = ArrayToList<FURNITURE>(root["Furniture"] as ArrayList);
			if (root["Pets"] is ArrayList) pets = ArrayToList<Pet>(root["Pets"] as ArrayList);
			if (root["SATIs"] is ArrayList) satis = ArrayToList<SATI>(root["SATIs"] as ArrayList);

			for (int i = 0; i < pets.Count; i++)
			{
				// 코드가 없는 펫은 새 코드를 받는다 (팀 저장에 쓰임).
				if (string.IsNullOrEmpty(pets[i].Code))
				{
					pets[i].Code = Pet.NewCode();
				}
			}

			OnSuccessLoad = true;
		}
		catch (Exception e)
		{
			Debug.Log("GameData: the save cannot be read (" + e.Message + "), a new player starts.");
			SetNewPlayer();
		}
	}

	/// <summary>
	/// What a new player has: SATI 0 at level 0, full energy, no gold or gems, no pets or
	/// furniture, empty blueprints of SATI 1..5, and every tutorial still ahead.
	/// </summary>
	static void SetNewPlayer()
	{
		userinfo = new UserInfo();
		userinfo.Gold.set(NewPlayerGold);
		userinfo.Cash.set(NewPlayerCash);
		userinfo.Fatigability.set(FatigabilityForm.MAX_COUNT);
		userinfo.FatigabilityLastChargingTime = GetCurrentServerTime();
		userinfo.PetEventCount.set(PetEventCountMax);

		tutorial = new TutorialInfo();
		items = new ItemInfo();

		blueprint = new List<BlueprintInfo>();
		for (int type = 1; type <= 5; type++)
		{
			blueprint.Add(new BlueprintInfo(type));
		}

		GachaProb = new List<GachaProbInfo>();
		furniture = new List<FURNITURE>();
		pets = new List<Pet>();

		satis = new List<SATI>();
		satis.Add(new SATI(0, 0, 0));

		compulsionReward.R0 = 0;
		compulsionReward.R1 = 0;
		compulsionReward.R2 = 0;
		compulsionReward.R3 = 0;
		compulsionReward.R4 = 0;
		compulsionReward.R5 = 0;
		compulsionReward.R6 = 0;
		compulsionReward.R7 = 0;
		compulsionReward.R8 = 0;
	}

	// 저장: 각 공개 필드를 이름 그대로 (SInt와 int는 숫자, DateTime은 yyyyMMddHHmmss 문자열, enum은 숫자)
	static Hashtable FieldsToTable(Type type, object target)
	{
		Hashtable table = new Hashtable();
		foreach (FieldInfo field in SavedFields(type, target))
		{
			object value = field.GetValue(target);
			if (value is SInt)
			{
				table[field.Name] = ((SInt)value).get();
			}
			else if (value is DateTime)
			{
				table[field.Name] = ((DateTime)value).ToString(TimeFormat, CultureInfo.InvariantCulture);
			}
			else if (value is Enum)
			{
				table[field.Name] = Convert.ToInt32(value);
			}
			else
			{
				table[field.Name] = value;
			}
		}
		return table;
	}

	static void TableToFields(Hashtable table, Type type, object target)
	{
		if (table == null)
			return;

		foreach (FieldInfo field in SavedFields(type, target))
		{
			if (!table.ContainsKey(field.Name) || table[field.Name] == null)
				continue;

			object value = table[field.Name];
			Type fieldType = field.FieldType;

			if (fieldType == typeof(SInt))
			{
				((SInt)field.GetValue(target)).set(Convert.ToInt32(value, CultureInfo.InvariantCulture));
			}
			else if (fieldType == typeof(int))
			{
				field.SetValue(target, Convert.ToInt32(value, CultureInfo.InvariantCulture));
			}
			else if (fieldType == typeof(float))
			{
				field.SetValue(target, Convert.ToSingle(value, CultureInfo.InvariantCulture));
			}
			else if (fieldType == typeof(double))
			{
				field.SetValue(target, Convert.ToDouble(value, CultureInfo.InvariantCulture));
			}
			else if (fieldType == typeof(string))
			{
				field.SetValue(target, value.ToString());
			}
			else if (fieldType == typeof(DateTime))
			{
				field.SetValue(target, DateTime.ParseExact(value.ToString(), TimeFormat, CultureInfo.InvariantCulture));
			}
			else if (fieldType.IsEnum)
			{
				field.SetValue(target, Enum.ToObject(fieldType, Convert.ToInt32(value, CultureInfo.InvariantCulture)));
			}
		}
	}

	static FieldInfo[] SavedFields(Type type, object target)
	{
		BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
		return type.GetFields(flags);
	}

	static ArrayList ListToArray<T>(List<T> list)
	{
		ArrayList array = new ArrayList();
		for (int i = 0; i < list.Count; i++)
		{
			array.Add(FieldsToTable(typeof(T), list[i]));
		}
		return array;
	}

	static List<T> ArrayToList<T>(ArrayList array) where T : new()
	{
		List<T> list = new List<T>();
		for (int i = 0; i < array.Count; i++)
		{
			T item = new T();
			TableToFields(array[i] as Hashtable, typeof(T), item);
			list.Add(item);
		}
		return list;
	}

	#endregion

	#region Server time

	/// <summary>
	/// The server's clock: this device's clock moved by the gap measured at the last server
	/// status (the device clock alone before any).
	/// </summary>
	public static DateTime GetCurrentServerTime()
	{
		return DateTime.Now + timeGapWithServer;
	}

	/// <summary>
	/// Keeps the time the server reported, with the device time it arrived at.
	/// </summary>
	public static void SaveServerTime(DateTime serverTime)
	{
		savedServerTime = serverTime;
		localTimeAtServerTime = DateTime.Now;
		hasServerTime = true;
	}

	/// <summary>
	/// Takes the gap between the kept server time and the device clock as the clock's offset.
	/// </summary>
	public static void RefreshTimeGapWithServer()
	{
		if (hasServerTime)
		{
			timeGapWithServer = savedServerTime - localTimeAtServerTime;
		}
	}

	#endregion

	#region SATI / Pet selection and team

	public static int GetSelectedSATIType()
	{
		int type = PlayerPrefs.GetInt("Selected_SATI", 0);
		if (FindSATI(type) == null)
		{
			type = 0;
		}
		return type;
	}

	/// <summary>
	/// Level of the selected SATI (0 when it is not owned).
	/// </summary>
	public static int GetSelectedSATILevel()
	{
		SATI sati = FindSATI(GetSelectedSATIType());
		if (sati == null)
			return 0;
		return sati.Level.get();
	}

	/// <summary>
	/// Index in pets of the pet in team slot 0 or 1, or -1 for an empty slot (slot 1 is empty
	/// until it is opened).
	/// </summary>
	public static int GetSelectedPetIndex(int slot)
	{
		if (slot == 1 && !CheckOpenSlot())
			return -1;

		int index = PlayerPrefs.GetInt(string.Format("Selected_Pet{0}", slot), -1);
		if (index < 0 || index >= pets.Count)
			return -1;
		return index;
	}

	/// <summary>
	/// Level of the pet in that slot, -1 for an empty slot.
	/// </summary>
	public static int GetSelectedPetLevel(int slot)
	{
		int index = GetSelectedPetIndex(slot);
		if (index < 0)
			return -1;
		return pets[index].Level.get();
	}

	/// <summary>
	/// Whether the second pet slot was bought.
	/// </summary>
	public static bool CheckOpenSlot()
	{
		return userinfo.IsOpenedMiniSATISlot.get() > 0;
	}

	/// <summary>
	/// Index in pets of the pet with that code, -1 when none has it.
	/// </summary>
	public static int GetMiniSATIIndex(string code)
	{
		if (string.IsNullOrEmpty(code))
			return -1;

		for (int i = 0; i < pets.Count; i++)
		{
			if (code.Equals(pets[i].Code))
				return i;
		}
		return -1;
	}

	public static int GetCurrentSelectedTeam()
	{
		return PlayerPrefs.GetInt("CurrentSelectedTeam", 0);
	}

	public static void SetCurrentSelectedTeam(int team)
	{
		PlayerPrefs.SetInt("CurrentSelectedTeam", team);
	}

	/// <summary>
	/// Stores the current selection (SATI type and the codes of the two pets) as the current
	/// team, in PlayerPrefs "SatiTeam_0n".
	/// </summary>
	public static void SetTeam()
	{
		int team = GetCurrentSelectedTeam();
		if (team < 0)
			return;

		string data = string.Format("{0},{1},{2}", GetSelectedSATIType(), SelectedPetCode(0), SelectedPetCode(1));
		PlayerPrefs.SetString(string.Format("SatiTeam_{0:D2}", team + 1), data);
	}

	/// <summary>
	/// Makes a stored team the current selection. An empty text (a team never stored) keeps the
	/// current selection; a pet no longer owned leaves its slot empty.
	/// </summary>
	public static void GetTeam(string team)
	{
		if (string.IsNullOrEmpty(team))
			return;

		string[] parts = team.Split(',');
		if (parts.Length < 3)
			return;

		int satiType;
		if (int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out satiType) && FindSATI(satiType) != null)
		{
			PlayerPrefs.SetInt("Selected_SATI", satiType);
		}
		PlayerPrefs.SetInt("Selected_Pet0", GetMiniSATIIndex(parts[1]));
		PlayerPrefs.SetInt("Selected_Pet1", GetMiniSATIIndex(parts[2]));
	}

	static string SelectedPetCode(int slot)
	{
		int index = GetSelectedPetIndex(slot);
		if (index < 0)
			return string.Empty;
		return pets[index].Code;
	}

	static SATI FindSATI(int type)
	{
		for (int i = 0; i < satis.Count; i++)
		{
			if (satis[i].Type.get() == type)
				return satis[i];
		}
		return null;
	}

	/// <summary>
	/// Gives the player that SATI (level 0) unless already owned, and records it in the book.
	/// </summary>
	public static void GetSATI(int type)
	{
		if (FindSATI(type) == null)
		{
			satis.Add(new SATI(type, 0, 0));
		}
		BookManager.AddObjectToCollection("SATI", type);
		SaveGameData();
	}

	/// <summary>
	/// Blueprint pieces held for that SATI type, 0 when there is no entry.
	/// </summary>
	public static int GetBluePrintCurrentCount(int satiType)
	{
		for (int i = 0; i < blueprint.Count; i++)
		{
			if (blueprint[i].SATIType.get() == satiType)
				return blueprint[i].CurrentCount.get();
		}
		return 0;
	}

	#endregion

	#region Pet class, damage and set

	/// <summary>
	/// Class of a pet type: 0..3, eleven types each (Pet.PetClassType).
	/// </summary>
	public static int GetClassForType(int type)
	{
		int perClass = PetTypeCount / PetClassCount;
		return Mathf.Clamp(type / perClass, 0, PetClassCount - 1);
	}

	/// <summary>
	/// Property of a pet type: 0 rock, 1 ice, 2 electricity, 3 fire, in turn
	/// (Pet.PetPropertiesEffectType).
	/// </summary>
	public static int GetPropertiesForType(int type)
	{
		return Mathf.Abs(type) % PetPropertiesCount;
	}

	/// <summary>
	/// A pet type belongs to a set when it is one of the two set pets of a SATI
	/// (CV.SATI_SetMiniSATIType).
	/// </summary>
	public static bool IsSetMiniSATI(int type)
	{
		for (int i = 0; i < CV.SATI_SetMiniSATIType.GetLength(0); i++)
		{
			if (CV.SATI_SetMiniSATIType[i, 0] == type || CV.SATI_SetMiniSATIType[i, 1] == type)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Which set pets of the selected SATI are in the team: 1 the first, 2 the second, 3 both,
	/// 0 none.
	/// </summary>
	public static int CheckSet()
	{
		int satiType = GetSelectedSATIType();
		if (satiType < 0 || satiType >= CV.SATI_SetMiniSATIType.GetLength(0))
			return 0;

		int result = 0;
		for (int slot = 0; slot < 2; slot++)
		{
			int index = GetSelectedPetIndex(slot);
			if (index < 0)
				continue;

			int petType = pets[index].Type.get();
			if (petType == CV.SATI_SetMiniSATIType[satiType, 0])
				result |= 1;
			if (petType == CV.SATI_SetMiniSATIType[satiType, 1])
				result |= 2;
		}
		return result;
	}

	/// <summary>
	/// The play abilities of the two team pets: one entry per property, whose TotalClass adds
	/// class + 1 of each pet of that property (two top-class pets of one property give 8).
	/// </summary>
	public static List<PetPlayAbilities> GetPetsPlayAbilities(Pet pet0, Pet pet1)
	{
		List<PetPlayAbilities> result = new List<PetPlayAbilities>();
		Pet[] team = new Pet[] { pet0, pet1 };

		for (int i = 0; i < team.Length; i++)
		{
			if (team[i] == null)
				continue;

			int properties = team[i].GetProperties();
			PetPlayAbilities ability = null;
			for (int j = 0; j < result.Count; j++)
			{
				if (result[j].Properties == properties)
				{
					ability = result[j];
					break;
				}
			}

			if (ability == null)
			{
				ability = new PetPlayAbilities();
				ability.Properties = properties;
				result.Add(ability);
			}
			ability.TotalClass += team[i].GetClass() + 1;
		}
		return result;
	}

	/// <summary>
	/// Damage bonus rate of rock pets whose class + 1 sum to totalClass, by the skill level that
	/// sum gives (PetPlayAbilities.GetSkillLevel).
	/// </summary>
	public static float GetRockpetIncreaseDamageRate(int totalClass)
	{
		PetPlayAbilities ability = new PetPlayAbilities();
		ability.TotalClass = totalClass;
		return FrequencyFunction.GetValueInArray(ability.GetSkillLevel(), CVPet.Rock_Normal_BonusDamageRate);
	}

	/// <summary>
	/// Damage of a pet class at a level for the lowest (80%) and the highest (100%) damage share,
	/// shown x100.
	/// </summary>
	public static string[] GetPetDamageForDictionary(int classType, int level)
	{
		float damage = CVPet.GetDefaultDamagePet(classType, level);
		return new string[]
		{
			((int)(damage * 0.8f * 100.05f)).ToString(),
			((int)(damage * 100.05f)).ToString()
		};
	}

	/// <summary>
	/// The team's damage: the selected SATI plus the team pets, raised by the rock pets' bonus.
	/// </summary>
	public static float GetCurDamage()
	{
		float damage = 0f;

		SATI sati = FindSATI(GetSelectedSATIType());
		if (sati != null)
		{
			damage += sati.GetDamage();
		}

		int rockClass = 0;
		for (int slot = 0; slot < 2; slot++)
		{
			int index = GetSelectedPetIndex(slot);
			if (index < 0)
				continue;

			damage += pets[index].GetDamage();
			if (pets[index].GetProperties() == (int)Pet.PetPropertiesEffectType.Etc)
			{
				rockClass += pets[index].GetClass() + 1;
			}
		}

		if (rockClass > 0)
		{
			damage *= 1f + GetRockpetIncreaseDamageRate(rockClass);
		}
		return damage;
	}

	/// <summary>
	/// Difficulty 0..CV.DifficultySection.Length of a stage for a damage: the number of sections
	/// the ratio of the stage's recommended damage to that damage exceeds.
	/// </summary>
	public static int GetDifficultyLevel(float curDamage, int missionLevel, int episode, int stage)
	{
		if (curDamage <= 0f)
			return CV.DifficultySection.Length;

		float ratio = GetRecommendedDamage(missionLevel, episode, stage) / curDamage;
		int level = 0;
		for (int i = 0; i < CV.DifficultySection.Length; i++)
		{
			float section = CV.DifficultySection[i];
			if (ratio > section)
				level++;
		}
		return level;
	}

	/// <summary>
	/// Damage a stage asks for: from a new player's damage at the first normal stage up to the
	/// full team (strongest SATI at level 29, two top pets at level 4) at the last hard stage,
	/// rising with the square of the stage's place on that way.
	/// </summary>
	static float GetRecommendedDamage(int missionLevel, int episode, int stage)
	{
		int last = MissionCount * EpisodeCount * StageCount - 1;
		int place = (missionLevel * EpisodeCount + episode) * StageCount + stage;
		float progress = Mathf.Clamp01(place / (float)last);

		float start = CVSATI.GetDefaultDamageSATI(0, 0);
		float top = CVSATI.GetDefaultDamageSATI((int)SATI.SATIType.Boom, 29)
			+ CVPet.GetDefaultDamagePet((int)Pet.PetClassType.Pet_C, 4) * 2f;

		return start + (top - start) * progress * progress;
	}

	#endregion

	#region Level and exp

	/// <summary>
	/// Exp needed to go from that (0-based) level to the next.
	/// </summary>
	public static int GetLevelUpExp(int level)
	{
		return 100 + Mathf.Max(0, level) * 60;
	}

	/// <summary>
	/// Share of the level's exp reached (not capped at 1).
	/// </summary>
	public static float GetExpPercent(int level, int exp)
	{
		return exp / (float)GetLevelUpExp(level);
	}

	#endregion

	#region Names and notes

	public static string SetSATIName(int type)
	{
		return Localization.instance.Get(string.Format("SATI{0}Name", type));
	}

	public static string SetSATINote(int type)
	{
		return Localization.instance.Get(string.Format("SATI{0}Note", type));
	}

	public static string SetMiniSATIName(int type)
	{
		return Localization.instance.Get(string.Format("MiniSATI{0}Name", type));
	}

	public static string SetMiniSATINote(int type)
	{
		return Localization.instance.Get(string.Format("MiniSATI{0}Note", type));
	}

	/// <summary>
	/// Name of a fruit by its enemy id (10 apple, 40 orange, 1000 apple boss, 100 apple ship...).
	/// </summary>
	public static string SetFruitName(int type)
	{
		return Localization.instance.Get(string.Format("Fruit{0}Name", type));
	}

	public static string SetFruitNote(int type)
	{
		return Localization.instance.Get(string.Format("Fruit{0}Note", type));
	}

	/// <summary>
	/// The fruit's name in the form a mission sentence takes it ("apples" ...).
	/// </summary>
	public static string SetPronounFruitName(int type)
	{
		return Localization.instance.Get(string.Format("Fruit{0}Pronoun", type));
	}

	/// <summary>
	/// Name of a furniture variant: kind key + variant, e.g. "TV2".
	/// </summary>
	public static string GetFurnitureName(int number, int index)
	{
		if (number < 0 || number >= FurnitureKeys.Length)
			return string.Empty;
		return Localization.instance.Get(FurnitureKeys[number] + index.ToString());
	}

	/// <summary>
	/// Name of the variant of that kind the home shows now (PlayerPrefs under the kind's name).
	/// </summary>
	public static string GetCurrentFurnitureName(CV.furniture kind)
	{
		return GetFurnitureName((int)kind, PlayerPrefs.GetInt(kind.ToString(), 0));
	}

	/// <summary>
	/// Writes the passive's name into the text, coloured by grade (0 normal white, 1 rare cyan,
	/// 2 epic yellow).
	/// </summary>
	public static void GetSkillName(PetPassiveType type, int levelType, SpriteText text)
	{
		if (text == null)
			return;

		if (type == PetPassiveType.None)
		{
			text.Text = string.Empty;
			return;
		}

		text.Text = Localization.instance.Get(string.Format("PetPassive{0}Name", (int)type));

		Color color = Color.white;
		switch (levelType)
		{
		case 1:
			color = new Color(169f / 255f, 1f, 1f);
			break;
		case 2:
			color = new Color(1f, 1f, 137f / 255f);
			break;
		}
		text.Color = color;
	}

	/// <summary>
	/// The passive's note with its value at that level ({0} in the text).
	/// </summary>
	public static string GetSkillNote(PetPassiveType type, int passiveLevel)
	{
		if (type == PetPassiveType.None)
			return string.Empty;

		string note = Localization.instance.Get(string.Format("PetPassive{0}Note", (int)type));
		return string.Format(note, GetPassiveValueText(type, passiveLevel));
	}

	/// <summary>
	/// The passive's longer note with its values at every grade ({0} in the text).
	/// </summary>
	public static string GetSkillNoteMore(PetPassiveType type)
	{
		if (type == PetPassiveType.None)
			return string.Empty;

		string note = Localization.instance.Get(string.Format("PetPassive{0}NoteMore", (int)type));
		string values = string.Format("{0} / {1} / {2}", GetPassiveValueText(type, 0), GetPassiveValueText(type, 1), GetPassiveValueText(type, 2));
		return string.Format(note, values);
	}

	static string GetPassiveValueText(PetPassiveType type, int level)
	{
		bool isTime = false;
		float[] table = GetPassiveTable(type, out isTime);
		if (table == null)
			return string.Empty;

		float value = FrequencyFunction.GetValueInArray(level, table);
		if (isTime)
			return value.ToString("0.#", CultureInfo.InvariantCulture);
		return Mathf.RoundToInt(value * 100f).ToString();
	}

	// 패시브별 수치 테이블 (AIPet.SetPassive와 같은 테이블)
	static float[] GetPassiveTable(PetPassiveType type, out bool isTime)
	{
		isTime = false;
		switch (type)
		{
		case PetPassiveType.DamageRate_All:				return CVPet.MiniSATI_DamageRate_All;
		case PetPassiveType.DamageRate_Apple:			return CVPet.MiniSATI_DamageRate_Apple;
		case PetPassiveType.DamageRate_Orange:			return CVPet.MiniSATI_DamageRate_Orange;
		case PetPassiveType.DamageRate_Strawberry:		return CVPet.MiniSATI_DamageRate_Strawberry;
		case PetPassiveType.DamageRate_Pineapple:		return CVPet.MiniSATI_DamageRate_Pineapple;
		case PetPassiveType.DamageRate_Watermelon:		return CVPet.MiniSATI_DamageRate_Watermelon;
		case PetPassiveType.DamageRate_Banana:			return CVPet.MiniSATI_DamageRate_Banana;
		case PetPassiveType.DamageRate_Boss:			return CVPet.MiniSATI_DamageRate_Boss;
		case PetPassiveType.DefensiveRate_All:			return CVPet.MiniSATI_DefensiveRate_All;
		case PetPassiveType.DefensiveRate_Apple:		return CVPet.MiniSATI_DefensiveRate_Apple;
		case PetPassiveType.DefensiveRate_Orange:		return CVPet.MiniSATI_DefensiveRate_Orange;
		case PetPassiveType.DefensiveRate_Strawberry:	return CVPet.MiniSATI_DefensiveRate_Strawberry;
		case PetPassiveType.DefensiveRate_Pineapple:	return CVPet.MiniSATI_DefensiveRate_Pineapple;
		case PetPassiveType.DefensiveRate_Watermelon:	return CVPet.MiniSATI_DefensiveRate_Watermelon;
		case PetPassiveType.DefensiveRate_Banana:		return CVPet.MiniSATI_DefensiveRate_Banana;
		case PetPassiveType.IncreaseHealthEarth:		return CVPet.IncreaseHealthEarthRate;
		case PetPassiveType.GoldBonusRate:				return CVPet.MiniSATI_IncreaseRateGoldBonusRate;
		case PetPassiveType.DecreaseTimeCharging:		return CVPet.DecreaseRateChargingTime;
		case PetPassiveType.Heart:						return CVPet.MiniSATI_ShotHeartRate;
		case PetPassiveType.Festival:					return CVPet.MiniSATI_ShotFestivalRate;
		case PetPassiveType.GetRate_Cube:				return CVPet.MiniSATI_BonusCubeRate;
		case PetPassiveType.Shield_Earth:				return CVPet.MiniSATI_ShieldRate;
		case PetPassiveType.Increase_IceTime:			isTime = true; return CVPet.MiniSATI_Increase_IceTime;
		case PetPassiveType.Increase_StunTime:			isTime = true; return CVPet.MiniSATI_Increase_StunTime;
		}
		return null;
	}

	#endregion

	#region Cat

	/// <summary>
	/// The cat (furniture CAT variant) the home shows, if owned; else the first cat owned; -1 when
	/// the player has no cat.
	/// </summary>
	public static int AvailableCatIndex()
	{
		int selected = PlayerPrefs.GetInt(CV.furniture.CAT.ToString(), 0);
		int first = -1;
		for (int i = 0; i < furniture.Count; i++)
		{
			if (furniture[i].Number != (int)CV.furniture.CAT)
				continue;

			if (furniture[i].Index == selected)
				return selected;
			if (first < 0 || furniture[i].Index < first)
				first = furniture[i].Index;
		}
		return first;
	}

	/// <summary>
	/// Sends the cat on a trip: it comes back with a reward CatTripMinutes from now.
	/// </summary>
	public static void SetCatRuturnTime(int catIndex)
	{
		userinfo.CatReturnTime = GetCurrentServerTime().AddMinutes(CatTripMinutes);
		SaveGameData();
	}

	/// <summary>
	/// Seconds since the cat came back: negative while it is still away.
	/// </summary>
	public static int GetRaminTimeOfCat()
	{
		return (int)(GetCurrentServerTime() - userinfo.CatReturnTime).TotalSeconds;
	}

	/// <summary>
	/// Makes sure an owned cat has a trip running: a return time never set, or further away than
	/// one trip (the clock went back), starts a trip from now.
	/// </summary>
	public static void CheckAvailableCatTimer()
	{
		int catIndex = AvailableCatIndex();
		if (catIndex < 0)
			return;

		DateTime now = GetCurrentServerTime();
		if (userinfo.CatReturnTime == DateTime.MinValue || (userinfo.CatReturnTime - now).TotalMinutes > CatTripMinutes)
		{
			SetCatRuturnTime(catIndex);
		}
	}

	#endregion

	#region Share reward, notifications, stage result

	/// <summary>
	/// The share reward can be taken once a day (server date).
	/// </summary>
	public static bool IsValidGetShareReward()
	{
		return userinfo.ShareRewardTime.Date < GetCurrentServerTime().Date;
	}

	/// <summary>
	/// Gives the share reward (ShareRewardCash gems) if it can be taken today, and hides its badge.
	/// </summary>
	public static void GetShareReward(GameObject rewardBadge)
	{
		if (IsValidGetShareReward())
		{
			userinfo.ShareRewardTime = GetCurrentServerTime();
			Mng_Wallet.Instance.GetCash(ShareRewardCash, true);
			Mng_Wallet.Instance.RenewCash(null);
		}

		if (rewardBadge != null)
		{
			rewardBadge.SetActive(false);
		}
	}

	/// <summary>
	/// Raises the "new" badge of that kind; "Ticket" is the capsule ticket badge (PlayerPrefs
	/// CuponNoti) the stage map and pet menu show.
	/// </summary>
	public static void SetNewNotification(string kind)
	{
		switch (kind)
		{
		case "Ticket":
			PlayerPrefs.SetInt("CuponNoti", 1);
			break;
		default:
			PlayerPrefs.SetInt(kind + "Noti", 1);
			break;
		}
	}

	/// <summary>
	/// Whether the last stage played was cleared (true until a stage is failed).
	/// </summary>
	public static bool IsStageClear()
	{
		return isStageClear;
	}

	public static void SetStageClearState(bool isClear)
	{
		isStageClear = isClear;
	}

	#endregion
}
