/// <summary>
/// 히든 미션. One hidden mission of a stage, as the wave sheet gives it (NormalWaveData): the kind
/// and the value it asks for. Mng_HiddenMissions keeps the value reached in play.
/// </summary>
[System.Serializable]
public class HiddenMission
{
	public HiddenMissionType	missionType;
	public float				TargetValue;
}
