/*
 * Switches the scene between a normal look and a hard look, saving the choice under the
 * "ModeLevel" PlayerPrefs key and copying it into Setting.MissionLevel. Init applies the saved
 * mode at once. SetNormal and SetHard first fade the screen in, then a coroutine waits 0.1 s,
 * rewrites the setting, swaps sky and cloud objects, retints the sea, grass and islands, changes
 * Spine animations and toggles the two mode buttons, and finally fades out. Setting.MissionLevel
 * must be set before SetSeaColor and SetSkeleton, because both read it. Only a mode switch calls
 * MapSetting, which repositions the stage map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_ModeUI : MonoBehaviour {
	
	private static Mng_ModeUI _instance;
	
	public ModeItems Normal;
	public ModeItems Hard;
	public PackedSprite Ps_MainSeaUpper_Left;
	public PackedSprite Ps_MainSeaUpper_Right;
	public PackedSprite Ps_MainSeaBottom;
	
	public SkeletonAnimation   Sk_MainIsland_Play;
	public SkeletonAnimation   Sk_MainIsland_Home;
	
	public GameObject Go_Grasses;
	public GameObject Go_Islands;
	
	public SkeletonAnimation MainIsland;
	
	public GameObject Go_BtnHardMode;
	public GameObject Go_BtnNormalMode;
	
	public List<SkeletonAnimation> Sk_Maps;
	
	/// <summary>
	/// Captured by the field initializer when the component is created, so it holds the mode the
	/// scene started in. MapSetting compares the target mode against it, and the shown code never
	/// updates it.
	/// </summary>
	private int baseMissionLevel = Setting.MissionLevel;
	
	public static Mng_ModeUI Instance
	{
		get
		{
			// Lazy scene lookup, cached after the first hit. It returns null if no Mng_ModeUI
			// exists in the scene.
			if (_instance == null) _instance = FindObjectOfType(typeof(Mng_ModeUI)) as Mng_ModeUI;
			return _instance;
		}
	}
	
	public void Init()
	{
		// Any stored value above 0 counts as hard mode.
		if(PlayerPrefs.GetInt("ModeLevel", 0) > 0)
		{
			Setting.MissionLevel = 1;
			ChangeMapSpine(1);
			HardActive(true);
			NormalActive(false);
			SetGrassColor(new Color(94f/255f,101f/255f,214f/255f,1));
			SetIslandColor(new Color(0.5f, 0.5f, 1, 1));
			SetMainIslandColor(new Color(0.4686f, 0.4961f, 0.9392f, 1));
			Go_BtnHardMode.SetActive(false);
			Go_BtnNormalMode.SetActive(true);
		}
		else
		{
			Setting.MissionLevel = 0;
			ChangeMapSpine(0);
			HardActive(false);
			NormalActive(true);
			SetGrassColor(Color.white);
			SetIslandColor(Color.white);
			SetMainIslandColor(Color.white);
			Go_BtnHardMode.SetActive(true);
			Go_BtnNormalMode.SetActive(false);
			
		}
		SetSeaColor();
		SetSkeleton();
	}
	
	public void SetNormal()
	{
		if(Effect_Fade.Instance != null)
		{
			Effect_Fade.Instance.JustZPositionSetting(-120);
			Effect_Fade.Instance.StartFadeIn(0.1f);
		}
		// The coroutine waits 0.1 s, the same length as the fade-in, so the visual swap happens
		// behind the fade.
		StartCoroutine(SetNormalCoroutine());
	}
	
	IEnumerator SetNormalCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		
		PlayerPrefs.SetInt("ModeLevel", 0);
		Setting.MissionLevel = 0;
		ChangeMapSpine(0);
		NormalActive(true);
		HardActive(false);
		SetSeaColor();
		SetSkeleton();
		MapSetting(false);
		SetMainIslandColor(Color.white);
		SetGrassColor(Color.white);
		SetIslandColor(Color.white);
		Go_BtnHardMode.SetActive(true);
		Go_BtnNormalMode.SetActive(false);

		yield return new WaitForSeconds(0.1f);

		if(Effect_Fade.Instance != null)
			Effect_Fade.Instance.StartFadeOut();
		
		// Early tutorial state: episode 0 with fewer than 3 rounds cleared.
		if(GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() < 3)
		{
			if(Mng_Stage.Instance != null)
				Mng_Stage.Instance.ShowTutorialFingerGesture();
		}
		
		// Releases the mode-change confirmation box, which waits on this flag until the switch is
		// done.
		MessageBox_IsHardLevel isHardLevel = FindObjectOfType(typeof(MessageBox_IsHardLevel)) as MessageBox_IsHardLevel;
		if(isHardLevel != null)
			isHardLevel.IsWaitModeChange = false;
	}
	
	public void SetHard()
	{
		if(Effect_Fade.Instance != null)
		{
			Effect_Fade.Instance.JustZPositionSetting(-120);
			Effect_Fade.Instance.StartFadeIn(0.1f);
		}
		StartCoroutine(SetHardCoroutine());
	}
	
	IEnumerator SetHardCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		
		PlayerPrefs.SetInt("ModeLevel", 1);
		Setting.MissionLevel = 1;
		ChangeMapSpine(1);
		NormalActive(false);
		HardActive(true);
		SetSeaColor();
		SetSkeleton();
		MapSetting(true);
		SetMainIslandColor(new Color(0.4686f, 0.4961f, 0.9392f, 1));
		SetGrassColor(new Color(94f/255f,101f/255f,214f/255f,1));
		SetIslandColor(new Color(0.5f, 0.5f, 1, 1));
		Go_BtnHardMode.SetActive(false);
		Go_BtnNormalMode.SetActive(true);
		// In the same early tutorial state, switching to hard releases the blocked tutorial finger
		// instead of showing the gesture.
		if(GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() < 3)
		{
			if(Mng_CreateTutorialItem.Instance != null)
				Mng_CreateTutorialItem.Instance.NotBlockEndFinger();
		}
		
		// Removes the notification icon from the hard-mode button while OpenHardMode is 0 or less.
		if(GameData.tutorial.OpenHardMode <= 0)
		{
			if(Mng_CheckNotification.Instance != null)
				Mng_CheckNotification.Instance.DestroyNewIcon(Go_BtnHardMode);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		if(Effect_Fade.Instance != null)
			Effect_Fade.Instance.StartFadeOut();
		
		MessageBox_IsHardLevel isHardLevel = FindObjectOfType(typeof(MessageBox_IsHardLevel)) as MessageBox_IsHardLevel;
		if(isHardLevel != null)
			isHardLevel.IsWaitModeChange = false;
	}
	
	/// <summary>
	/// Chooses the episode and round to show, starting from the saved currentEpisode and
	/// currentStage. Going hard from a normal start with hard progress at episode 2 or lower jumps
	/// to the cleared hard position unless already there. Going normal from a hard start clamps to
	/// normal progress. Example: saved episode 1 round 5 with normal progress episode 1 round 3
	/// shows episode 1 round 3.
	/// </summary>
	private void MapSetting(bool IsGoHard)
	{
		int currentEpisode = PlayerPrefs.GetInt("currentEpisode", 0);
		int currentRound = PlayerPrefs.GetInt("currentStage", 0);

		if(IsGoHard)
		{
			if(baseMissionLevel == 0)
			{
				int hardEpisode = GameData.userinfo.ClearHardEpisode.get();

				if(hardEpisode <= 2)
				{
					int hardRound =  GameData.userinfo.ClearHardRound.get();
				
					if(currentEpisode != hardEpisode || (currentEpisode == hardEpisode && currentRound != hardRound))
					{
						currentEpisode = hardEpisode;
						currentRound = hardRound;
					}
				}
			}
		}
		else
		{
			if(baseMissionLevel == 1)
			{
				int EpisodeNormalMAX = GameData.userinfo.ClearEpisode.get();
				if(EpisodeNormalMAX <= 2)
				{
					int RoundNormalMAX = GameData.userinfo.ClearRound.get();
					if(currentEpisode != EpisodeNormalMAX || (currentEpisode == EpisodeNormalMAX && currentRound > RoundNormalMAX))
					{
						currentEpisode = EpisodeNormalMAX;
						currentRound = RoundNormalMAX;
					}
				}
			}
		}
		
		if (Mng_ScrollingStage.Instance != null)
		{
			Mng_ScrollingStage.Instance.MapSetting (currentEpisode, currentRound);
			Mng_ScrollingStage.Instance.Refresh (currentEpisode, currentRound);
		}
		
		if(Mng_Stage.Instance != null)
		{
			Mng_Stage.Instance.StageIndicatorSetting();
			Mng_Stage.Instance.StagePositionSetting(false);
		}
		
		// Friend positions are refreshed only while a Facebook login is active.
		if(Android_Facebook.Instance.FB_IsLogin())
		{
			Mng_Stage.Instance.RenewFriendPosition();
		}
	}
	
	private void SetSkeleton()
	{
		// Builds animation names from the mode, such as "front1" and "back1" for hard.
		string strPlayOnIsland = string.Format("front{0}", Setting.MissionLevel);
		string strHomeOnIsland = string.Format("back{0}", Setting.MissionLevel);
		
		Sk_MainIsland_Play.state.SetAnimation (0, strPlayOnIsland, true);
		Sk_MainIsland_Home.state.SetAnimation (0, strHomeOnIsland, true);
	}
	
	private void SetSeaColor()
	{
		// Any MissionLevel above 0 uses the dark hard palette. Channels are written as hex bytes
		// divided by 255.
		if(Setting.MissionLevel > 0)
		{
			//hard
			Ps_MainSeaUpper_Left.Color = new Color(0x00 / 255f, 0x18 / 255f, 0x56 / 255f);
			Ps_MainSeaUpper_Right.Color = new Color(0x00 / 255f, 0x18 / 255f, 0x56 / 255f);
			Ps_MainSeaBottom.Color = new Color(0x01 / 255f, 0x16 / 255f, 0x2b / 255f);
		}
		else
		{
			//normal
			Ps_MainSeaUpper_Left.Color = new Color(0x1a / 255f, 0x6e / 255f, 0xb3 / 255f);
			Ps_MainSeaUpper_Right.Color = new Color(0x1a / 255f, 0x6e / 255f, 0xb3 / 255f);
			Ps_MainSeaBottom.Color = new Color(0x62 / 255f, 0xe6 / 255f, 0xf4 / 255f);
		}
	}
	
	private void SetGrassColor(Color color)
	{
		// Collects the direct children first, then tints every SkeletonAnimation under each child,
		// including inactive ones. Alpha is left unchanged.
		Transform[] arrGrasses = new Transform[Go_Grasses.transform.childCount];
		
		for(int idx = 0; idx < arrGrasses.Length; ++idx)
		{
			arrGrasses[idx] = Go_Grasses.transform.GetChild(idx).transform;
		}
		
		for(int idx = 0; idx < arrGrasses.Length; ++idx)
		{
			SkeletonAnimation[] arrAniGrasses = arrGrasses[idx].GetComponentsInChildren<SkeletonAnimation>(true);
			
			for(int n = 0; n < arrAniGrasses.Length; ++n)
			{
				arrAniGrasses[n].skeleton.R = color.r;
				arrAniGrasses[n].skeleton.G = color.g;
				arrAniGrasses[n].skeleton.B = color.b;
			}
		}
	}
	
	private void SetMainIslandColor(Color color)
	{
		// Only RGB is written, so the skeleton keeps its current alpha.
		MainIsland.skeleton.R = color.r;
		MainIsland.skeleton.G = color.g;
		MainIsland.skeleton.B = color.b;
	}
	
	private void SetIslandColor(Color color)
	{
		// Includes inactive sprites and assigns the whole colour, alpha included.
		PackedSprite[] arrPsIslands = Go_Islands.GetComponentsInChildren<PackedSprite>(true); 
		
		for(int idx = 0; idx < arrPsIslands.Length; ++idx)
		{
			arrPsIslands[idx].Color = color;
		}
	}
	
	private void NormalActive(bool flag)
	{
		// CloudObjects is indexed with the length of SkyObjects, so it must have at least as many
		// entries or this throws.
		for(int idx = 0; idx < Normal.SkyObjects.Length; ++idx)
		{
			Normal.SkyObjects[idx].SetActive(flag);
			Normal.CloudObjects[idx].SetActive(flag);
		}
	}
	
	private void HardActive(bool flag)
	{
		for(int idx = 0; idx < Hard.SkyObjects.Length; ++idx)
		{
			Hard.SkyObjects[idx].SetActive(flag);
			Hard.CloudObjects[idx].SetActive(flag);
		}
	}
	
	private void ChangeMapSpine(int modeLevel)
	{
		// Maps are only changed when a scrolling stage manager exists. The animation name is the
		// mode number, "0" or "1".
		if(Mng_ScrollingStage.Instance != null)
		{
			for(int idx = 0; idx < Sk_Maps.Count; ++idx)
			{
				Sk_Maps[idx].state.SetAnimation(0, modeLevel.ToString(), true);
			}
		}
	}
}

/// <summary>
/// Sky and cloud objects belonging to one mode, serializable so they can be assigned in the
/// Inspector.
/// </summary>
[System.Serializable]
public class ModeItems
{
	public GameObject[] SkyObjects;
	public GameObject[] CloudObjects;
}
