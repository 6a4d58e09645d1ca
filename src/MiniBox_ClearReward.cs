/*
 * Reward popup for the latest cleared act. It works out the episode and act from normal or hard
 * progress, chosen by Setting.MissionLevel, reads cash, gold and blueprint rewards from the clear
 * reward tables, and lays out only the rewards that apply. GetReward credits them, adds the
 * blueprint and turns the box off. DieListener restores the tutorial back-button block, refreshes
 * the wallet and blueprint displays, saves or advances the tutorial, and clears the reward box
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniBox_ClearReward : MessageBoxParent
{
    public SpriteText Fnt_RewardMessage;
    public SpriteText Fnt_GemSeed;
    public SpriteText Fnt_GoldenSeed;
    public SpriteText Fnt_Blueprit;

    /// <summary>
    /// Copy of the tutorial's back-button block taken in Init. The tutorial flag is cleared while
    /// this box is open, and DieListener writes it back only when the copy is true.
    /// </summary>
    private bool IsBackButtonBlock;
   
    SInt RewardCashCount = new SInt();
    SInt RewardGoldCount = new SInt();
    SInt RewardBluepritType = new SInt();

    public void Init()
    {
        if (Mng_MainTutorial.Instance != null)
        {
            if (Mng_MainTutorial.Instance.IsTutorial)
            {
                IsBackButtonBlock = Mng_MainTutorial.Instance.IsBackButtonBlock;
                Mng_MainTutorial.Instance.IsBackButtonBlock = false;
            }
        }

        RewardSetting();

        Show(null, MessageBoxParent.BoxSize.Half);
        Anim_Show();
    }

    /// <summary>
    /// RewardSetting
    /// </summary>
    private void RewardSetting()
    {
        int tmpEpisode = 0;
        int tmpStage = 0;
		
		if ( Setting.MissionLevel > 0)
        {
            tmpEpisode = GameData.userinfo.ClearHardEpisode.get();
            tmpStage = GameData.userinfo.ClearHardRound.get();
        }
        else
        {
            tmpEpisode = GameData.userinfo.ClearEpisode.get();
            tmpStage = GameData.userinfo.ClearRound.get();
        }

        // Steps back one stage from the stored progress: episode 2 round 0 becomes episode 1 stage
        // 29, episode 2 round 15 becomes stage 14, and episode 0 round 0 stays at 0 and 0.
        if (tmpEpisode > 0 && tmpStage == 0)
        {
            tmpEpisode--;
            tmpStage = 29;
        }
        else
        {
            if (tmpStage > 0)
            {
                tmpStage--;
            }
        }
		
		int curAct = GetCurAct(tmpStage);

		// The message shows 1-based numbers; episode 1 stage 14 gives act 1, so the text receives
		// 2 and 2.
		Fnt_RewardMessage.Text = string.Format(Localization.instance.Get("UIClearRewardMsg"), (tmpEpisode + 1),(curAct + 1)) ;
        // Must run before the checks below, because it fills the three reward values they read.
        SetReward(tmpEpisode, curAct);

        // Slot order matters: index 0 is cash (gem seed), 1 is gold (golden seed) and 2 is the
        // blueprint, matching the numbers added to IndexList.
        List<GameObject> TmpList = new List<GameObject>();
        TmpList.Add(Fnt_GemSeed.transform.parent.gameObject);
        TmpList.Add(Fnt_GoldenSeed.transform.parent.gameObject);
        TmpList.Add(Fnt_Blueprit.transform.parent.gameObject);

        List<int> IndexList = new List<int>();


        if (RewardCashCount.get() > 0)
        {
            Fnt_GemSeed.Text = RewardCashCount.get().ToString();
            IndexList.Add(0);
        }
        if (RewardGoldCount.get() > 0)
        {
            Fnt_GoldenSeed.Text = RewardGoldCount.get().ToString();
            IndexList.Add(1);
        }
        
        if (RewardBluepritType.get() > 0)
        {
			// A maxed blueprint is not shown, because SetReward has already added column 3 gold in
			// its place.
			if (!IsBlueprintMax())
			{
				string tmp = string.Format("SATI{0}Name", RewardBluepritType.get());
				string ResultName = Localization.instance.Get(tmp);
				Fnt_Blueprit.Text = string.Format(Localization.instance.Get("UIGetReward_Blueprint"), ResultName);
				IndexList.Add(2);
			}
        }

        if (IndexList.Count > 0)
        {

            for (int i = 0; i < TmpList.Count; i++)
            {
                bool TmpFlag = false;

                for (int j = 0; j < IndexList.Count; j++)
                {
                    if (i == IndexList[j])
                    {
                        TmpFlag = true;
                        break;
                    }
                }

                if (TmpFlag)
                {
                    TmpList[i].SetActive(true);
                }
                else
                {
                    TmpList[i].SetActive(false);
                }
            }

            // Centres the visible slots on x 0: one at 0, two at -70 and 70, three at -140, 0 and
            // 140, all at z -1. With no rewards, every slot keeps its prefab state and position.
            switch (IndexList.Count)
            {
                case 1:
                    TmpList[IndexList[0]].transform.localPosition = new Vector3(0f, 0f, -1f);
                    break;
                case 2:
                    TmpList[IndexList[0]].transform.localPosition = new Vector3(-70f, 0f, -1f);
                    TmpList[IndexList[1]].transform.localPosition = new Vector3(70f, 0f, -1f);
                    break;
                case 3:
                    TmpList[IndexList[0]].transform.localPosition = new Vector3(-140f, 0f, -1f);
                    TmpList[IndexList[1]].transform.localPosition = new Vector3(0f, 0f, -1f);
                    TmpList[IndexList[2]].transform.localPosition = new Vector3(140f, 0f, -1f);
                    break;
            }

        }
        else
        {
			FADebug.Log("Reward Count is Noting");			
        }
    
    }

    private bool IsBlueprintMax()
    {
        // Checks only the first blueprint entry of the reward type against the cap: 8 for type 1,
        // 12 for types 2–5, and 0 for any other type, so a matching entry of another type always
        // counts as full. If the cap is not hit, a nonzero type also counts as maxed when
        // GameData.satis already holds that type. For example, type 2 with CurrentCount 12 gives
        // true.
        bool Result = false;
        int blueprintMax = 0;

        int eSATIType = RewardBluepritType.get();

        switch (eSATIType)
        {
            case 0:
                break;
            case 1:
                blueprintMax = 8;
                break;
            case 2:
                blueprintMax = 12;
                break;
            case 3:
                blueprintMax = 12;
                break;
            case 4:
                blueprintMax = 12;
                break;
            case 5:
                blueprintMax = 12;
                break;
        }

        for (int i = 0; i < GameData.blueprint.Count; i++)
        {
            if (GameData.blueprint[i].SATIType.get() == eSATIType)
            {
                if (GameData.blueprint[i].CurrentCount.get() >= blueprintMax)
                {
                    Result = true;
                }
                break;
            }
        }

        if (!Result)
        {
            if (eSATIType != 0)
            {
                for (int i = 0; i < GameData.satis.Count; i++)
                {
                    if (eSATIType == GameData.satis[i].Type.get())
                    {
                        Result = true;
                        break;
                    }
                }
            }
        }

        return Result;
    }
	
	/// <summary>
	/// Gets the current act.
	/// </summary>
	/// <returns>The current act.</returns>
	int GetCurAct(int curStage)
    {
        // Stages 0–9 give act 0, 10–19 give act 1, and 20 and above give act 2, so stage 29 gives
        // 2.
        int tmpAct = 0;

        if (curStage > 9)
        {
            tmpAct += 1;
        }
        if (curStage > 19)
        {
            tmpAct += 1;
        }

        return tmpAct;        
    }

    void SetReward( int episode, int act)
    {
		// Reads columns 0 (cash), 1 (blueprint type) and 2 (gold) for [episode, act]. Column 3 is
		// extra gold added only when IsBlueprintMax is true, which reads the type just set. For
		// example, gold 100 and extra 50 with a maxed blueprint gives 150.
		if(Setting.MissionLevel > 0)
		{
			RewardCashCount.set(CV.ClearReward_Hard[episode, act, 0]);
        	RewardBluepritType.set(CV.ClearReward_Hard[episode, act, 1]);
        	RewardGoldCount.set(CV.ClearReward_Hard[episode, act, 2]);
        	if (IsBlueprintMax())
        	{
            	RewardGoldCount.Add(CV.ClearReward_Hard[episode, act, 3]);
        	}
		}
		else
		{
	        RewardCashCount.set(CV.ClearReward[episode, act, 0]);
	        RewardBluepritType.set(CV.ClearReward[episode, act, 1]);
	        RewardGoldCount.set(CV.ClearReward[episode, act, 2]);
        	if (IsBlueprintMax())
        	{
            	RewardGoldCount.Add(CV.ClearReward[episode, act, 3]);
        	}
		}
    }

    void GetReward()
    {
        if (RewardCashCount.get() > 0)
        {
            Mng_Wallet.Instance.GetCash(RewardCashCount.get(), true);
        }
        if (RewardGoldCount.get() > 0)
        {
            Mng_Wallet.Instance.GetGold(RewardGoldCount.get(), 0, true);
        }

		// Both amounts are passed on even when zero.
		KochavaManager.CheckKochava_GetGold("Act Clear Reward", RewardGoldCount.get());
		KochavaManager.CheckKochava_GetCash("Act Clear Reward", RewardCashCount.get());

        // IsBlueprintMax is evaluated again at claim time. When it is false, the first blueprint
        // entry of that type gains one.
        if (RewardBluepritType.get() > 0 && !IsBlueprintMax())
        {
            for (int i = 0; i < GameData.blueprint.Count; i++)
            {
				if (GameData.blueprint[i].SATIType.get() == RewardBluepritType.get())
                {
                    GameData.blueprint[i].CurrentCount.Add(1);
                    break;
                }
            }
        }
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.RemoveFinalStack(gameObject);
        }
        Off();
    }

    public override void DieListener()
    {
        if (IsBackButtonBlock)
        {
            if (Mng_MainTutorial.Instance != null)
            {
                Mng_MainTutorial.Instance.IsBackButtonBlock = IsBackButtonBlock;
            }
        }

        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewGoldCash(null, null);
        }

        if (Mng_Stage.Instance != null)
        {
            Mng_Stage.Instance.NewBlueprintSetting();
        }

        // During the tutorial, the tutorial flow advances instead of game data being saved here.
        if (Mng_MainTutorial.Instance != null && Mng_MainTutorial.Instance.IsTutorial)
        {
            Mng_MainTutorial.Instance.NextFlagReturn();
        }
        else
        {
            GameData.SaveGameData();
        }

        if (Mng_Reward.Instance != null)
        {
            Mng_Reward.Instance.SetRewardBoxFlag(false);
        }

		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
    }
}
