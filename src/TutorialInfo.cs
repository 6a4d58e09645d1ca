/// <summary>
/// Progress of the lobby tutorials and first-time rewards (GameData.tutorial): each field is 0
/// until that step is done or that reward was given, then 1 (Mng_MainTutorial and the reward
/// popups set them).
/// </summary>
public class TutorialInfo
{
	public int Act1Clear;
	public int E1_A2Clear;
	public int E1_A3Clear;
	public int E2_A1Clear;
	public int E2_A2Clear;
	public int E2_A3Clear;
	public int E3_A1Clear;
	public int E3_A2Clear;
	public int E3_A3Clear;

	public int H_E1_A1Clear;
	public int H_E1_A2Clear;
	public int H_E1_A3Clear;
	public int H_E2_A1Clear;
	public int H_E2_A2Clear;
	public int H_E2_A3Clear;
	public int H_E3_A1Clear;
	public int H_E3_A2Clear;
	public int H_E3_A3Clear;

	public int GetBlueprint;
	public int GetCat;
	public int GetTV;
	public int GetRefrigerator;
	public int GetItem_BombCapsule;
	public int GetItem_RandomCapsule;
	public int GetItem_RevivalCapsule;

	public int MiniSATIPickup;
	public int MiniSATIUpgrade;
	public int MiniSATIFusion;
	public int OpenHardMode;
	public int SATI_Shield_Upgrade;
}
