using UnityEngine;

/// <summary>
/// 일일 미션에 대한 데이터를 갖은 클래스
/// </summary>
public class DailyMission {
	/// <summary>
	/// Kind given to CreateMission; CVDailyMission derives GoalCount from it together with Level.
	/// </summary>
	public MissionKind	mKind;		// 어떤 미션인지
	public MissionReward mReward;	// 어떤 보상을 줄 것인지

	public SInt		Level=new SInt();			// 현재 미션의 레벨
	public SInt		Count=new SInt();			// 현재 수행한 횟수
	public SInt		GoalCount=new SInt();		// 목표 횟수
	public SInt		ClearFlag=new SInt();		// 클리어 유무
	public SInt		GetRewardFlag=new SInt();	// 클리어 했고, 클리어 보상을 받았는지 여부
	public SInt		RewardCount=new SInt();		// 보상갯수

	public DailyMission()
	{
	}

	/// <summary>
	/// mk : Kind, level : 레벨, mR : Reward
	/// </summary>
	public void CreateMission(MissionKind mk, int level, MissionReward mR, int rewardCount)
	{
		mKind = mk;
		Level.set(level);

		Count.set(0);
		ClearFlag.set(0);
		GetRewardFlag.set(0);

		mReward = mR;
		RewardCount.set(rewardCount);

		// GoalCount is derived from kind and level, so it must be set after both are stored.
		GoalCount.set( CVDailyMission.GetMissionStandardValue(mKind, Level.get()) );
	}

	/// <summary>
	/// Marks the mission cleared once Count reaches GoalCount, at most once per mission. Returns
	/// true only on that first clear. The mission is saved on every call, cleared or not.
	/// </summary>
	private bool CheckComplete()
	{
		bool res=false;
		if((Count.get() >= GoalCount.get()) && ClearFlag.get() == 0)
		{
			// Clamp so the shown progress never passes the goal; goal 10 and count 13 is stored as
			// 10.
			Count.set(GoalCount.get());
			ClearFlag.set(1);
			res = true;

			// 배너 표시
			if (Mng_DailyMission.Instance != null) {
				Mng_DailyMission.Instance.CreateBanner (this);
			}
		}

		// 정보를 바로 저장한다.
		if(Mng_DailyMission.Instance != null)
			Mng_DailyMission.Instance.SaveMission();

		return res;
	}

	public void AddValue(int value)
	{
		Count.Add(value);
		CheckComplete();
	}

	/// <summary>
	/// Sets Count outright instead of adding to it. A value below the goal leaves Count at 0, not
	/// at the value passed.
	/// </summary>
	public void CompleteValue(int value)
	{
		Count.set(value);
		bool ret = CheckComplete();

		// 강제로 완료가 되지 않았으면 다시 제로로
		if (!ret) {
			Count.set(0);
		}
	}
}

/// <summary>
/// 모든 미션 클리어 상자의 보상 정보
/// </summary>
public class AllClearRewadInfo {
	public MissionReward	AllClearReward;
	public SInt	 AllClearRewardCount=new SInt();
	/// <summary>
	/// Set once per all-clear box through Setting; the type and index ranges are the ones in these
	/// comments.
	/// </summary>
	public SInt	 BlueprintType=new SInt();	// 난이방식(일반, 실버, 실버, 골드)
	public SInt	 FurnitureType = new SInt();		// 가구타입 (1 앤티크, 2 아르데코, 3 모던)
	public SInt	 FurnitureIndex = new SInt();	// 가구인덱스(1~9)

	public AllClearRewadInfo()
	{
	}

	public void Setting(MissionReward mr, int rewardCount, int blueprintType, int furnitureTpye, int furnitureIndex)
	{
		AllClearReward	=mr;
		AllClearRewardCount.set(rewardCount);
		BlueprintType.set(blueprintType);
		FurnitureType.set(furnitureTpye);
		FurnitureIndex.set(furnitureIndex);
	}

}

/// <summary>
/// 일일 미션 매니저. Three missions a server day, each with its reward, and the all-clear box once
/// all three are cleared. Play and lobby code count progress with AddValue/CompleteValue; the
/// mission box (MessageBox_DailyMission) shows them and claims the rewards here.
/// The missions are kept in PlayerPrefs "DailyMission" (JSON, encoded by Encryptor) and held in
/// one shared list, so every copy of the manager (it moves under the ResolutionController and so
/// lives on into the play and home scenes) works on the same missions. The list is read again from
/// the prefs whenever it is used.
/// </summary>
public class Mng_DailyMission : MonoBehaviour
{
	public const int MissionCount = 3;

	const string SaveKey = "DailyMission";
	const string DayFormat = "yyyyMMdd";

	// 미션 레벨을 가르는 유저 레벨: 10 미만 쉬움, 20 미만 보통, 그 이상 어려움
	const int NormalMissionUserLevel = 10;
	const int HardMissionUserLevel = 20;

	// 클리어 보상의 종류: [미션 레벨, CVDailyMission.MissionClearRewardProb의 열]
	static readonly MissionReward[,] ClearRewardKinds = {
		{ MissionReward.Gold, MissionReward.Gold, MissionReward.NormalTicket },
		{ MissionReward.Gold, MissionReward.Gold, MissionReward.NormalTicket },
		{ MissionReward.Gold, MissionReward.Gold, MissionReward.RareTicket } };

	// 모두 클리어 보상의 종류: CVDailyMission.MissionAllClearRewardProb / Count 의 행
	static readonly MissionReward[] AllClearRewardKinds = {
		MissionReward.Gold, MissionReward.Gold, MissionReward.Battery, MissionReward.Cash,
		MissionReward.NormalTicket, MissionReward.NormalTicket, MissionReward.Battery,
		MissionReward.NormalCube, MissionReward.SilverCube, MissionReward.RareTicket,
		MissionReward.Blueprint };

	// 미션 종류가 열리는 맵 진행도 (에피소드*30 + 라운드), 처음 날의 미션은 ForceMissions
	static readonly MissionKind[] MissionKinds = {
		MissionKind.B_1_GamePlay, MissionKind.B_1_GetGold, MissionKind.A_1_EnemiesKill_Apple,
		MissionKind.A_1_GameClear_Star2, MissionKind.A_2_OneGameCombo, MissionKind.A_1_EnemiesKill_Orange,
		MissionKind.A_2_OneShotCombo, MissionKind.A_1_GameClear_Star3, MissionKind.A_1_EnemiesKill_Strawberry,
		MissionKind.A_1_EnemiesKill_AppleShip, MissionKind.A_1_EnemiesKill_AppleBoss, MissionKind.A_1_EnemiesKill_Pineapple,
		MissionKind.A_1_EnemiesKill_OrangeBoss, MissionKind.A_1_EnemiesKill_Watermelon, MissionKind.A_1_EnemiesKill_Pear,
		MissionKind.A_1_EnemiesKill_Banana, MissionKind.A_1_EnemiesKill_BigApple };
	static readonly int[] MissionOpenProgress = {
		0, 0, 0,
		1, 1, 3,
		3, 5, 8,
		8, 10, 13,
		15, 18, 23,
		30, 38 };

	static readonly MissionKind[] ForceMissions = {
		MissionKind.B_1_GamePlay, MissionKind.A_1_EnemiesKill_Apple, MissionKind.A_1_GameClear_Star2 };
	static readonly MissionReward[] ForceMissionRewards = {
		MissionReward.Battery, MissionReward.Gold, MissionReward.Gold };

	static System.Collections.Generic.List<DailyMission> Missions = new System.Collections.Generic.List<DailyMission>();
	static AllClearRewadInfo AllClearReward = new AllClearRewadInfo();
	static SInt AllClearGetFlag = new SInt();
	static string MissionDay = string.Empty;

	static Mng_DailyMission s_Instance = null;
	public static Mng_DailyMission Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Mng_DailyMission)) as Mng_DailyMission;
			}

			return s_Instance;
		}
	}

	void Start()
	{
		ResolutionController rc = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if (rc != null)
		{
			transform.parent = rc.transform;
			transform.localScale = Vector3.one;
		}

		Mng_DailyMission[] managers = FindObjectsOfType(typeof(Mng_DailyMission)) as Mng_DailyMission[];
		if (managers != null && managers.Length > 1)
		{
			for (int i = 0; i < managers.Length; i++)
			{
				if (managers[i] != this)
				{
					Destroy(managers[i].gameObject);
				}
			}
		}

		s_Instance = this;
	}

	#region Missions

	/// <summary>
	/// Called when the lobby opens: a new server day (or the first run) gives three new missions
	/// and a new all-clear box, and raises the new-mission mark of the lobby's mission button.
	/// </summary>
	public void Initialize()
	{
		LoadMission();

		string today = GameData.GetCurrentServerTime().ToString(DayFormat);
		if (Missions.Count == 0 || !string.Equals(MissionDay, today))
		{
			bool IsFirstDay = !PlayerPrefs.HasKey(SaveKey);
			CreateMissions(today, IsFirstDay);
			SaveMission();

			PlayerPrefs.SetInt("NewMissionFlag", 1);
			if (Mng_Stage.Instance != null)
				Mng_Stage.Instance.NewMissionSetting();
		}
	}

	public System.Collections.Generic.List<DailyMission> GetMission()
	{
		LoadMission();

		if (Missions.Count == 0)
		{
			Initialize();
		}

		return Missions;
	}

	/// <summary>
	/// Counts progress on the uncleared missions of that kind.
	/// </summary>
	public void AddValue(MissionKind kind, int value)
	{
		LoadMission();

		for (int i = 0; i < Missions.Count; i++)
		{
			if (Missions[i].mKind == kind && Missions[i].ClearFlag.get() == 0)
			{
				Missions[i].AddValue(value);
			}
		}
	}

	/// <summary>
	/// For "in one game" missions: the value of this game alone clears the mission or leaves it
	/// at 0.
	/// </summary>
	public void CompleteValue(MissionKind kind, int value)
	{
		LoadMission();

		for (int i = 0; i < Missions.Count; i++)
		{
			if (Missions[i].mKind == kind && Missions[i].ClearFlag.get() == 0)
			{
				Missions[i].CompleteValue(value);
			}
		}
	}

	/// <summary>
	/// Pays the reward of a cleared mission once (index in GetMission's list).
	/// </summary>
	public void GetReward(int index)
	{
		LoadMission();

		if (index < 0 || index >= Missions.Count)
			return;

		DailyMission mission = Missions[index];
		if (mission.ClearFlag.get() == 0 || mission.GetRewardFlag.get() > 0)
			return;

		// 보상을 주기 전에 먼저 저장 (골드 보상은 골드 미션을 다시 세므로)
		mission.GetRewardFlag.set(1);
		SaveMission();

		GiveReward(mission.mReward, mission.RewardCount.get(), 0);
	}

	/// <summary>
	/// Opens the mission box (the start-up popup queue does so while a reward waits).
	/// </summary>
	public void ForceOpenDailyMissionUI()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_DailyMission(new Vector3(0f, 0f, -100f));
		}
		else if (Mng_MessageBoxStack.Instance != null)
		{
			Mng_MessageBoxStack.Instance.ShowNextPopup(false);
		}
	}

	/// <summary>
	/// A mission was just cleared: the lobby's mission button gets its new mark, and a line with
	/// the mission rises on the screen.
	/// </summary>
	public void CreateBanner(DailyMission mission)
	{
		PlayerPrefs.SetInt("NewMissionFlag", 1);

		if (Mng_Stage.Instance != null)
		{
			Mng_Stage.Instance.NewMissionSetting();
		}

		Effect_FadeUpText banner = Instantiate(Resources.Load("Prefabs/MessageBox/Object/FadeUpText", typeof(Effect_FadeUpText)),
			new Vector3(0f, Screen.height * 0.3f, -200f), Quaternion.identity) as Effect_FadeUpText;
		if (banner != null)
		{
			string text = string.Format("{0}\n{1}", CVDailyMission.GetMissionString(mission.mKind, mission.GoalCount.get()),
				Localization.instance.Get("UIMissionComplete"));
			banner.Init(text, Color.yellow);
		}
	}

	#endregion

	#region All clear

	public AllClearRewadInfo GetAllClearReward()
	{
		LoadMission();
		return AllClearReward;
	}

	/// <summary>
	/// True while the all-clear box can be opened: all missions cleared and the box not yet taken.
	/// </summary>
	public bool IsValidAllClearGetReward()
	{
		LoadMission();

		if (Missions.Count == 0 || AllClearGetFlag.get() > 0)
			return false;

		for (int i = 0; i < Missions.Count; i++)
		{
			if (Missions[i].ClearFlag.get() == 0)
				return false;
		}

		return true;
	}

	public bool IsGetCompleteAllClearReward()
	{
		LoadMission();
		return AllClearGetFlag.get() > 0;
	}

	public void AllClearGetReward()
	{
		if (!IsValidAllClearGetReward())
			return;

		AllClearGetFlag.set(1);
		SaveMission();

		GiveReward(AllClearReward.AllClearReward, AllClearReward.AllClearRewardCount.get(), AllClearReward.BlueprintType.get());
	}

	#endregion

	#region Save / Load

	public void SaveMission()
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		for (int i = 0; i < Missions.Count; i++)
		{
			System.Collections.Hashtable data = new System.Collections.Hashtable();
			data["K"] = (int)Missions[i].mKind;
			data["R"] = (int)Missions[i].mReward;
			data["L"] = Missions[i].Level.get();
			data["C"] = Missions[i].Count.get();
			data["G"] = Missions[i].GoalCount.get();
			data["CF"] = Missions[i].ClearFlag.get();
			data["RF"] = Missions[i].GetRewardFlag.get();
			data["RC"] = Missions[i].RewardCount.get();
			list.Add(data);
		}

		System.Collections.Hashtable allClear = new System.Collections.Hashtable();
		allClear["R"] = (int)AllClearReward.AllClearReward;
		allClear["RC"] = AllClearReward.AllClearRewardCount.get();
		allClear["BT"] = AllClearReward.BlueprintType.get();
		allClear["FT"] = AllClearReward.FurnitureType.get();
		allClear["FI"] = AllClearReward.FurnitureIndex.get();
		allClear["GF"] = AllClearGetFlag.get();

		System.Collections.Hashtable root = new System.Collections.Hashtable();
		root["Day"] = MissionDay;
		root["Missions"] = list;
		root["AllClear"] = allClear;

		PlayerPrefs.SetString(SaveKey, Encryptor.GetEncryptString(Procurios.Public.JSON.JsonEncode(root), false));
	}

	static void LoadMission()
	{
		Missions.Clear();
		AllClearReward = new AllClearRewadInfo();
		AllClearGetFlag.set(0);
		MissionDay = string.Empty;

		string json = Encryptor.GetDecryptString(PlayerPrefs.GetString(SaveKey, string.Empty), false);
		if (string.IsNullOrEmpty(json))
			return;

		System.Collections.Hashtable root = Procurios.Public.JSON.JsonDecode(json) as System.Collections.Hashtable;
		if (root == null)
			return;

		if (root["Day"] != null)
		{
			MissionDay = root["Day"].ToString();
		}

		System.Collections.ArrayList list = root["Missions"] as System.Collections.ArrayList;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				System.Collections.Hashtable data = list[i] as System.Collections.Hashtable;
				if (data == null)
					continue;

				DailyMission mission = new DailyMission();
				mission.mKind = (MissionKind)ToInt(data["K"]);
				mission.mReward = (MissionReward)ToInt(data["R"]);
				mission.Level.set(ToInt(data["L"]));
				mission.Count.set(ToInt(data["C"]));
				mission.GoalCount.set(ToInt(data["G"]));
				mission.ClearFlag.set(ToInt(data["CF"]));
				mission.GetRewardFlag.set(ToInt(data["RF"]));
				mission.RewardCount.set(ToInt(data["RC"]));
				Missions.Add(mission);
			}
		}

		System.Collections.Hashtable allClear = root["AllClear"] as System.Collections.Hashtable;
		if (allClear != null)
		{
			AllClearReward.Setting((MissionReward)ToInt(allClear["R"]), ToInt(allClear["RC"]), ToInt(allClear["BT"]),
				ToInt(allClear["FT"]), ToInt(allClear["FI"]));
			AllClearGetFlag.set(ToInt(allClear["GF"]));
		}
	}

	static int ToInt(object value)
	{
		if (value == null)
			return 0;

		return System.Convert.ToInt32(value);
	}

	#endregion

	#region Create / Reward

	/// <summary>
	/// The first day gives the fixed beginner missions (play, apples, two stars) with the fixed
	/// rewards of CVDailyMission; later days draw three different kinds open for the player's map
	/// progress, at the level of the player's level, with rewards drawn from the tables.
	/// </summary>
	void CreateMissions(string day, bool IsFirstDay)
	{
		Missions.Clear();
		MissionDay = day;
		AllClearGetFlag.set(0);

		if (IsFirstDay)
		{
			for (int i = 0; i < ForceMissions.Length; i++)
			{
				DailyMission mission = new DailyMission();
				mission.CreateMission(ForceMissions[i], 0, ForceMissionRewards[i], CVDailyMission.ForceMissionClearRewardCount[i]);
				Missions.Add(mission);
			}

			AllClearReward = new AllClearRewadInfo();
			AllClearReward.Setting(MissionReward.Gold, CVDailyMission.ForceMissionAllClearRewardCount_Gold, 0, 0, 0);
			return;
		}

		int level = 0;
		int userLevel = GameData.userinfo.Level.get();
		if (userLevel >= HardMissionUserLevel)
			level = 2;
		else if (userLevel >= NormalMissionUserLevel)
			level = 1;

		int progress = GameData.userinfo.ClearEpisode.get() * StageManager.StageCountOfEpisode + GameData.userinfo.ClearRound.get();

		System.Collections.Generic.List<MissionKind> pool = new System.Collections.Generic.List<MissionKind>();
		for (int i = 0; i < MissionKinds.Length; i++)
		{
			if (progress >= MissionOpenProgress[i])
			{
				pool.Add(MissionKinds[i]);
			}
		}

		for (int n = 0; n < MissionCount && pool.Count > 0; n++)
		{
			int pick = UnityEngine.Random.Range(0, pool.Count);
			MissionKind kind = pool[pick];
			pool.RemoveAt(pick);

			int column = PickWeighted(CVDailyMission.MissionClearRewardProb, level);
			int min = CVDailyMission.MissionClearRewardCount[level, column, 0];
			int max = CVDailyMission.MissionClearRewardCount[level, column, 1];

			DailyMission mission = new DailyMission();
			mission.CreateMission(kind, level, ClearRewardKinds[level, column], UnityEngine.Random.Range(min, max + 1));
			Missions.Add(mission);
		}

		// 모두 클리어 보상
		int row = PickWeighted(CVDailyMission.MissionAllClearRewardProb);
		MissionReward reward = AllClearRewardKinds[row];
		int count = UnityEngine.Random.Range(CVDailyMission.MissionAllClearRewardCount[row, 0], CVDailyMission.MissionAllClearRewardCount[row, 1] + 1);
		int blueprintType = 0;

		if (reward == MissionReward.Blueprint)
		{
			blueprintType = PickBlueprintType();
			if (blueprintType <= 0)
			{
				// 모든 사티를 가졌으면 기본 골드
				reward = MissionReward.Gold;
				count = CVDailyMission.MissionAllClearRewardCount[0, 0];
			}
		}

		AllClearReward = new AllClearRewadInfo();
		AllClearReward.Setting(reward, count, blueprintType, 0, 0);
	}

	static int PickWeighted(int[,] table, int row)
	{
		int total = 0;
		for (int i = 0; i < table.GetLength(1); i++)
		{
			total += table[row, i];
		}

		int draw = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < table.GetLength(1); i++)
		{
			draw -= table[row, i];
			if (draw < 0)
				return i;
		}

		return table.GetLength(1) - 1;
	}

	static int PickWeighted(int[] table)
	{
		int total = 0;
		for (int i = 0; i < table.Length; i++)
		{
			total += table[i];
		}

		int draw = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < table.Length; i++)
		{
			draw -= table[i];
			if (draw < 0)
				return i;
		}

		return table.Length - 1;
	}

	// 아직 가지지 않은 사티의 청사진 (1~5), 없으면 0
	static int PickBlueprintType()
	{
		System.Collections.Generic.List<int> types = new System.Collections.Generic.List<int>();
		for (int i = 0; i < GameData.blueprint.Count; i++)
		{
			int type = GameData.blueprint[i].SATIType.get();
			bool have = false;
			for (int j = 0; j < GameData.satis.Count; j++)
			{
				if (GameData.satis[j].Type.get() == type)
				{
					have = true;
					break;
				}
			}

			if (!have && type > 0)
			{
				types.Add(type);
			}
		}

		if (types.Count == 0)
			return 0;

		return types[UnityEngine.Random.Range(0, types.Count)];
	}

	/// <summary>
	/// Pays a reward and shows it: gold and gems to the wallet, energy to the battery, tickets to
	/// the items, blueprint pieces to the SATI's blueprint; a cube opens with its own effect.
	/// </summary>
	void GiveReward(MissionReward reward, int count, int blueprintType)
	{
		bool IsShowBox = true;

		switch (reward)
		{
		case MissionReward.Gold:
			if (Mng_Wallet.Instance != null)
				Mng_Wallet.Instance.GetGold(count, 0, true);
			else
				GameData.userinfo.Gold.Add(count);
			break;
		case MissionReward.Cash:
			if (Mng_Wallet.Instance != null)
				Mng_Wallet.Instance.GetCash(count, true);
			else
				GameData.userinfo.Cash.Add(count);
			break;
		case MissionReward.Battery:
			if (Mng_Fatigability.Instance != null)
				Mng_Fatigability.Instance.ChargedFatigability(count);
			else
				GameData.userinfo.Fatigability.Add(count);
			break;
		case MissionReward.NormalTicket:
			GameData.items.NormalCapsuleCupon.Add(count);
			break;
		case MissionReward.RareTicket:
			GameData.items.RareCapsuleCupon.Add(count);
			break;
		case MissionReward.NormalCube:
		case MissionReward.SilverCube:
		case MissionReward.GoldCube:
			IsShowBox = false;
			if (Mng_Cube.Instance != null)
			{
				CV.CUBE cube = CV.CUBE.BRONZE;
				if (reward == MissionReward.SilverCube)
					cube = CV.CUBE.SILVER;
				if (reward == MissionReward.GoldCube)
					cube = CV.CUBE.GOLD;
				for (int i = 0; i < count; i++)
				{
					Mng_Cube.Instance.Create(cube);
				}
			}
			break;
		case MissionReward.Blueprint:
			for (int i = 0; i < GameData.blueprint.Count; i++)
			{
				if (GameData.blueprint[i].SATIType.get() == blueprintType)
				{
					GameData.blueprint[i].CurrentCount.Add(count);
					break;
				}
			}
			break;
		default:
			IsShowBox = false;
			break;
		}

		GameData.SaveGameData();

		if (Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.RenewGoldCash(null, null);
		}

		if (IsShowBox && Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_DailyMissionReward(new Vector3(0f, 0f, -150f), reward, count);
		}
	}

	#endregion
}
