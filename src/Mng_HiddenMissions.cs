using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 히든 미션 매니저 (scene 3). Follows the hidden missions of the stage's wave sheet while it is
/// played. Score, combo, danger score and shot distance are missions of reaching a value: they are
/// done the moment the value gets there, and the "mission complete" banner shows. No damage and
/// limited shots are missions of staying within a value: they are judged when the stage is cleared.
/// A stage whose missions are all done on a clear keeps it in its record (StageRecord.ClearHiddenMission).
/// </summary>
public class Mng_HiddenMissions : MonoBehaviour
{
	private static Mng_HiddenMissions s_Instance = null;
	public static Mng_HiddenMissions instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Mng_HiddenMissions)) as Mng_HiddenMissions;
			}
			return s_Instance;
		}
	}

	// 진행 중인 미션 하나
	public class MissionState
	{
		public HiddenMission	mission;
		public float			CurrentValue;
		public bool				Completed;
	}

	public List<MissionState>	listMission = new List<MissionState>();

	// 미션과 상관없이 판마다 세는 값
	public int					CountDamaged;
	public int					CountShot;
	public float				TotalShotDistance;
	public int					BestScore;
	public int					MaxCombo;
	public int					DangerScore;

	private bool				IsFinished = false;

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
	/// Takes the missions of the stage (NormalWaveData.listHiddenMission; none is fine) and starts
	/// counting from zero.
	/// </summary>
	public void Init(List<HiddenMission> listHiddenMission)
	{
		listMission.Clear();
		CountDamaged = 0;
		CountShot = 0;
		TotalShotDistance = 0f;
		BestScore = 0;
		MaxCombo = 0;
		DangerScore = 0;
		IsFinished = false;

		if (listHiddenMission == null)
			return;

		for (int i = 0; i < listHiddenMission.Count; i++)
		{
			if (listHiddenMission[i] == null)
				continue;

			MissionState state = new MissionState();
			state.mission = listHiddenMission[i];
			state.CurrentValue = 0f;
			state.Completed = false;
			listMission.Add(state);
		}
	}

	/// <summary>
	/// What the play reports: the total score (BestScore), the best combo (MaxCombo) and the danger
	/// score (DangerScore) as they stand; one shot (LimitShot, 1) and the length of its path
	/// (ShotDistance); a hit on the earth (NoDamage).
	/// </summary>
	public void IncreaseValue(HiddenMissionType missionType, int TmpValue)
	{
		if (IsFinished)
			return;

		switch (missionType)
		{
			case HiddenMissionType.BestScore:
				if (TmpValue > BestScore) BestScore = TmpValue;
				break;
			case HiddenMissionType.MaxCombo:
				if (TmpValue > MaxCombo) MaxCombo = TmpValue;
				break;
			case HiddenMissionType.DangerScore:
				if (TmpValue > DangerScore) DangerScore = TmpValue;
				break;
			case HiddenMissionType.NoDamage:
				CountDamaged++;
				break;
			case HiddenMissionType.LimitShot:
				CountShot += TmpValue;
				break;
			case HiddenMissionType.ShotDistance:
				TotalShotDistance += TmpValue;
				break;
		}

		for (int i = 0; i < listMission.Count; i++)
		{
			MissionState state = listMission[i];
			if (state.mission.missionType != missionType)
				continue;

			state.CurrentValue = GetValue(missionType);

			if (!state.Completed && IsReachingMission(missionType) && state.CurrentValue >= state.mission.TargetValue)
			{
				state.Completed = true;
				ShowComplete(state.mission);
			}
		}
	}

	/// <summary>
	/// The stage is over: on a clear, the staying-within missions are judged. True when the stage
	/// had missions and every one of them is done.
	/// </summary>
	public bool FinishMissions(bool IsClear)
	{
		IsFinished = true;

		if (listMission.Count <= 0 || !IsClear)
			return false;

		bool AllCompleted = true;
		for (int i = 0; i < listMission.Count; i++)
		{
			MissionState state = listMission[i];
			if (!IsReachingMission(state.mission.missionType))
			{
				state.CurrentValue = GetValue(state.mission.missionType);
				state.Completed = state.CurrentValue <= state.mission.TargetValue;
			}

			if (!state.Completed)
			{
				AllCompleted = false;
			}
		}

		return AllCompleted;
	}

	/// <summary>
	/// Keeps a hidden mission clear in the stage's record (it never goes back). Called after the
	/// result popup has read the record as it was before this play.
	/// </summary>
	public void SaveStageRecord(bool IsClear, int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		if (!FinishMissions(IsClear))
			return;

		StageRecord record = StageManager.GetStageRecord(MissionLevel, EpisodeIndex, StageIndex);
		if (record.ClearHiddenMission)
			return;

		record.ClearHiddenMission = true;
		StageManager.SetStageRecord(record);
	}

	// 목표값에 도달하면 되는 미션 (나머지는 목표값 이하로 버티는 미션)
	private bool IsReachingMission(HiddenMissionType missionType)
	{
		return missionType != HiddenMissionType.NoDamage && missionType != HiddenMissionType.LimitShot;
	}

	private float GetValue(HiddenMissionType missionType)
	{
		switch (missionType)
		{
			case HiddenMissionType.BestScore:		return BestScore;
			case HiddenMissionType.MaxCombo:		return MaxCombo;
			case HiddenMissionType.DangerScore:		return DangerScore;
			case HiddenMissionType.NoDamage:		return CountDamaged;
			case HiddenMissionType.LimitShot:		return CountShot;
			case HiddenMissionType.ShotDistance:	return TotalShotDistance;
		}
		return 0f;
	}

	private void ShowComplete(HiddenMission mission)
	{
		Popup_HiddenMission Pf_Popup = Resources.Load("Prefabs/40_Play/UI/Popup_HiddenMission", typeof(Popup_HiddenMission)) as Popup_HiddenMission;
		if (Pf_Popup == null)
			return;

		// 화면 위에서 내려와 가운데에 잠시 머물고 다시 올라간다 (Popup_HiddenMission.Init)
		Popup_HiddenMission popup = Instantiate(Pf_Popup, new Vector3(0f, Screen.height * 0.75f, -70f), Quaternion.identity) as Popup_HiddenMission;
		popup.Init((int)mission.missionType, Localization.instance.Get("UIMissionComplete"));
	}
}
