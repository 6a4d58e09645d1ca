/*
 * Shows a half-size popup for one mission reward. Ordinary rewards display the item icon and a
 * note built from the passed value. Blueprint and furniture requests ignore that value and display
 * the manager's current all-clear reward instead. SetNote turns the reward type and value into
 * localized text.
 */
using UnityEngine;

public class MessageBox_DailyMissionReward : MessageBoxParent
{
	public PackedSprite Ps_Items;
	public PackedSprite Ps_Blueprint;
	public GameObject Go_Furnitures;
	public SpriteText Fnt_Name;

	public void Init(MissionReward mr, int value)
	{
		// For blueprint or furniture, the value argument is not used.
		if(mr != MissionReward.Blueprint && mr != MissionReward.Furniture)
		{
			Ps_Blueprint.gameObject.SetActive(false);
			Go_Furnitures.SetActive(false);
			// The enum value doubles as the icon frame, as in the mission box.
			Ps_Items.PlayAnim((int)mr);
			SetNote(mr, value.ToString());
		}
		else
		{
			InitAllClear();
		}
		Show(this, MessageBoxParent.BoxSize.Half);
		Anim_Show();
	}

	void InitAllClear()
	{
		// If the all-clear reward is neither blueprint nor furniture, every visual stays hidden
		// and the note is built with an empty value.
		AllClearRewadInfo reward = Mng_DailyMission.Instance.GetAllClearReward();
		Ps_Blueprint.gameObject.SetActive(false);
		Go_Furnitures.SetActive(false);
		Ps_Items.gameObject.SetActive(false);
		string additionalValue = string.Empty;
		if(reward.AllClearReward == MissionReward.Blueprint)
		{
			Ps_Blueprint.gameObject.SetActive(true);
			// The 1-based type maps to frame type - 1, as in the mission box.
			Ps_Blueprint.PlayAnim(reward.BlueprintType.get() - 1);

			string BPName = string.Format("SATI{0}Name", reward.BlueprintType.get());
			string name = Localization.instance.Get(BPName);
			additionalValue = string.Format(
				Localization.instance.Get("UIGetReward_Blueprint"), name);
		}
		else if(reward.AllClearReward == MissionReward.Furniture)
		{
			Go_Furnitures.SetActive(true);
			UIFurnitureState [] allFurs = Go_Furnitures.GetComponentsInChildren<UIFurnitureState>();
			for(int i = 0; i < allFurs.Length; i++)
			{
				if((int)allFurs[i].whatKind == reward.FurnitureType.get())
				{
					allFurs[i].gameObject.SetActive(true);
					allFurs[i].SetIndexOfFurniture(reward.FurnitureIndex.get());
					// The matching piece's name becomes the note's value.
					additionalValue = GameData.GetFurnitureName(reward.FurnitureType.get(), reward.FurnitureIndex.get());
				}
				else
				{
					allFurs[i].gameObject.SetActive(false);
				}
			}
		}

		SetNote(reward.AllClearReward, additionalValue);
	}

	/// <summary>
	/// None, and the cube types that have no case here, leave the label empty.
	/// </summary>
	void SetNote(MissionReward mr, string value)
	{
		string note = string.Empty;
		switch(mr)
		{
		case MissionReward.None:
			
			break;
		case MissionReward.Battery:
			// Example: value "3" gives the localized battery text followed by " x3".
			note = string.Format("{0} x{1}", Localization.instance.Get("UIBattery"), value);
			break;
		case MissionReward.Cash:
			note = string.Format(Localization.instance.Get("CuponRewardMsg_GemSeed"), value);
			break;
		case MissionReward.Gold:
			note = string.Format(Localization.instance.Get("CuponRewardMsg_Seed"), value);
			break;
		case MissionReward.NormalTicket:
			note = string.Format("{0} x{1}", Localization.instance.Get("CubeGetNormalCupon"), value);
			break;
		case MissionReward.RareTicket:
			note = string.Format("{0} x{1}", Localization.instance.Get("CubeGetRareCupon"), value);
			break;
		case MissionReward.Blueprint:
			note = string.Format(Localization.instance.Get("CubeGetPiece"), value);
			break;
		case MissionReward.Furniture:
			// The furniture name is put in quotes after the localized text.
			note = string.Format("{0} (\"{1}\")", Localization.instance.Get("CubeGetFurniture"), value);
			break;
		}
		Fnt_Name.Text = note;
	}

	public override void DieListener ()
	{
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(this.gameObject, true, Go_BackgroundImage);
		}
	}
}
