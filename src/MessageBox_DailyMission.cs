/*
 * Shows the daily missions and the all-clear reward. Init resets the new-mission flag and hides
 * the claim button and completion mark. Refresh then fetches the mission list once and feeds it to
 * both the mission rows and the all-clear section. That section draws the reward as an icon with a
 * count, a blueprint, or a furniture piece. It then shows one of three states: a claim button, a
 * completed view, or a progress bar of cleared missions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBox_DailyMission : MessageBoxParent
{
	public UIProgressBar PgBar_AllClear;
	public PackedSprite Ps_AllClearReward;
	public SpriteText Fnt_AllClearRewardCount;
	public PackedSprite Ps_AllClearReward_Blueprint;
	public GameObject Go_Furnitures;
	public GameObject Go_AllClearComplete;

	public UIButton Btn_GetAllClearReward;

	/// <summary>
	/// Rows matched to missions by index, so it needs at least as many entries as GetMission
	/// returns.
	/// </summary>
	public List<MB_DailyMission> MB_Dm;

	public void Init()
	{
		// Opening the box writes 0 to the stored NewMissionFlag before the stage manager's
		// NewMissionSetting runs.
		PlayerPrefs.SetInt("NewMissionFlag", 0);
		if(Mng_Stage.Instance != null) Mng_Stage.Instance.NewMissionSetting();
		Go_AllClearComplete.SetActive(false);
		Btn_GetAllClearReward.gameObject.SetActive(false);

		Refresh();

		Show(this, MessageBoxParent.BoxSize.None);

		Anim_Show();
	}

	void Refresh()
	{
		// With no manager, nothing is refreshed and the rows keep whatever they showed before.
		if(Mng_DailyMission.Instance != null)
		{
			List<DailyMission> dailyMission = Mng_DailyMission.Instance.GetMission();
			RefreshForMissions(dailyMission);
			RefreshForAllClearReward(dailyMission);
		}
	}

	void RefreshForMissions(List<DailyMission> dailyMission)
	{
		for(int i = 0; i < dailyMission.Count; i++)
		{
			MB_Dm[i].Init(dailyMission[i]);
		}
	}

	void RefreshForAllClearReward(List<DailyMission> dailyMission)
	{
		int clearCount = 0;
		for(int i = 0; i < dailyMission.Count; i++)
		{
			// A mission counts as cleared only when ClearFlag is exactly 1.
			if(dailyMission[i].ClearFlag.get() == 1)
			{
				clearCount++;
			}
		}

		AllClearRewadInfo reward = Mng_DailyMission.Instance.GetAllClearReward();
		Ps_AllClearReward_Blueprint.gameObject.SetActive(false);
		Go_Furnitures.SetActive(false);
		switch(reward.AllClearReward)
		{
		case MissionReward.None:
			
			break;
		case MissionReward.Gold:
		case MissionReward.Cash:
		case MissionReward.NormalCube:
		case MissionReward.SilverCube:
		case MissionReward.GoldCube:
		case MissionReward.NormalTicket:
		case MissionReward.RareTicket:
		case MissionReward.Battery:
			// For these types the enum value doubles as the icon's animation frame.
			Ps_AllClearReward.PlayAnim((int)reward.AllClearReward);
			if(reward.AllClearRewardCount.get() > 1)
			{
				Fnt_AllClearRewardCount.Text = string.Format("x{0}", reward.AllClearRewardCount.get());
			}
			else
			{
				
				Fnt_AllClearRewardCount.Text = string.Empty;
				// A single reward shows no count label, and the icon moves to local (0, 0, -1).
				Ps_AllClearReward.transform.localPosition = new Vector3(0, 0, -1);
			}
			break;
		case MissionReward.Blueprint:
		case MissionReward.Furniture:
			// Hiding the icon is what the check below uses to choose the blueprint or furniture
			// display.
			Ps_AllClearReward.gameObject.SetActive(false);
			break;
		}

		if(Ps_AllClearReward.gameObject.activeInHierarchy == false)
		{
			if(reward.AllClearReward == MissionReward.Blueprint)
			{
				Ps_AllClearReward_Blueprint.gameObject.SetActive(true);
				// BlueprintType is 1-based: type 1 plays frame 0 and reads the key SATI1Name.
				Ps_AllClearReward_Blueprint.PlayAnim(reward.BlueprintType.get() - 1);

				string BPName = string.Format("SATI{0}Name", reward.BlueprintType.get());
				string name = Localization.instance.Get(BPName);
				Fnt_AllClearRewardCount.Text = string.Format(
					Localization.instance.Get("UIGetReward_Blueprint"), name);

			}
			else if(reward.AllClearReward == MissionReward.Furniture)
			{
				Go_Furnitures.SetActive(true);
				UIFurnitureState [] allFurs = Go_Furnitures.GetComponentsInChildren<UIFurnitureState>();
				for(int i = 0; i < allFurs.Length; i++)
				{
					// Only the piece whose kind matches FurnitureType stays visible, and its
					// furniture name becomes the label.
					if((int)allFurs[i].whatKind == reward.FurnitureType.get())
					{
						allFurs[i].gameObject.SetActive(true);
						allFurs[i].SetIndexOfFurniture(reward.FurnitureIndex.get());

						string name = GameData.GetFurnitureName(reward.FurnitureType.get(), reward.FurnitureIndex.get());
						Fnt_AllClearRewardCount.Text = name;
					}
					else
					{
						allFurs[i].gameObject.SetActive(false);
					}
				}
			}
		}

		// Claimable takes priority over completed. Only when neither applies is progress shown:
		// for example, 3 of 5 cleared gives a value of 0.6 and the text "3/5".
		if(Mng_DailyMission.Instance.IsValidAllClearGetReward())
		{
			GetRewardView();
		}
		else if(Mng_DailyMission.Instance.IsGetCompleteAllClearReward())
		{
			CompleteView();
		}
		else
		{
			float value = (float)clearCount / (float)dailyMission.Count;
			PgBar_AllClear.Value = value;
			PgBar_AllClear.Text = string.Format("{0}/{1}", clearCount, dailyMission.Count);
		}
	}
	
	void GetRewardView()
	{
		Btn_GetAllClearReward.gameObject.SetActive(true);
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.RepeatPunchScale(Btn_GetAllClearReward.gameObject, 0.5f);
		}
		PgBar_AllClear.gameObject.SetActive(false);
	}

	void CompleteView()
	{
		PgBar_AllClear.gameObject.SetActive(true);
		Go_AllClearComplete.SetActive(true);
		Btn_GetAllClearReward.gameObject.SetActive(false);
		SpriteText fnt_PgBar = PgBar_AllClear.transform.GetComponentInChildren<SpriteText>();
		if(fnt_PgBar != null)
		{
			// The bar's label is moved to the bar's parent before the bar is hidden, so the
			// completion text stays visible.
			fnt_PgBar.transform.parent = PgBar_AllClear.transform.parent;
			fnt_PgBar.Text = Localization.instance.Get("UIMissionComplete");
		}
		PgBar_AllClear.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the click sound, claims through the manager and switches to the completed view; with
	/// no manager it stops after the sound.
	/// </summary>
	void GetReward()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if(Mng_DailyMission.Instance == null) return;

		if(Mng_DailyMission.Instance != null)
		{
			Mng_DailyMission.Instance.AllClearGetReward();
		}

		CompleteView();
	}

	public override void DieListener()
	{
		// Closing always advances the popup stack, unlike the daily gift box.
		if(Mng_MessageBoxStack.Instance != null)
		{
			Mng_MessageBoxStack.Instance.ShowNextPopup(true);
		}

		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(this.gameObject, false, Go_BackgroundImage);
		}
	}
}
