/*
 * Runs the one-time guided tutorials of the main screens. Public TUTO_ methods compare the
 * player's cleared round and episode (normal or hard) with a fixed trigger point and a flag stored
 * in GameData.tutorial. At the trigger point they start a coroutine; once progress is already past
 * it, they mark the flag done without showing anything. Each coroutine drives the shared
 * Mng_CreateTutorialItem helper through talk balloons and pointing fingers, polling its NextFlag
 * every fixed update, and calls the highlighted UI actions itself after the player taps. Most
 * TUTO_ methods return early while IsTutorial is set, and IsBackButtonBlock is raised and lowered
 * with it. Every coroutine clears both flags at the end, and most also record their flag, save
 * GameData and call ShowBoxStack.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// MonoBehaviour that holds the tutorial gates and their coroutines. The coroutines are started on
/// this component, so they stop if its GameObject is deactivated or destroyed.
/// </summary>
public class Mng_MainTutorial : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance, filled lazily by Instance and assigned nowhere else in this class.
    /// </summary>
    private static Mng_MainTutorial _instance;
    
    [HideInInspector]
	public bool IsTutorial;
    [HideInInspector]
    public bool IsShowMessageboxStack;
    [HideInInspector]
    public bool IsBackButtonBlock;

    /// <summary>
    /// Finds the first active Mng_MainTutorial in the scene on first use and caches it, returning
    /// null when none exists. A destroyed cached object compares equal to null under Unity's
    /// overloaded ==, which triggers a fresh search.
    /// </summary>
    public static Mng_MainTutorial Instance
    {
        get
        {	
            if(_instance == null)
                _instance = FindObjectOfType(typeof(Mng_MainTutorial)) as Mng_MainTutorial;
			return _instance;
        }
    }

    /// <summary>
    /// Advances the step a tutorial coroutine is waiting on by setting NextFlag on the helper. It
    /// is ignored when no tutorial is running or the helper is absent, so calls between tutorials
    /// leave NextFlag unchanged.
    /// </summary>
    public void NextFlagReturn()
    {
        if(IsTutorial && Mng_CreateTutorialItem.Instance != null)
            Mng_CreateTutorialItem.Instance.NextFlag = true;
    }

    /// <summary>
    /// Starts the message-box stack only when IsShowMessageboxStack was set; it is called at the
    /// end of most tutorial coroutines.
    /// </summary>
    private void ShowBoxStack()
    {
        if(IsShowMessageboxStack == false)return;

        // The flag is cleared before StartStack runs, so a repeat call, including one made from
        // inside StartStack, returns early instead of starting the stack twice.
        IsShowMessageboxStack = false;
	
        if(Mng_MessageBoxStack.Instance != null)
            Mng_MessageBoxStack.Instance.StartStack();
    }

	/// <summary>
	/// Entry point for the shield upgrade tutorial. The first test starts the coroutine only at
	/// exactly normal round 3 of episode 0 with the flag unset. The second test marks the flag done
	/// whenever progress is already past that point, so a player who skipped the trigger never gets
	/// the tutorial later.
	/// </summary>
	public void TUTO_SATI_Shield_Upgrade()
	{
		if(IsTutorial == true) return;
		
		// Example: ClearRound 3, ClearEpisode 0 and flag 0 start the tutorial, and both blocking
		// flags are set before the coroutine's first step runs.
		if(GameData.userinfo.ClearRound.get() == 3 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.SATI_Shield_Upgrade != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialSATI_Shield_Upgrade());
		}
		// && binds tighter than ||, so this reads (round > 3 and episode 0) or episode > 0.
		// Example: round 5 of episode 0 marks the flag, and so does round 0 of episode 1. Round 3
		// of episode 0 does not, which leaves the coroutine to write the flag when it finishes.
		if(GameData.userinfo.ClearRound.get() > 3 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.SATI_Shield_Upgrade != 1) GameData.tutorial.SATI_Shield_Upgrade = 1;
		}
	}
	
	/// <summary>
	/// Same gate as the shield tutorial, but triggered at normal round 2 of episode 0 and stored in
	/// MiniSATIPickup. Progress past round 2, or into a later episode, marks it done without
	/// running it.
	/// </summary>
	public void TUTO_PetPickUp()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 2 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.MiniSATIPickup != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialPetPickUp());
		}
		if(GameData.userinfo.ClearRound.get() > 2 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.MiniSATIPickup != 1) GameData.tutorial.MiniSATIPickup = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 9 of episode 0. TUTO_GetCat uses the same round, so whichever of
	/// the two is called first sets IsTutorial. The other returns early on that call and can only
	/// start on a later call made while the round is still 9.
	/// </summary>
	public void TUTO_PetUpgrade()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 9 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.MiniSATIUpgrade != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialPetUpgrade());
		}
		if(GameData.userinfo.ClearRound.get() > 9 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.MiniSATIUpgrade != 1) GameData.tutorial.MiniSATIUpgrade = 1;
		}
	}
	
	/// <summary>
	/// Triggered on reaching normal round 10 of episode 0; stored in Act1Clear.
	/// </summary>
	public void TUTO_Act1Clear()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 10 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.Act1Clear != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialAct1Clear());
		}
		if(GameData.userinfo.ClearRound.get() > 10 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.Act1Clear != 1) GameData.tutorial.Act1Clear = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 11 of episode 0. The coroutine checks further conditions and may
	/// end without showing anything, but it still records GetBlueprint.
	/// </summary>
	public void TUTO_GetBlueprint()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 11 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetBlueprint != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetBlueprint());
		}
		if(GameData.userinfo.ClearRound.get() > 11 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetBlueprint != 1) GameData.tutorial.GetBlueprint = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 20 of episode 0, the same point as TUTO_E1_A2Clear. The IsTutorial
	/// guard lets only the first of the two called start.
	/// </summary>
	public void TUTO_GetItem_RandomCapsule()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetItem_RandomCapsule != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetItem_RandomCapsule());
		}
		if(GameData.userinfo.ClearRound.get() > 20 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetItem_RandomCapsule != 1) GameData.tutorial.GetItem_RandomCapsule = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 23 of episode 0; stored in GetItem_BombCapsule.
	/// </summary>
	public void TUTO_GetItem_BombCapsule()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 23 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetItem_BombCapsule != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetItem_BombCapsule());
		}
		if(GameData.userinfo.ClearRound.get() > 23 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetItem_BombCapsule != 1) GameData.tutorial.GetItem_BombCapsule = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 26 of episode 0; stored in GetItem_RevivalCapsule.
	/// </summary>
	public void TUTO_GetItem_RevivalCapsule()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 26 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetItem_RevivalCapsule != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetItem_RevivalCapsule());
		}
		if(GameData.userinfo.ClearRound.get() > 26 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetItem_RevivalCapsule != 1) GameData.tutorial.GetItem_RevivalCapsule = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 6 of episode 0. Its coroutine does not call ShowBoxStack when it
	/// ends, unlike most others.
	/// </summary>
	public void TUTO_GetRefrigerator()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 6 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetRefrigerator != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetRefrigerator());
		}
		if(GameData.userinfo.ClearRound.get() > 6 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetRefrigerator != 1) GameData.tutorial.GetRefrigerator = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 9 of episode 0, shared with TUTO_PetUpgrade; stored in GetCat.
	/// </summary>
	public void TUTO_GetCat()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 9 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetCat != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetCat());
		}
		if(GameData.userinfo.ClearRound.get() > 9 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetCat != 1) GameData.tutorial.GetCat = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 19 of episode 0; stored in MiniSATIFusion.
	/// </summary>
	public void TUTO_MiniSATIFusion()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 19 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.MiniSATIFusion != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialMiniSATIFusion());
		}
		if(GameData.userinfo.ClearRound.get() > 19 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.MiniSATIFusion != 1) GameData.tutorial.MiniSATIFusion = 1;
		}
	}
	
	/// <summary>
	/// Triggered at normal round 13 of episode 0; stored in GetTV.
	/// </summary>
	public void TUTO_GetTV()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 13 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.GetTV != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialGetTV());
		}
		if(GameData.userinfo.ClearRound.get() > 13 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.GetTV != 1) GameData.tutorial.GetTV = 1;
		}
	}

    /// <summary>
    /// This entry point does not test IsTutorial first. Whether it starts depends only on progress
    /// and the OpenHardMode flag.
    /// </summary>
    public void TUTO_OpenHardMode()
    {
        // Fires at ClearRound 0 with ClearEpisode 1, the same state TUTO_E1_A3Clear tests.
        if (GameData.userinfo.ClearRound.get() == 0 && GameData.userinfo.ClearEpisode.get() == 1 && GameData.tutorial.OpenHardMode != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialOpenHardMode());
        }
        // Example: round 4 of episode 1, or any round of episode 2, marks OpenHardMode done.
        if (GameData.userinfo.ClearRound.get() > 0 && GameData.userinfo.ClearEpisode.get() == 1 ||
           GameData.userinfo.ClearEpisode.get() > 1)
        {
            if (GameData.tutorial.OpenHardMode != 1) GameData.tutorial.OpenHardMode = 1;
        }
    }
	
	/// <summary>
	/// Triggered at normal round 20 of episode 0. Its coroutine may scroll the stage view, then
	/// runs the act-clear reward.
	/// </summary>
	public void TUTO_E1_A2Clear()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 0 && GameData.tutorial.E1_A2Clear != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialE1_A2Clear());
		}
		if(GameData.userinfo.ClearRound.get() > 20 && GameData.userinfo.ClearEpisode.get() == 0 ||
		   GameData.userinfo.ClearEpisode.get() > 0)
		{
			if(GameData.tutorial.E1_A2Clear != 1) GameData.tutorial.E1_A2Clear = 1;
		}
	}
	
	/// <summary>
	/// Triggered at round 0 of episode 1. Its marking branch uses episode 1 and above, one episode
	/// later than the episode-0 checks before it.
	/// </summary>
	public void TUTO_E1_A3Clear()
	{
		if(IsTutorial == true) return;
		
		if(GameData.userinfo.ClearRound.get() == 0 && GameData.userinfo.ClearEpisode.get() == 1 && GameData.tutorial.E1_A3Clear != 1)
		{
			IsTutorial = true;
            IsBackButtonBlock = true;
			StartCoroutine(TutorialE1_A3Clear());
		}
		if(GameData.userinfo.ClearRound.get() > 0 && GameData.userinfo.ClearEpisode.get() == 1 ||
		   GameData.userinfo.ClearEpisode.get() > 1)
		{
			if(GameData.tutorial.E1_A3Clear != 1) GameData.tutorial.E1_A3Clear = 1;
		}
	}

    /// <summary>
    /// Keyed on ClearEpisode 1. It starts at round 10 and is marked done past round 10 of episode 1
    /// or in any later episode.
    /// </summary>
    public void TUTO_E2_A1Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 10 && GameData.userinfo.ClearEpisode.get() == 1 && GameData.tutorial.E2_A1Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE2_A1Clear());
        }
        if (GameData.userinfo.ClearRound.get() > 10 && GameData.userinfo.ClearEpisode.get() == 1 ||
           GameData.userinfo.ClearEpisode.get() > 1)
        {
            if (GameData.tutorial.E2_A1Clear != 1) GameData.tutorial.E2_A1Clear = 1;
        }
    }

    /// <summary>
    /// Starts at round 20 with ClearEpisode 1; stored in E2_A2Clear.
    /// </summary>
    public void TUTO_E2_A2Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 1 && GameData.tutorial.E2_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE2_A2Clear());
        }
        if (GameData.userinfo.ClearRound.get() > 20 && GameData.userinfo.ClearEpisode.get() == 1 ||
           GameData.userinfo.ClearEpisode.get() > 1)
        {
            if (GameData.tutorial.E2_A2Clear != 1) GameData.tutorial.E2_A2Clear = 1;
        }
    }

    /// <summary>
    /// Starts at round 0 with ClearEpisode 2; stored in E2_A3Clear.
    /// </summary>
    public void TUTO_E2_A3Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 0 && GameData.userinfo.ClearEpisode.get() == 2 && GameData.tutorial.E2_A3Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE2_A3Clear());
        }
        if (GameData.userinfo.ClearRound.get() > 0 && GameData.userinfo.ClearEpisode.get() == 2 ||
           GameData.userinfo.ClearEpisode.get() > 2)
        {
            if (GameData.tutorial.E2_A3Clear != 1) GameData.tutorial.E2_A3Clear = 1;
        }
    }

    /// <summary>
    /// Starts at round 10 with ClearEpisode 2; stored in E3_A1Clear.
    /// </summary>
    public void TUTO_E3_A1Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 10 && GameData.userinfo.ClearEpisode.get() == 2 && GameData.tutorial.E3_A1Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE3_A1Clear());
        }
        if (GameData.userinfo.ClearRound.get() > 10 && GameData.userinfo.ClearEpisode.get() == 2 ||
           GameData.userinfo.ClearEpisode.get() > 2)
        {
            if (GameData.tutorial.E3_A1Clear != 1) GameData.tutorial.E3_A1Clear = 1;
        }
    }

    /// <summary>
    /// This method and TUTO_E3_A2Clear_1 test the same state and the same E3_A2Clear flag but start
    /// different coroutines. TutorialE3_A2Clear_0 never writes E3_A2Clear, so after it ends either
    /// entry point can start again while the round is still 20. TutorialE3_A2Clear_1 does write the
    /// flag.
    /// </summary>
    public void TUTO_E3_A2Clear_0()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 2 && GameData.tutorial.E3_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE3_A2Clear_0());
        }
        if (GameData.userinfo.ClearRound.get() > 20 && GameData.userinfo.ClearEpisode.get() == 2 ||
           GameData.userinfo.ClearEpisode.get() > 2)
        {
            if (GameData.tutorial.E3_A2Clear != 1) GameData.tutorial.E3_A2Clear = 1;
        }
    }

    /// <summary>
    /// Same gate as TUTO_E3_A2Clear_0. Its coroutine shows one balloon and records E3_A2Clear,
    /// which closes both entry points.
    /// </summary>
    public void TUTO_E3_A2Clear_1()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 2 && GameData.tutorial.E3_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE3_A2Clear_1());
        }
        if (GameData.userinfo.ClearRound.get() > 20 && GameData.userinfo.ClearEpisode.get() == 2 ||
           GameData.userinfo.ClearEpisode.get() > 2)
        {
            if (GameData.tutorial.E3_A2Clear != 1) GameData.tutorial.E3_A2Clear = 1;
        }
    }

    /// <summary>
    /// Starts at round 0 with ClearEpisode 3 on normal progress.
    /// </summary>
    public void TUTO_E3_A3Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearRound.get() == 0 && GameData.userinfo.ClearEpisode.get() == 3 && GameData.tutorial.E3_A3Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialE3_A3Clear());
        }
        // The marking branch here reads hard-mode progress instead of normal progress. Any hard
        // round cleared in hard episode 0, or any later hard episode, marks E3_A3Clear done.
        if (GameData.userinfo.ClearHardRound.get() > 0 && GameData.userinfo.ClearHardEpisode.get() == 0 ||
           GameData.userinfo.ClearHardEpisode.get() > 0)
        {
            if (GameData.tutorial.E3_A3Clear != 1) GameData.tutorial.E3_A3Clear = 1;
        }
    }

    /// <summary>
    /// Hard-mode entry points read ClearHardRound and ClearHardEpisode and all share
    /// TutorialHardActClear, passing zero-based episode and act numbers. This one passes (0, 0) at
    /// hard round 10 of hard episode 0.
    /// </summary>
    public void TUTO_H_E1_A1Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 10 && GameData.userinfo.ClearHardEpisode.get() == 0 && GameData.tutorial.H_E1_A1Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(0, 0));
        }
        if (GameData.userinfo.ClearHardRound.get() > 10 && GameData.userinfo.ClearHardEpisode.get() == 0 ||
           GameData.userinfo.ClearHardEpisode.get() > 0)
        {
            if (GameData.tutorial.H_E1_A1Clear != 1) GameData.tutorial.H_E1_A1Clear = 1;
        }
    }

    /// <summary>
    /// Hard round 20 of hard episode 0, passed as (0, 1).
    /// </summary>
    public void TUTO_H_E1_A2Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 20 && GameData.userinfo.ClearHardEpisode.get() == 0 && GameData.tutorial.H_E1_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(0, 1));
        }
        if (GameData.userinfo.ClearHardRound.get() > 20 && GameData.userinfo.ClearHardEpisode.get() == 0 ||
           GameData.userinfo.ClearHardEpisode.get() > 0)
        {
            if (GameData.tutorial.H_E1_A2Clear != 1) GameData.tutorial.H_E1_A2Clear = 1;
        }
    }

    /// <summary>
    /// Hard round 0 of hard episode 1, passed as (0, 2). The coroutine scrolls the stage view only
    /// for act values of 2 and above.
    /// </summary>
    public void TUTO_H_E1_A3Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 0 && GameData.userinfo.ClearHardEpisode.get() == 1 && GameData.tutorial.H_E1_A3Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(0, 2));
        }
        if (GameData.userinfo.ClearHardRound.get() > 0 && GameData.userinfo.ClearHardEpisode.get() == 1 ||
           GameData.userinfo.ClearHardEpisode.get() > 1)
        {
            if (GameData.tutorial.H_E1_A3Clear != 1) GameData.tutorial.H_E1_A3Clear = 1;
        }
    }

    /// <summary>
    /// Passes (1, 0) at hard round 10 of hard episode 1.
    /// </summary>
    public void TUTO_H_E2_A1Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 10 && GameData.userinfo.ClearHardEpisode.get() == 1 && GameData.tutorial.H_E2_A1Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(1, 0));
        }
        if (GameData.userinfo.ClearHardRound.get() > 10 && GameData.userinfo.ClearHardEpisode.get() == 1 ||
           GameData.userinfo.ClearHardEpisode.get() > 1)
        {
            if (GameData.tutorial.H_E2_A1Clear != 1) GameData.tutorial.H_E2_A1Clear = 1;
        }
    }

    /// <summary>
    /// Passes (1, 1) at hard round 20 of hard episode 1.
    /// </summary>
    public void TUTO_H_E2_A2Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 20 && GameData.userinfo.ClearHardEpisode.get() == 1 && GameData.tutorial.H_E2_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(1, 1));
        }
        if (GameData.userinfo.ClearHardRound.get() > 20 && GameData.userinfo.ClearHardEpisode.get() == 1 ||
           GameData.userinfo.ClearHardEpisode.get() > 1)
        {
            if (GameData.tutorial.H_E2_A2Clear != 1) GameData.tutorial.H_E2_A2Clear = 1;
        }
    }

    /// <summary>
    /// Passes (1, 2) at hard round 0 of hard episode 2.
    /// </summary>
    public void TUTO_H_E2_A3Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 0 && GameData.userinfo.ClearHardEpisode.get() == 2 && GameData.tutorial.H_E2_A3Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(1, 2));
        }
        if (GameData.userinfo.ClearHardRound.get() > 0 && GameData.userinfo.ClearHardEpisode.get() == 2 ||
           GameData.userinfo.ClearHardEpisode.get() > 2)
        {
            if (GameData.tutorial.H_E2_A3Clear != 1) GameData.tutorial.H_E2_A3Clear = 1;
        }
    }

    /// <summary>
    /// Passes (2, 0) at hard round 10 of hard episode 2.
    /// </summary>
    public void TUTO_H_E3_A1Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 10 && GameData.userinfo.ClearHardEpisode.get() == 2 && GameData.tutorial.H_E3_A1Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(2, 0));
        }
        if (GameData.userinfo.ClearHardRound.get() > 10 && GameData.userinfo.ClearHardEpisode.get() == 2 ||
           GameData.userinfo.ClearHardEpisode.get() > 2)
        {
            if (GameData.tutorial.H_E3_A1Clear != 1) GameData.tutorial.H_E3_A1Clear = 1;
        }
    }

    /// <summary>
    /// Passes (2, 1) at hard round 20 of hard episode 2.
    /// </summary>
    public void TUTO_H_E3_A2Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 20 && GameData.userinfo.ClearHardEpisode.get() == 2 && GameData.tutorial.H_E3_A2Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(2, 1));
        }
        if (GameData.userinfo.ClearHardRound.get() > 20 && GameData.userinfo.ClearHardEpisode.get() == 2 ||
           GameData.userinfo.ClearHardEpisode.get() > 2)
        {
            if (GameData.tutorial.H_E3_A2Clear != 1) GameData.tutorial.H_E3_A2Clear = 1;
        }
    }

    /// <summary>
    /// Passes (2, 2) at hard round 0 of hard episode 3. It is marked done past that round, or once
    /// the hard episode exceeds 3.
    /// </summary>
    public void TUTO_H_E3_A3Clear()
    {
        if (IsTutorial == true) return;

        if (GameData.userinfo.ClearHardRound.get() == 0 && GameData.userinfo.ClearHardEpisode.get() == 3 && GameData.tutorial.H_E3_A3Clear != 1)
        {
            IsTutorial = true;
            IsBackButtonBlock = true;
            StartCoroutine(TutorialHardActClear(2, 2));
        }
        if (GameData.userinfo.ClearHardRound.get() > 0 && GameData.userinfo.ClearHardEpisode.get() == 3 ||
           GameData.userinfo.ClearHardEpisode.get() > 3)
        {
            if (GameData.tutorial.H_E3_A3Clear != 1) GameData.tutorial.H_E3_A3Clear = 1;
        }
    }

	/// <summary>
	/// Returns the first UIButton whose methodToInvoke equals the given name, or null when none
	/// matches. With a parent it searches that object's children, including inactive ones. With
	/// null it searches the whole scene through FindObjectsOfType, which skips inactive objects.
	/// </summary>
	UIButton SearchBtn(GameObject parent, string method)
    {
        UIButton[] Btns = null;
        UIButton Btn = null;

        if (parent != null) Btns = parent.GetComponentsInChildren<UIButton>(true);
        else Btns = FindObjectsOfType(typeof(UIButton)) as UIButton[];

		if(Btns != null)
		{
			for(int i = 0 ; i < Btns.Length ; i++)
			{
				// The loop stops at the first match, so when several buttons share a method name,
				// the result depends on the order Unity returns them in.
				if(Btns[i].methodToInvoke.Equals(method))
				{
					Btn = Btns[i];
					break;
				}
			}
		}
        return Btn;
    }
	
	/// <summary>
	/// Shield tutorial. It explains the upgrade, then reads the selected SATI's level and the earth
	/// level. If either is already above 0, it only says so. Otherwise it grants gold equal to both
	/// prices, walks the player through opening the SATI and earth settings and upgrading each, and
	/// ends with a confirmation balloon. The flag is recorded whether or not the helper was
	/// present.
	/// </summary>
	private IEnumerator TutorialSATI_Shield_Upgrade()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
            
            #region 1 더하는 대화

            // Each balloon step shows a message, polls NextFlag every fixed update until the
            // helper or NextFlagReturn sets it, and then closes the balloon before the next step.
            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialSATI_Shield_Upgrade1"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
            #region 정보 가져오기

            // Finds the list position and level of the currently selected SATI type. If no entry
            // matches, curIndex and satiLevel stay 0.
            int currentSatiType = GameData.GetSelectedSATIType();
            int satiLevel = 0, earthLevel = 0;
            int curIndex = 0;
            
			for(int i=0 ; i < GameData.satis.Count ; i++)
			{
				if(GameData.satis[i].Type.get() == currentSatiType)
				{
					curIndex = i;
					satiLevel = GameData.satis[i].Level.get();
					break;
				}
			}
			
            earthLevel = GameData.userinfo.EarthLevel.get();
            
            #endregion

            // Example: satiLevel 0 with earthLevel 0 takes the guided branch; satiLevel 2 with
            // earthLevel 0 only shows the already-upgraded message.
            if (satiLevel > 0 || earthLevel > 0)
            {
                #region SATI 실드 업그레이드 되어있다는 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialSATI_Shield_Upgrade4"));
				
                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();

                #endregion
            }
            else
            {
                #region 골드 부족하다는 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialSATI_Shield_Upgrade2"));
                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();

                #endregion

                #region 연습 골드 지급

                // SATIPrice receives the list index found above, and EarthPrice receives the
                // current earth level. Both results are converted to int and summed, so prices of
                // 300 and 200 would grant 500 gold.
                int satiPrice = Convert.ToInt32(Mng_Price.SATIPrice(curIndex));
                int earthPrice = Convert.ToInt32(Mng_Price.EarthPrice(earthLevel));
                int realPrice = satiPrice + earthPrice;
                
                GameData.userinfo.Gold.Add(realPrice);
                // The ready box is refreshed after the gold changes, and only when it exists.
                if (MessageBox_Ready.instance != null) MessageBox_Ready.instance.PurchaseRefresh();
				
                #endregion

				// The guided finger steps need both the ready UI singleton and an MB_Ready_Start
				// in the scene. Without either, the coroutine skips straight to the closing
				// balloon with the gold already granted.
				if (UI_SetReady_SATIMiniSATI.Instance != null)
				{
					UI_SetReady_SATIMiniSATI uiSetReady = UI_SetReady_SATIMiniSATI.Instance;
					MB_Ready_Start mrs = FindObjectOfType(typeof(MB_Ready_Start)) as MB_Ready_Start;
					
					if(mrs != null)
					{
						#region 세팅 버튼 알려주기

                        // Finger pattern used throughout: point with an idle animation, wait for
                        // NextFlag, play the confirm sound, and switch the finger to the "ta bom"
                        // animation. After a 0.51 second wait, the coroutine calls the target
                        // action directly instead of relying on the button's own handler.
                        MC.CreateFinger(mrs.Btn_SATI.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(mrs.Btn_SATI.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						mrs.ShowSATISetting();
                        // HideFinger(true) and HideFinger(false) bracket a 0.2 second pause after
                        // the action runs. The last step of a sequence calls EndFinger instead.
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.HideFinger(false);
						#endregion
						
						#region 실드 업그레이드 버튼 알려주기

                        // Points at the SATI upgrade label and, after the tap, calls SATIUpgrade
                        // on the ready UI itself. This step follows ShowSATISetting above.
                        MC.CreateFinger(uiSetReady.Fnt_SATIUpgradeMessage.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(uiSetReady.Fnt_SATIUpgradeMessage.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						uiSetReady.SATIUpgrade();
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.HideFinger(false);
						#endregion

						#region 지구 버튼 알려주기

                        // Same sequence for the earth side: the earth setting is opened through
                        // MB_Ready_Start, then upgraded through EarthUpgrade.
                        MC.CreateFinger(mrs.Btn_Earth.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(mrs.Btn_Earth.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						mrs.ShowEarthSetting();
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.HideFinger(false);

						#endregion

						#region 지구 업그레이드 버튼 알려주기

                        MC.CreateFinger(mrs.Fnt_EarthUpgradeMessage.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(mrs.Fnt_EarthUpgradeMessage.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						mrs.EarthUpgrade();
                        MC.HideFinger(true);
                        yield return new WaitForSeconds(0.2f);
                        // EndFinger, not HideFinger(false), closes the finger after the final
                        // guided tap.
                        MC.EndFinger();
						#endregion
					}
				}
                #region 업그레이드가 됐다는 대화

                // This balloon is shown whether or not the finger steps ran, because it sits
                // outside the ready-UI checks.
                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialSATI_Shield_Upgrade3"));
				
                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion
            }
        }
        //기록
        GameData.tutorial.SATI_Shield_Upgrade = 1;
        // On completion, IsTutorial and IsBackButtonBlock are cleared after the flag is written
        // and before the save, and ShowBoxStack runs last.
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Capsule pickup tutorial, run only when the player holds at least one normal capsule coupon;
    /// otherwise it falls straight through and still records MiniSATIPickup. It leads from the
    /// stage's MiniSATI button to the store, the capsule machine, the pickup box and the new
    /// MiniSATI's info box. It may then equip the MiniSATI, and it closes the opened boxes one by
    /// one.
    /// </summary>
    private IEnumerator TutorialPetPickUp()
    {
        if (GameData.items.NormalCapsuleCupon.get() > 0)
        {
            if (Mng_CreateTutorialItem.Instance != null)
            {
                Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
                #region 미니SATI 뽑아와라! 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetPickUp0"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                #region 쿠폰 사용해서 뽑아라! 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetPickUp1"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                #region 배를 타고 이동했어요. Continue 대화

                MC.CreateTalkBalloon(Screen.height/4f, 1, Localization.instance.Get("TutorialPetPickUp2"));

                while (true)
                {
                    if (MC.NextFlag == true)
                        break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                // The finger steps need Mng_Stage. Each later box is looked up with
                // FindObjectOfType after the action that opens it, and a lookup that finds nothing
                // skips its own steps and every step nested inside.
                if (Mng_Stage.Instance != null)
                {
                    Mng_Stage ms = Mng_Stage.Instance;

					#region 미니SATI 버튼 가르쳐주기

                    MC.CreateFinger(ms.Btn_MiniSATI, "index_animation_02", true);

                    while (true)
                    {
                        if (MC.NextFlag == true) break;

                        yield return new WaitForFixedUpdate();
                    }

                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
					MC.CreateFinger(ms.Btn_MiniSATI, "ta bom", false);
					yield return new WaitForSeconds(0.51f);
					// GoMiniSATIStore is called only if the button-function singleton exists. The
					// tutorial continues either way and then searches for the store panel.
					if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.GoMiniSATIStore();
                    MC.HideFinger(true);
					yield return new WaitForSeconds(0.2f);
                    MC.HideFinger(false);
					#endregion

					MB_Select_MiniSATI msm = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;

					if(msm != null)
					{
						#region 뽑기 버튼 가르쳐주기

                        MC.CreateFinger(msm.Btn_CapsuleMachine.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(msm.Btn_CapsuleMachine.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						msm.PickUp();
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.HideFinger(false);
						#endregion

						bool IsDyingFlag = false;
						
						MessageBox_MiniSATIPickUp mp = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
						if(mp != null)
						{
							#region 버튼 클릭해서 미니SATI 뽑기 알려주기

                            MC.CreateFinger(mp.Normal_Icon.transform.parent.gameObject, "index_animation_01", true);

                            while (true)
                            {
                                if (MC.NextFlag == true) break;

                                yield return new WaitForFixedUpdate();
                            }

                            FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
							MC.CreateFinger(mp.Normal_Icon.transform.parent.gameObject, "ta bom", false);
							yield return new WaitForSeconds(0.51f);
							// TutoPickUp(0) starts the pickup. The finger is ended here because
							// the next wait has no pointed target.
							mp.TutoPickUp(0);
							MC.EndFinger();
							#endregion
							
							// NextFlag is cleared first so the loop below cannot pass on the value
							// left by the previous step; it passes only when something sets the
							// flag again.
							MC.NextFlag = false;
							while (true)
							{
								if (MC.NextFlag == true) break;
								yield return new WaitForFixedUpdate();
							}

							#region 미니SATI 획득! 대화

                            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetPickUp3"));

                            while (true)
                            {
                                if (MC.NextFlag == true) break;
                                yield return new WaitForFixedUpdate();
                            }

                            MC.EndTalkBalloon();
							#endregion
							
							MessageBox_MiniSATIInfo mf = FindObjectOfType(typeof(MessageBox_MiniSATIInfo)) as MessageBox_MiniSATIInfo;

							if(mf != null)
							{
								// The equip step is shown only while IsOpenedMiniSATISlot is 0 or
								// less; otherwise the tutorial goes straight to closing the info
								// box.
								if(GameData.userinfo.IsOpenedMiniSATISlot.get() <= 0)
								{
									#region 장착 가르쳐주기

                                    MC.CreateFinger(mf.Btn_Equip.gameObject, "index_animation_01", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(mf.Btn_Equip.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
									mf.Equip();
									MC.EndFinger();
									#endregion
								}

								// The close button is found by its "Die" method name inside the
								// info box. IsDyingFlag records that the closing chain started,
								// and the pickup box and the SATI/MiniSATI box below are closed
								// only in that case.
								UIButton Btn = SearchBtn(mf.gameObject, "Die");

								if(Btn != null)
								{
									IsDyingFlag = true;
                                    MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(Btn.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
									mf.Die();
								}
							}

							// Second close, for the pickup box, again located by its "Die" button.
							// No EndFinger follows; the next CreateFinger is called directly.
							if(IsDyingFlag == true)
							{
								UIButton Btn = SearchBtn(mp.gameObject, "Die");
								
								if(Btn != null)
								{
                                    MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(Btn.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
									mp.Die();
								}
							}
						}

						// Third close, outside the pickup-box check, for the SATI/MiniSATI box;
						// the EndFinger after it ends the chain.
						if(IsDyingFlag == true)
						{
							MessageBox_SATI_MINISATI msm2 = FindObjectOfType(typeof(MessageBox_SATI_MINISATI)) as MessageBox_SATI_MINISATI;
							
							if(msm2 != null)
							{
								UIButton Btn = SearchBtn(msm2.gameObject, "Die");
								
								if(Btn != null)
								{
                                    MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(Btn.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
									msm2.Die();
                                    MC.EndFinger();
								}
							}
						}
					}
                }
            }
        }

        // Recorded even when the coupon or helper checks skipped every step.
        GameData.tutorial.MiniSATIPickup = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// MiniSATI upgrade tutorial, run only when at least one pet exists and slot 0 has a selected
    /// pet index. It mirrors the shield tutorial. A level above 0 gets a short message. Level 0
    /// gets a gold grant equal to the upgrade price and a guided open-and-upgrade through the ready
    /// UI.
    /// </summary>
    private IEnumerator TutorialPetUpgrade()
    {
        if (GameData.pets.Count > 0 && GameData.GetSelectedPetIndex(0) >= 0)
        {
            if (Mng_CreateTutorialItem.Instance != null)
            {
                Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
                #region 미니SATI 업그레이드 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetUpgrade0"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                #region 정보 가져오기
                // The index is read again after the first balloon. The curIndex >= 0 test mirrors
                // the entry check and leaves petLevel at 0 if it ever fails.
                int curIndex = GameData.GetSelectedPetIndex(0);
                int petLevel = 0;

                if (curIndex >= 0)
                    petLevel = GameData.pets[curIndex].Level.get();
                #endregion

                // Example: a selected pet at level 1 gets only the already-upgraded balloon, while
                // level 0 takes the gold-and-guide branch.
                if (petLevel > 0)
                {
                    #region 업그레이드 했다는 대화

                    MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetUpgrade3"));
					
                    while (true)
                    {
                        if (MC.NextFlag == true) break;
                        yield return new WaitForFixedUpdate();
                    }

                    MC.EndTalkBalloon();

                    #endregion
                }
                else
                {
                    #region 골드 없다는 대화

                    MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialPetUpgrade1"));
                    
					while (true)
                    {
                        if (MC.NextFlag == true) break;
                        yield return new WaitForFixedUpdate();
                    }

                    MC.EndTalkBalloon();

                    #endregion

                    #region 연습 골드 지급

                    // MiniSATIPrice receives the pet's list index and its class; the result is
                    // converted to int and added to gold.
                    int petPrice = Convert.ToInt32(Mng_Price.MiniSATIPrice(curIndex,GameData.pets[curIndex].GetClass()));
                    GameData.userinfo.Gold.Add(petPrice);
                    if (MessageBox_Ready.instance != null) MessageBox_Ready.instance.PurchaseRefresh();

                    #endregion

					if (UI_SetReady_SATIMiniSATI.Instance != null)
					{
						UI_SetReady_SATIMiniSATI uiSetReady = UI_SetReady_SATIMiniSATI.Instance;
						MB_Ready_Start mrs = FindObjectOfType(typeof(MB_Ready_Start)) as MB_Ready_Start;
						
						if(mrs != null)
						{
							#region 미니SATI 버튼 설정
                            // Opens the pet setting through MB_Ready_Start, then points at the
                            // MiniSATI upgrade label and calls MiniSATIUpgrade directly.
                            MC.CreateFinger(mrs.Btn_Pet.gameObject, "index_animation_01", true);

                            while (true)
                            {
                                if (MC.NextFlag == true) break;

                                yield return new WaitForFixedUpdate();
                            }

                            FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
							MC.CreateFinger(mrs.Btn_Pet.gameObject, "ta bom", false);
							yield return new WaitForSeconds(0.51f);
							mrs.ShowPetSetting();
                            MC.HideFinger(true);
							yield return new WaitForSeconds(0.2f);
                            MC.HideFinger(false);
							#endregion
							
							#region 미니 SATI 업그레이드 버튼 알려주기

                            MC.CreateFinger(uiSetReady.Fnt_MiniSATIUpgradeMessage.gameObject, "index_animation_01", true);

                            while (true)
                            {
                                if (MC.NextFlag == true) break;

                                yield return new WaitForFixedUpdate();
                            }

                            FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
							MC.CreateFinger(uiSetReady.Fnt_MiniSATIUpgradeMessage.gameObject, "ta bom", false);
							yield return new WaitForSeconds(0.51f);
							uiSetReady.MiniSATIUpgrade();
                            MC.HideFinger(true);
							yield return new WaitForSeconds(0.2f);
                            MC.EndFinger();
							#endregion
						}
					}
                    #region 업그레이드가 됐다는 대화

                    MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialPetUpgrade2"));
					
                    while (true)
                    {
                        if (MC.NextFlag == true) break;
                        yield return new WaitForFixedUpdate();
                    }

                    MC.EndTalkBalloon();
                    #endregion
                }
            }
        }
        // Recorded even when no pet was selected and nothing was shown.
        GameData.tutorial.MiniSATIUpgrade = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Act 1 clear: two balloons, then control passes to the reward flow, and the coroutine waits
    /// for its signal before the closing balloon.
    /// </summary>
    private IEnumerator TutorialAct1Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
            #region SATI 처치
            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialAct1Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            #region 축하합니다. 컨티뉴
            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialAct1Clear1"));
            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			// NextFlag is reset before the act-clear reward is requested. Without Mng_Reward the
			// flag is set immediately, so the wait below passes at once instead of hanging.
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;
			
            // Waits until something, such as NextFlagReturn or the helper, sets NextFlag again.
            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

			
			#region 보상완료 대화
			
            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialAct1Clear2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
			#endregion
        }
        GameData.tutorial.Act1Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Blueprint tutorial, run only when every SATI in GameData.satis has Type 0 (an empty list
    /// counts) and the blueprint count for argument 1 is above 0; otherwise it only records
    /// GetBlueprint. It leads from the stage's SATI button into the SATI store, scrolls to one list
    /// entry, selects it through MB_Select_SATI, then shows four balloons.
    /// </summary>
    private IEnumerator TutorialGetBlueprint()
    {
        bool tutorialStartFlag = true;

        // Any SATI with a nonzero Type disables the tutorial; the scan stops at the first one.
        for(int i=0 ; i < GameData.satis.Count ; i++)
        {
            if(GameData.satis[i].Type.get() != 0)
            {
                tutorialStartFlag = false;

                break;
            }
        }

        // Example: SATI Types 0 and 0 with a blueprint count above 0 start the steps; a single
        // entry of Type 3 skips them.
        if(tutorialStartFlag == true && GameData.GetBluePrintCurrentCount(1) > 0)
		{
			if (Mng_CreateTutorialItem.Instance != null)
			{
                // A 0.1 second delay comes before any helper call.
                yield return new WaitForSeconds(0.1f);

				Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
                
				if (Mng_Stage.Instance != null)
				{
					Mng_Stage ms = Mng_Stage.Instance;
					#region SATI 버튼 가르쳐주기

                    MC.CreateFinger(ms.Btn_SATI, "index_animation_02", true);

                    while (true)
                    {
                        if (MC.NextFlag == true) break;

                        yield return new WaitForFixedUpdate();
                    }

                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
					MC.CreateFinger(ms.Btn_SATI, "ta bom", false);
					yield return new WaitForSeconds(0.51f);
					if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.GoSATIStore();
                    MC.HideFinger(true);
					yield return new WaitForSeconds(0.2f);
                    MC.HideFinger(false);
					#endregion

					bool IsDyingFlag = false;

					UI_SATIScrollList satiscroll = FindObjectOfType(typeof(UI_SATIScrollList)) as UI_SATIScrollList;

					if(satiscroll != null)
					{
						#region 해적 SATI 보러 가기: Tutorial
						
						// Scrolls the SATI list to item 1, with 0 as the second argument, and
						// waits 0.1 seconds before GetTutoItem reads the entry to point at.
						satiscroll.ScList_SATI.ScrollToItem(1, 0f);
						yield return new WaitForSeconds(0.1f);

						// GetTutoItem is called after the scroll delay, and the object it returns
						// receives the finger.
						GameObject go = satiscroll.GetTutoItem();
                        MC.CreateFinger(go, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(go, "ta bom", false);
						yield return new WaitForSeconds(0.51f);

						MB_Select_SATI msm = FindObjectOfType(typeof(MB_Select_SATI)) as MB_Select_SATI;

						if(msm != null)
						{
							// SelectSATI1 is called only when an MB_Select_SATI exists; the finger
							// is hidden and ended either way.
							msm.SelectSATI1();
						}
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.EndFinger();
						#endregion

						#region 인벤토리에 SATI가 생겼다는 대화

                        MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetBlueprint0"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();
						#endregion

						#region 도면조각으로 만들 수 있다는 대화

                        MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetBlueprint2"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();
						#endregion  

						#region 업그레이드가 중요하다는 대화

                        MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetBlueprint3"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();
						#endregion  

						#region 도면조각을 주세요! 컨티뉴

                        MC.CreateTalkBalloon(Screen.height / 4f, 0, Localization.instance.Get("TutorialGetBlueprint4"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();
						#endregion 
					}
                }
            }
        }
        // Recorded whichever entry condition failed.
        GameData.tutorial.GetBlueprint = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Random capsule tutorial: three balloons, then a cash grant equal to the random item's price.
    /// It points at the random item line and the buy button, buys through TutoBuy, and ends with a
    /// closing balloon.
    /// </summary>
    private IEnumerator TutorialGetItem_RandomCapsule()
    {
        // Stores -1 under the "RandomItem" PlayerPrefs key before anything else, even when the
        // helper is missing.
        PlayerPrefs.SetInt("RandomItem", -1);

        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 만능캡슐이 필요하다는 설명

            MC.CreateTalkBalloon(Screen.height / 4f, 0, Localization.instance.Get("TutorialGetItem_RandomCapsule0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            #region 상점으로 가기!

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetItem_RandomCapsule1"));
            
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            #endregion

            #region 대화 2

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_RandomCapsule2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			#region 상점 창 만들기
            
			UI_SetItem items = FindObjectOfType(typeof(UI_SetItem)) as UI_SetItem;

			if(items != null)
			{
				// The price is read from UI_SetItem for ItemType.RANDOM, so the grant matches the
				// price the shop reports for that item.
				int itemPrice = items.ItemPrice(ItemType.RANDOM);
				
				// The price is added to Cash, not Gold.
				GameData.userinfo.Cash.Add(itemPrice);
				
				if(MessageBox_Ready.instance != null) MessageBox_Ready.instance.PurchaseRefresh();
				
				MC.CreateFinger(items.Go_RandomItemLine, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Go_RandomItemLine, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				// RandomItemRefresh runs after the line is tapped and before the buy button is
				// pointed at, so the buy step follows it.
				items.RandomItemRefresh();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.HideFinger(false);

				MC.CreateFinger(items.Btn_Buy.gameObject, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Btn_Buy.gameObject, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				// TutoBuy runs as the tutorial's own purchase call after the tap animation.
				items.TutoBuy();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.EndFinger();
            }
			#endregion

			#region 컨티뉴

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_RandomCapsule3"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion            
        }
        GameData.tutorial.GetItem_RandomCapsule = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Bomb capsule tutorial: three balloons, then the same cash grant, line tap, refresh and
    /// TutoBuy sequence as the random capsule, using the Bomb price and the Go_BoomItemLine row. It
    /// ends without a closing balloon.
    /// </summary>
    private IEnumerator TutorialGetItem_BombCapsule()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 유저님께 행운을 방어해주는 아이템 드림 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_BombCapsule2"));
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            #region 상점에 들어갈 수 있다는 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetItem_BombCapsule3"));
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();			
            #endregion

            #region 2 얻을 수 있다는 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_BombCapsule4"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            #endregion
			
			#region 2개 구매하고 상점 닫기

			UI_SetItem items = FindObjectOfType(typeof(UI_SetItem)) as UI_SetItem;
			
			if(items != null)
			{
				// The grant uses the price of ItemType.Bomb, added to Cash.
				int itemPrice = items.ItemPrice(ItemType.Bomb);
				
				GameData.userinfo.Cash.Add(itemPrice);
				
				if(MessageBox_Ready.instance != null) MessageBox_Ready.instance.PurchaseRefresh();
				
				MC.CreateFinger(items.Go_BoomItemLine, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Go_BoomItemLine, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				items.BoomItemRefresh();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.HideFinger(false);

				MC.CreateFinger(items.Btn_Buy.gameObject, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Btn_Buy.gameObject, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				items.TutoBuy();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.EndFinger();
			}
            #endregion
        }
        GameData.tutorial.GetItem_BombCapsule = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Revival capsule tutorial: two balloons, then the cash grant, line tap, refresh and TutoBuy
    /// for ItemType.Revival, and a closing balloon.
    /// </summary>
    private IEnumerator TutorialGetItem_RevivalCapsule()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 특별한 아이템 설명

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_RevivalCapsule1"));
            
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            #endregion

            #region 부활초시계: 1개 구매 후 상점 닫기

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_RevivalCapsule2"));
            
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

			UI_SetItem items = FindObjectOfType(typeof(UI_SetItem)) as UI_SetItem;
			
			if(items != null)
			{
				int itemPrice = items.ItemPrice(ItemType.Revival);
				
				GameData.userinfo.Cash.Add(itemPrice);
				
				if(MessageBox_Ready.instance != null) MessageBox_Ready.instance.PurchaseRefresh();
				
				MC.CreateFinger(items.Go_RevivalItemLine, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Go_RevivalItemLine, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				items.RevivalItemRefresh();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.HideFinger(false);

				MC.CreateFinger(items.Btn_Buy.gameObject, "index_animation_01", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(items.Btn_Buy.gameObject, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				items.TutoBuy();
                MC.HideFinger(true);
				yield return new WaitForSeconds(0.2f);
                MC.EndFinger();
			}

            #endregion

            #region 컨티뉴

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetItem_RevivalCapsule3"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            #endregion
        }
        GameData.tutorial.GetItem_RevivalCapsule = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Refrigerator tutorial. After two balloons it calls Open_Close_Home and StageFromHome through
    /// guided taps, and points at the refrigerator button. It sets the apple bottle level to 0 with
    /// a partial kill count, opens the refrigerator and guides a bronze apple placement, then
    /// restores the bottle level and closes the box. Finally it stores a stage position in
    /// PlayerPrefs and, when loaded level 6 is active, may show a non-blocking finger.
    /// </summary>
    private IEnumerator TutorialGetRefrigerator()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            // Waits 0.1 seconds before the first balloon.
            yield return new WaitForSeconds(0.1f);
            
			Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 주스 자판기 설명

            MC.CreateTalkBalloon(Screen.height / 4f, 0, Localization.instance.Get("TutorialGetRefrigerator0"));
            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetRefrigerator2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            if (Mng_LoaduserInfo.Instance != null)
            {
                Mng_LoaduserInfo ml = Mng_LoaduserInfo.Instance;
                // The tap target is the parent of Go_HomeLock, not the lock object itself.
                GameObject go = ml.Go_HomeLock.transform.parent.gameObject;
                MC.CreateFinger(go, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				// Open_Close_Home and, after the next tap, StageFromHome are called only when
				// Mng_BtnFunction exists; the finger steps run either way.
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.Open_Close_Home();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                GameObject go1 = ml.Go_HomeBtn;
                MC.CreateFinger(go1, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go1, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.StageFromHome();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                // Cleared before the wait below, which then lasts until NextFlag is set again
                // after StageFromHome; the hint balloon comes after that.
                MC.NextFlag = false;
                #region 힌트를 발견했다는 대화

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetRefrigerator5"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                if (Mng_Home.Instance != null)
                {
                    // The refrigerator finger is created only when Mng_Home and its button exist.
                    // The juice setup below runs regardless, and its HideFinger and EndFinger
                    // calls act on whatever finger is current.
                    GameObject btnRefrigerator = Mng_Home.Instance.Go_RefrigeratorBtn;
                    if (btnRefrigerator != null)
                    {
                        MC.CreateFinger(btnRefrigerator, "index_animation_02", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(btnRefrigerator, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
                    }
                }

                #region 빈 주스를 충전해주기

                // The current apple bottle level is saved so it can be put back after the
                // placement step.
                int SaveAppleCountLevel = GameData.userinfo.BottleLevel_Apple.get();

				GameData.userinfo.BottleLevel_Apple.set(0);
				// Sets the kill count to a fifth of the level-0 maximum, truncated: a maximum of
				// 100 gives 20, and a maximum of 7 gives 1.
				GameData.userinfo.KillAppleCount.set((int)(CV.GetJuiceMaxCountForLevel(JuiceType.Apple, 0)*0.2f));
				
				// GoRefrigerator runs after the level and count changes above.
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.GoRefrigerator();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();
                #endregion

                #region 주스충전기를 만들었다는 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetRefrigerator6"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                #region 사과주스는 100/없다는 대화

                MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetRefrigerator8"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
                #endregion

                // Only the first MB_Refrigerator of apple type gets the placement steps, and the
                // loop breaks after it. If none is of apple type, BottleLevel_Apple keeps the 0
                // set above.
                MB_Refrigerator[] mra = FindObjectsOfType(typeof(MB_Refrigerator)) as MB_Refrigerator[];

				for(int i=0 ; i < mra.Length ; i++)
				{
					if(mra[i].GetMyType() == JuiceType.Apple)
					{
						#region 주스 배치 하기

                        MC.CreateFinger(mra[i].Btn_Bronze.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						// The tap finger is placed at a screen-relative offset rather than on the
						// button. On a 1280 by 720 screen that is -128 and -136.8.
						MC.CreateFinger(-Screen.width/20f*2f, -Screen.height/20f*3.8f, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						mra[i].BronzeBtnFunction();
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.EndFinger();
						#endregion

						// Reset before waiting, so the loop waits for a new NextFlag after
						// BronzeBtnFunction.
						MC.NextFlag = false;
						#region 잠시 후에 주스가 충전된다는 대화
						while (true)
						{
							if (MC.NextFlag == true) break;
							yield return new WaitForFixedUpdate();
						}

						MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetRefrigerator9"));

						while (true)
                    {
                        if (MC.NextFlag == true) break;
                        yield return new WaitForFixedUpdate();
                    }

						MC.EndTalkBalloon();
						
						MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetRefrigerator10"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

						MC.EndTalkBalloon();
						#endregion

						// Restores the saved bottle level once the juice balloons have been shown.
						GameData.userinfo.BottleLevel_Apple.set(SaveAppleCountLevel);

						break;
					}
				}

                // Closes the refrigerator box through its "Die" button if that box is found.
                MessageBox_Refrigerator mr = FindObjectOfType(typeof(MessageBox_Refrigerator)) as MessageBox_Refrigerator;

                if(mr != null)
                {
                    UIButton Btn = SearchBtn(mr.gameObject, "Die");

                    if (Btn != null)
                    {
                        MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                        MC.CreateFinger(Btn.gameObject, "ta bom", false);
                        yield return new WaitForSeconds(0.51f);
                        mr.Die();
                        MC.EndFinger();
                    }
                }
            }
        }

		// Written after the helper steps, even when the helper was absent.
		PlayerPrefs.SetInt("currentEpisode", 0);
		PlayerPrefs.SetInt("currentStage", 6);

		GameData.tutorial.GetRefrigerator = 1;
		IsTutorial = false;
		IsBackButtonBlock = false;
		GameData.SaveGameData();

		// Extra wait, only when the loaded level index is 6. It counts fixed updates until the
		// scene changes, the screen is touched or the count passes waitCount.
		if(Application.loadedLevel == 6)
		{
			int waitCount = 250;
            int checkCount = 0;

            while (true)
            {
                if (Application.loadedLevel != 6) break;
                if (Input.touchCount > 0) break;
                if (checkCount > waitCount) break;

                yield return new WaitForFixedUpdate();

                checkCount++;
            }
            
            // Reached only when no touch or scene change came first, with checkCount ending at
            // 251. The HomeFromStage button, searched scene-wide, then gets a non-blocking finger.
            if(checkCount > waitCount)
            {
                UIButton Btn = SearchBtn(null, "HomeFromStage");

                if (Btn != null)
                {
                    if (Mng_CreateTutorialItem.Instance != null) 
						Mng_CreateTutorialItem.Instance.NotBlockCreateFinger(Btn.gameObject, true);
                }

                while (true)
                {
                    // The loop counts back down and ends once checkCount drops below 50. Starting
                    // from 251, the finger stays for 202 fixed updates unless the button is
                    // missing or the scene changes sooner.
                    if (Btn == null || Application.loadedLevel != 6 || checkCount < 50)
                    {
                        if (Mng_CreateTutorialItem.Instance != null)
							Mng_CreateTutorialItem.Instance.NotBlockEndFinger();

                        break;
                    }

                    yield return new WaitForFixedUpdate();

                    checkCount--;
                }
            }
		}
    }

    /// <summary>
    /// Cat tutorial. Through guided taps it calls Open_Close_Home and StageFromHome, then waits for
    /// a signal, activates the first cat item and points at it. It stores CAT 0, applies ChangeCat
    /// and SettingCat, and ends with two balloons. It does not call ShowBoxStack.
    /// </summary>
    private IEnumerator TutorialGetCat()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            yield return new WaitForSeconds(0.1f);

            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            if (Mng_LoaduserInfo.Instance != null)
            {
                Mng_LoaduserInfo ml = Mng_LoaduserInfo.Instance;
                GameObject go = ml.Go_HomeLock.transform.parent.gameObject;
                MC.CreateFinger(go, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.Open_Close_Home();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                GameObject go1 = ml.Go_HomeBtn;
                MC.CreateFinger(go1, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go1, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.StageFromHome();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                MC.NextFlag = false;

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }
                
                if (Mng_Home.Instance != null)
                {
                    // CatItems(0) is activated before the finger targets it.
                    GameObject catBtn = Mng_Home.Instance.CatItems(0);

                    if (catBtn != null)
                    {
						catBtn.SetActive(true);

                        MC.CreateFinger(catBtn, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;
                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");

                        MC.CreateFinger(catBtn, "ta bom", false);

                        yield return new WaitForSeconds(0.51f);
                    }

					// CAT is set to 0 before ChangeCat and SettingCat run, whether or not the cat
					// button was found.
					PlayerPrefs.SetInt("CAT", 0);
					
					if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.ChangeCat();
					if(Mng_Home.Instance != null) Mng_Home.Instance.SettingCat();

                    MC.HideFinger(true);
                    yield return new WaitForSeconds(0.2f);
                    MC.EndFinger();
                }

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetCat0"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();

                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetCat2"));

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                MC.EndTalkBalloon();
            }
        }
        GameData.tutorial.GetCat = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
    }

    /// <summary>
    /// Fusion tutorial, run only while the pet count is below inventory capacity. It draws a
    /// MiniSATI from the capsule machine. If fusion was never used, it grants gold, upgrades the
    /// new MiniSATI four times and closes the boxes. It then fills the fusion lab slots, points at
    /// the result in the inventory, runs a fusion with granted gold and closes the remaining boxes.
    /// IsCheckUseFusionSystem is set to 1 on every path.
    /// </summary>
    private IEnumerator TutorialMiniSATIFusion()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            yield return new WaitForSeconds(0.1f);

            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;
            
			// Capacity is (3 + inventory level) * 4: level 0 gives 12 slots and level 2 gives 20.
			int myInventoryCount = (3+GameData.userinfo.MiniSATIInventoryLevel.get())*4;

			// When the inventory is full nothing is shown, but the flags below are still written.
			if(GameData.pets.Count < myInventoryCount)
			{
					#region 해적 미니 SATI Start - 뽑기

					if (Mng_Stage.Instance != null)
					{
						Mng_Stage ms = Mng_Stage.Instance;
                        MC.CreateFinger(ms.Btn_MiniSATI, "index_animation_02", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(ms.Btn_MiniSATI, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.GoMiniSATIStore();
                        MC.HideFinger(true);
						yield return new WaitForSeconds(0.2f);
                        MC.HideFinger(false);

						MB_Select_MiniSATI msm = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;

						if(msm != null)
						{
							#region 버튼 클릭해서 미니SATI 뽑기 알려주기
                            MC.CreateFinger(msm.Btn_CapsuleMachine.gameObject, "index_animation_01", true);

                            while (true)
                            {
                                if (MC.NextFlag == true) break;

                                yield return new WaitForFixedUpdate();
                            }

                            FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
							MC.CreateFinger(msm.Btn_CapsuleMachine.gameObject, "ta bom", false);
							yield return new WaitForSeconds(0.51f);
							msm.PickUp();
                            MC.HideFinger(true);
							yield return new WaitForSeconds(0.2f);
                            MC.HideFinger(false);
							#endregion
							
							MessageBox_MiniSATIPickUp mp = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
							if(mp != null)
							{
								#region 버튼 클릭해서 미니SATI 뽑기 알려주기
                                MC.CreateFinger(mp.Normal_Icon.transform.parent.gameObject, "index_animation_01", true);

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;

                                    yield return new WaitForFixedUpdate();
                                }

                                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
								MC.CreateFinger(mp.Normal_Icon.transform.parent.gameObject, "ta bom", false);
								yield return new WaitForSeconds(0.51f);
								
								// animType 3 is passed when the fusion system has been used
								// before, and 0 otherwise.
								int animType = 0;

								if(GameData.userinfo.IsCheckUseFusionSystem.get() > 0)
								{
									animType = 3;
								}
								
								mp.TutoPickUp(animType);
								yield return new WaitForSeconds(0.2f);
								
								MC.EndFinger();

								#endregion

								// Waits for a fresh NextFlag after the pickup before showing the
								// acquisition balloon.
								MC.NextFlag = false;
								#region 미니SATI 획득! 대화

								while (true)
								{
									if (MC.NextFlag == true) break;
									yield return new WaitForFixedUpdate();
								}

                                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion1"));

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;
                                    yield return new WaitForFixedUpdate();
                                }

                                MC.EndTalkBalloon();
								#endregion
							}

							// Players who have used fusion before get only one balloon; the rest
							// of the fusion walkthrough lives in the else branch.
							if(GameData.userinfo.IsCheckUseFusionSystem.get() > 0)
							{
								#region 조합을 했다는 대화

                                MC.CreateTalkBalloon(Screen.height/4f, 2, Localization.instance.Get("TutorialMiniSATIFusion10"));
								
								while (true)
								{
									if (MC.NextFlag == true) break;
									yield return new WaitForFixedUpdate();
								}

								MC.EndTalkBalloon();
								#endregion
							}
							else
							{
								#region 조합을 안해봤다는 대화
                                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion2"));

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;
                                    yield return new WaitForFixedUpdate();
                                }

                                MC.EndTalkBalloon();
								#endregion
								
								#region 임시 골드 지급 + 업그레이드에 대한 설명

                                MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion3"));

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;
                                    yield return new WaitForFixedUpdate();
                                }

                                MC.EndTalkBalloon();

								// The grant is the sum of row 0 of PetUpgradePrice over columns 0
								// to 3, which pairs with the four Upgrade calls below. Prices of
								// 100, 200, 300 and 400 would give 1000.
								int gold = 0;

								for(int j=0 ; j < 4 ; j++)
								{
									gold += CV.PetUpgradePrice[0, j];
								}
								
								GameData.userinfo.Gold.Add(gold);
								mp.PurchaseRefresh();
								
								#endregion

								MessageBox_MiniSATIInfo mms = FindObjectOfType(typeof(MessageBox_MiniSATIInfo)) as MessageBox_MiniSATIInfo;

								if(mms != null)
								{
									#region 미니SATI 최대로 업그레이드 해주기

                                    // The finger is created and immediately unhidden with
                                    // HideFinger(false).
                                    MC.CreateFinger(mms.Btn_Upgrade.gameObject, "index_animation_01", true);
									MC.HideFinger(false);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(mms.Btn_Upgrade.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
                                    MC.HideFinger(true);

									// Four upgrades, each 0.1 seconds apart, with the pickup box's
									// purchase display refreshed after each one.
									for(int i=0 ; i < 4 ; i++)
									{
										yield return new WaitForSeconds(0.1f);

										mms.Upgrade();
										mp.PurchaseRefresh();
									}

									yield return new WaitForSeconds(0.2f);
                                    MC.EndFinger();
									#endregion

									#region 이동

                                    MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion4"));

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;
                                        yield return new WaitForFixedUpdate();
                                    }

                                    MC.EndTalkBalloon();
									#endregion

									// Closes the info box, then the pickup box, each through its
									// "Die" button.
									UIButton Btn = SearchBtn(mms.gameObject, "Die");

									if(Btn != null)
									{
                                        MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                                        while (true)
                                        {
                                            if (MC.NextFlag == true) break;

                                            yield return new WaitForFixedUpdate();
                                        }

                                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                                        MC.CreateFinger(Btn.gameObject, "ta bom", false);
                                        yield return new WaitForSeconds(0.51f);
                                        mms.Die();
									}
								}

                                UIButton Btn2 = SearchBtn(mp.gameObject, "Die");

								if(Btn2 != null)
								{
                                    MC.CreateFinger(Btn2.gameObject, "index_animation_02", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                                    MC.CreateFinger(Btn2.gameObject, "ta bom", false);
                                    yield return new WaitForSeconds(0.51f);
                                    mp.Die();
								}

							if(msm != null)
							{
								#region 조합상자 버튼 알려주기
								//조합상자 버튼 알려주기
								UIButton[] Btns = msm.Btn_CapsuleMachine.transform.parent.GetComponentsInChildren<UIButton>(true);
								// The fusion button is found by the "Fusion" method name among all
								// buttons, including inactive ones, under the capsule machine's
								// parent.
								UIButton Btn = null;
								
								for(int i=0 ; i < Btns.Length ; i++)
								{
									if(Btns[i].methodToInvoke.Equals("Fusion"))
									{
										Btn = Btns[i];
										break;
									}
								}
                                MC.CreateFinger(Btn.gameObject, "index_animation_01", true);

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;

                                    yield return new WaitForFixedUpdate();
                                }

                                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
								MC.CreateFinger(Btn.gameObject, "ta bom", false);
								yield return new WaitForSeconds(0.51f);
                                MC.HideFinger(true);
								// Fusion is called after the finger is hidden, unlike most steps,
								// where the action comes before HideFinger.
								msm.Fusion();
								yield return new WaitForSeconds(0.2f);
                                MC.EndFinger();
								#endregion
							}

                            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion6"));

                            while (true)
                            {
                                if (MC.NextFlag == true) break;
                                yield return new WaitForFixedUpdate();
                            }

                            MC.EndTalkBalloon();

							// The fusion lab box is looked up after the balloon; when it is
							// missing, the slot and fusion steps are skipped.
							MessageBox_FusionLab mfl = FindObjectOfType(typeof(MessageBox_FusionLab)) as MessageBox_FusionLab;
							
							if(mfl != null)
							{
								#region 조합 재료 넣기

                                // The finger is created and then hidden at once while both
                                // material slots are filled by code. It reappears with
                                // HideFinger(false) before the wait.
                                MC.CreateFinger(mfl.Btn_Stuff00.gameObject, "index_animation_02", true);
								
                                MC.HideFinger(true);
								yield return new WaitForSeconds(0.2f);

								// Selects slot 1 and then slot 2, calling CallBackTarget for each
								// with that slot number and the same other arguments.
								mfl.SelectedSlotIndex.set(1);
								mfl.CallBackTarget(1, 0, 4, 10000);

								mfl.SelectedSlotIndex.set(2);
								mfl.CallBackTarget(2, 0, 4, 10000);
								
                                MC.HideFinger(false);
								while (true)
								{
									if (MC.NextFlag == true) break;
									yield return new WaitForFixedUpdate();
								}

                                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
								MC.CreateFinger(mfl.Btn_Stuff00.gameObject, "ta bom", false);
								yield return new WaitForSeconds(0.51f);
                                MC.HideFinger(true);

								// Click_BtnSlot0 runs after the finger is hidden and is followed
								// by a 0.4 second pause.
								mfl.Click_BtnSlot0();
								yield return new WaitForSeconds(0.4f);
                                MC.HideFinger(false);
								#endregion
							}

							MessageBox_Inventory mi = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;

							if(mi != null)
							{
								#region 조합완료 가르키기, 뽑아본도감 재료도 채워준다.
								
								// The finger goes to the world position of the inventory entry
								// whose myIndex equals the last pet's index. If none matches, x
								// and y stay 0.
								float x = 0;
								float y = 0;

								Inventory_MiniSATISetting[] ims = FindObjectsOfType(typeof(Inventory_MiniSATISetting)) as Inventory_MiniSATISetting[];
								
								if(ims != null)
								{
									for(int i=0 ; i < ims.Length ; i++)
									{
										if(ims[i].myIndex == GameData.pets.Count-1)
										{
											x = ims[i].transform.position.x;
											y = ims[i].transform.position.y;
											break;
										}
									}

									// This runs even when no entry matched, in which case the
									// finger is created at (0, 0).
									MC.CreateFinger(x,y, "index_animation_01", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(x,y,"ta bom", false);
									yield return new WaitForSeconds(0.51f);
                                    MC.HideFinger(true);
								}

								// The last pet in GameData.pets is passed to EvolutionCallBackEnd
								// with its properties, its class, the value 4 and its index. This
								// runs whenever the inventory box exists, even if the finger block
								// above was skipped.
								Pet pet = GameData.pets[GameData.pets.Count-1];

								mi.EvolutionCallBackEnd(pet.GetProperties(), pet.GetClass(), 4, GameData.pets.Count - 1);
								yield return new WaitForSeconds(0.2f);
                                MC.EndFinger();
								#endregion
							}

							if(mfl != null)
							{
								#region 대화: 조합상자에 넣어줬다.
								MC.CreateTalkBalloon(Screen.height/4f, 2, Localization.instance.Get("TutorialMiniSATIFusion7"));

								while (true)
                                {
                                    if (MC.NextFlag == true) break;
                                    yield return new WaitForFixedUpdate();
                                }

                                MC.EndTalkBalloon();
								#endregion
								
								#region 임시 골드 지급, 조합하기 버튼 알려주기
								// Grants exactly MiniSATIFusionPrice(0) before pointing at the
								// fusion button.
								GameData.userinfo.Gold.Add(Mng_Price.MiniSATIFusionPrice(0));
								mfl.PurchaseRefresh();

                                MC.CreateFinger(mfl.Btn_Fusion.gameObject, "index_animation_01", true);

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;

                                    yield return new WaitForFixedUpdate();
                                }

                                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
								MC.CreateFinger(mfl.Btn_Fusion.gameObject, "ta bom", false);
								yield return new WaitForSeconds(0.51f);
                                MC.EndFinger();
								
								// The finger is ended before TutoFusion(7), and NextFlag is then
								// reset, so the wait lasts until the flag is set again.
								mfl.TutoFusion(7);

								MC.NextFlag = false;
								while (true)
								{
									if (MC.NextFlag == true) break;
									yield return new WaitForFixedUpdate();
								}
								#endregion
							}

							#region 조합했어요. 버튼 눌러봐!
							
                            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion8"));

                            while (true)
                            {
                                if (MC.NextFlag == true) break;
                                yield return new WaitForFixedUpdate();
                            }

                            MC.EndTalkBalloon();
							#endregion
							
							#region 아까뽑은 애 갖고있어 라는 대화

                            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialMiniSATIFusion9"));

                            while (true)
                            {
                                if (MC.NextFlag == true) break;
                                yield return new WaitForFixedUpdate();
                            }

                            MC.EndTalkBalloon();
							#endregion

							// Same equip-and-close handling as in the pickup tutorial, applied to
							// the MiniSATI info box.
							MessageBox_MiniSATIInfo mf = FindObjectOfType(typeof(MessageBox_MiniSATIInfo)) as MessageBox_MiniSATIInfo;

							if(mf != null)
							{
								if(GameData.userinfo.IsOpenedMiniSATISlot.get() <= 0)
								{
                                    MC.CreateFinger(mf.Btn_Equip.gameObject, "index_animation_01", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
									MC.CreateFinger(mf.Btn_Equip.gameObject, "ta bom", false);
									yield return new WaitForSeconds(0.51f);
									mf.Equip();
									MC.EndFinger();
								}

								UIButton Btn = SearchBtn(mf.gameObject, "Die");

								if(Btn != null)
								{
                                    MC.CreateFinger(Btn.gameObject, "index_animation_02", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                                    MC.CreateFinger(Btn.gameObject, "ta bom", false);
                                    yield return new WaitForSeconds(0.51f);
                                    mf.Die();
                                    MC.EndFinger();
								}
							}

							// The lab is closed through its "Click_Die" button, while the other
							// boxes use "Die".
							UIButton Btn3 = SearchBtn(mfl.gameObject, "Click_Die");
							if(Btn3 != null)
							{
                                MC.CreateFinger(Btn3.gameObject, "index_animation_02", true);

                                while (true)
                                {
                                    if (MC.NextFlag == true) break;

                                    yield return new WaitForFixedUpdate();
                                }

                                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
								MC.CreateFinger(Btn3.gameObject, "ta bom", false);
								yield return new WaitForSeconds(0.51f);
								mfl.Die();
                                MC.EndFinger();
							}
							}

							// Runs once the store panel was found, after all fusion steps.
							if(Mng_GCAchievement.Instance != null) 
								Mng_GCAchievement.Instance.CheckAllMiniSATI();
						}
					}
					#endregion
			}
        }
		
		// Set to 1 on every exit, including the full-inventory path, so any later run of this
		// coroutine passes animType 3.
		GameData.userinfo.IsCheckUseFusionSystem.set(1);
        GameData.tutorial.MiniSATIFusion = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// TV tutorial. After a balloon and the guided home taps, it enters home edit mode, taps the
    /// ChangeTV icon, stores TV 0 and applies it, closes the furniture box and leaves edit mode. It
    /// then opens the farming view and collects the TV reward and the other active furniture
    /// rewards from lowest to highest. It adds furniture number 0 if missing and does not call
    /// ShowBoxStack.
    /// </summary>
    private IEnumerator TutorialGetTV()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            yield return new WaitForSeconds(0.1f);
            
			Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region TV 설명

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialGetTV0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            if (Mng_LoaduserInfo.Instance != null)
            {
                Mng_LoaduserInfo ml = Mng_LoaduserInfo.Instance;
                GameObject go = ml.Go_HomeLock.transform.parent.gameObject;
                MC.CreateFinger(go, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.Open_Close_Home();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                GameObject go1 = ml.Go_HomeBtn;
                MC.CreateFinger(go1, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
				MC.CreateFinger(go1, "ta bom", false);
				yield return new WaitForSeconds(0.51f);
				
				if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.StageFromHome();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();

                MC.NextFlag = false;

                while (true)
                {
                    if (MC.NextFlag == true) break;
                    yield return new WaitForFixedUpdate();
                }

                #region TV 장식품으로 바꾸기

                if (Mng_EditHome.Instance != null)
                {
                    Mng_EditHome me = Mng_EditHome.Instance;

                    MC.CreateFinger(me.Btn_Furniture.gameObject, "index_animation_02", true);

                    while (true)
                    {
                        if (MC.NextFlag == true) break;

                        yield return new WaitForFixedUpdate();
                    }

                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
					MC.CreateFinger(me.Btn_Furniture.gameObject, "ta bom", false);
					yield return new WaitForSeconds(0.51f);
					
					// StartEdit enters edit mode; the ChangeTV icon is then found among all
					// children of Go_IconBtnParent, including inactive ones.
					me.StartEdit();
					
					MC.HideFinger(true);
					yield return new WaitForSeconds(0.2f);
                    MC.HideFinger(false);

					UIButton Btn = null;
					UIButton[] Btns = Mng_EditHome.Instance.Go_IconBtnParent.GetComponentsInChildren<UIButton>(true);
					
					for(int i=0 ; i < Btns.Length ; i++)
					{
						if(Btns[i].methodToInvoke.Equals("ChangeTV"))
						{
							Btn = Btns[i];
							break;
						}
					}
					
					if(Btn != null)
					{
                        MC.CreateFinger(Btn.gameObject, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                        MC.CreateFinger(Btn.gameObject, "ta bom", false);
                        yield return new WaitForSeconds(0.51f);
						
						// TV is set to 0 before ChangeTV and SettingTV are applied.
						PlayerPrefs.SetInt("TV", 0);
						
						if(Mng_BtnFunction.Instance != null) Mng_BtnFunction.Instance.ChangeTV();
						if(Mng_Home.Instance != null) Mng_Home.Instance.SettingTV();

                        MC.HideFinger(true);
                        yield return new WaitForSeconds(0.2f);
                        MC.EndFinger();
					}

                    MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetTV1"));

                    while (true)
                    {
                        if (MC.NextFlag == true) break;

                        yield return new WaitForFixedUpdate();
                    }

                    MC.EndTalkBalloon();

                    MessageBox_Furniture mf = FindObjectOfType(typeof(MessageBox_Furniture)) as MessageBox_Furniture;

                    if (mf != null)
                    {
                        UIButton btn = SearchBtn(mf.gameObject, "Die");
                        MC.CreateFinger(btn.gameObject, "index_animation_02", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(btn.gameObject, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						mf.Die();
                    }

                    MC.CreateFinger(me.Btn_Furniture.gameObject, "index_animation_02", true);

                    while (true)
                    {
                        if (MC.NextFlag == true) break;

                        yield return new WaitForFixedUpdate();
                    }

                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
					MC.CreateFinger(me.Btn_Furniture.gameObject, "ta bom", false);
					yield return new WaitForSeconds(0.51f);
					me.EndEdit();
                    MC.HideFinger(true);
                    // After EndEdit the finger stays hidden until GetEditState reports false,
                    // polled every fixed update.
                    while (true)
                    {
                        if (me.GetEditState() == false) break;

                        yield return new WaitForFixedUpdate();
                    }
                    MC.EndFinger();
                    
					// The localized text is formatted with the number 10 as argument {0}.
					string ment = String.Format(Localization.instance.Get("TutorialGetTV2"), 10);
                    MC.CreateTalkBalloon(Screen.height / 4f, 2, ment);

                    while (true)
                    {
                        if (MC.NextFlag == true) break;
                        yield return new WaitForFixedUpdate();
                    }

                    MC.EndTalkBalloon();

					if(Mng_FarmingHome.Instance != null)
					{
						Mng_FarmingHome mFarm = Mng_FarmingHome.Instance;
						
						// The farming view is forced into its tutorial state, activated and
						// initialised before its TV icon is looked up.
						mFarm.ForceLCTForTutorial();
                        mFarm.SetActive(true, true);
                        mFarm.Init(true);
						
						GameObject target = mFarm.GetIcon(CV.furniture.TV);
                        MC.CreateFinger(target, "index_animation_01", true);

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
						MC.CreateFinger(target, "ta bom", false);
						yield return new WaitForSeconds(0.51f);
						
						// GetReward on the TV icon runs only when the icon carries a
						// UIFarmingFurnitureState.
						UIFarmingFurnitureState farm = target.GetComponent<UIFarmingFurnitureState>();

						if(farm != null)
						{
							farm.GetReward();
						}

                        MC.HideFinger(true);
                        yield return new WaitForSeconds(0.2f);
                        MC.EndFinger();

                        MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetTV3"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();

						// Bubble sort of the farm icons by local y, lowest first. Example with y
						// values 30, 10, 20: the first pass swaps to 10, 30, 20 and then to 10,
						// 20, 30, and the second pass finds no swap.
						UIFarmingFurnitureState[] states = mFarm.FarmIcons;

						for(int i=states.Length-1 ; i > 0 ; i--)
						{
							for(int j=0 ; j < i ; j++)
							{
								if(states[j].transform.localPosition.y > states[j+1].transform.localPosition.y)
								{
									UIFarmingFurnitureState temp = states[j+1];
									states[j+1] = states[j];
									states[j] = temp;
								}
							}
						}

						// Collects every active non-TV icon in sorted order, and each waits for
						// NextFlag. Only the icon at the last array index gets the "ta bom" finger
						// and the 0.51 second pause; the others wait 0.11 seconds.
						for(int i=0 ; i < states.Length ; i++)
						{
							if(states[i].whatKind != CV.furniture.TV)
							{
								if(states[i].gameObject.activeInHierarchy == true)
								{
									UIFarmingFurnitureState state = states[i];

                                    MC.CreateFinger(state.gameObject, "index_animation_01", true);

                                    while (true)
                                    {
                                        if (MC.NextFlag == true) break;

                                        yield return new WaitForFixedUpdate();
                                    }

                                    FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");

									// If the last icon is the TV or is inactive, no icon gets the
									// "ta bom" step.
									if(i >= states.Length - 1)
									{
										MC.CreateFinger(state.gameObject, "ta bom", false);
										yield return new WaitForSeconds(0.51f);
									}
									else
									{
										yield return new WaitForSeconds(0.11f);
									}

									state.GetReward();
								}
							}
						}

                        MC.HideFinger(true);
                        yield return new WaitForSeconds(0.2f);
                        MC.EndFinger();

                        MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialGetTV4"));

                        while (true)
                        {
                            if (MC.NextFlag == true) break;

                            yield return new WaitForFixedUpdate();
                        }

                        MC.EndTalkBalloon();

						// Adds furniture entry (0, 1, 1) only if no existing entry has Number 0
						// and Index 1, so repeat runs do not add a second copy.
						bool IsGetFurniture = true;

						int rewardNum = 0;

						for(int i=0 ; i < GameData.furniture.Count ; i++)
						{
							if(GameData.furniture[i].Number == rewardNum)
							{
								if(GameData.furniture[i].Index == 1)
								{
									IsGetFurniture = false;
									break;
								}
							}
						}

						if(IsGetFurniture == true)
						{
							GameData.furniture.Add(new FURNITURE(rewardNum, 1, 1));
						}

						// Shows the gift mini box and raises the furniture notification after the
						// grant, each only if its singleton exists.
						if(Mng_MessageBox.instance != null)
							Mng_MessageBox.instance.CreateMiniBox_DailyGift(new Vector3(0, 0, -210), 4, 1, rewardNum, 0);

						if(Mng_CheckNotification.Instance != null)
							Mng_CheckNotification.Instance.OnNotification_ForFurniture();
					}
				}
                #endregion
            }
        }
        GameData.tutorial.GetTV = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
    }

    /// <summary>
    /// Episode 1 act 2 clear: it may scroll the stage view to (0, 1), shows one balloon, then runs
    /// the act-clear reward and waits for its signal.
    /// </summary>
    private IEnumerator TutorialE1_A2Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
			// Scrolling is forced only when MainSceneState is 3. The pair matches the zero-based
			// episode and act used by TutorialHardActClear.
			if(Mng_ScrollingStage.Instance != null && Setting.MainSceneState == 3)
				Mng_ScrollingStage.Instance.ForceSetting(0,1);
			
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 뱃 속에 있는 영양단백질 타르트

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialE1_A2Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			// Same reward handshake as the act 1 clear: reset the flag and request the reward, or
			// set the flag directly when no reward manager exists.
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }
        
        GameData.tutorial.E1_A2Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 1 act 3 clear, scrolling to (0, 2) under the same MainSceneState condition.
    /// </summary>
    private IEnumerator TutorialE1_A3Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
			if(Mng_ScrollingStage.Instance != null && Setting.MainSceneState == 3)
				Mng_ScrollingStage.Instance.ForceSetting(0,2);
			
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 배탈 나신 것 같은데 양배추즙

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialE1_A3Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;
			
			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }
        
        GameData.tutorial.E1_A3Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Hard mode opening: two balloons, a guided tap on the hard-mode button that calls SetHard, a
    /// half-second pause and a final balloon.
    /// </summary>
    private IEnumerator TutorialOpenHardMode()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 보상을 획득하면서 하드모드 오픈

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialOpenHardMode0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialOpenHardMode1"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();

            if (Mng_ModeUI.Instance != null)
            {
                Mng_ModeUI mo = Mng_ModeUI.Instance;

                MC.CreateFinger(mo.Go_BtnHardMode, "index_animation_02", true);

                while (true)
                {
                    if (MC.NextFlag == true) break;

                    yield return new WaitForFixedUpdate();
                }

                FrequencyFunction.OneShotAudio("Sounds/UI/Tuto_Good");
                MC.CreateFinger(mo.Go_BtnHardMode, "ta bom", false);
                yield return new WaitForSeconds(0.51f);
                // SetHard is called by the tutorial after the tap animation, and the finger is
                // then ended.
                mo.SetHard();
                MC.HideFinger(true);
                yield return new WaitForSeconds(0.2f);
                MC.EndFinger();
            }

            // The 0.5 second pause runs even when Mng_ModeUI is missing.
            yield return new WaitForSeconds(0.5f);

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialOpenHardMode2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
        }

		GameData.tutorial.OpenHardMode = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 2 act 1 clear: one balloon, then the reward handshake, with no stage scrolling.
    /// </summary>
    private IEnumerator TutorialE2_A1Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 혈관에 비타민 주스로 충전

            MC.CreateTalkBalloon(Screen.height / 4f, 2, Localization.instance.Get("TutorialE2_A1Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }
        
        GameData.tutorial.E2_A1Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 2 act 2 clear; its only balloon uses 3 as the second argument.
    /// </summary>
    private IEnumerator TutorialE2_A2Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 3, Localization.instance.Get("TutorialE2_A2Clear2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        GameData.tutorial.E2_A2Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 2 act 3 clear, scrolling to (1, 2) when MainSceneState is 3.
    /// </summary>
    private IEnumerator TutorialE2_A3Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
			if(Mng_ScrollingStage.Instance != null && Setting.MainSceneState == 3)
				Mng_ScrollingStage.Instance.ForceSetting(1,2);
			
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialE2_A3Clear1"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        GameData.tutorial.E2_A3Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 3 act 1 clear: one balloon and the reward handshake.
    /// </summary>
    private IEnumerator TutorialE3_A1Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialE3_A1Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        GameData.tutorial.E3_A1Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// First variant of the episode 3 act 2 clear. When MainSceneState is not 3, it holds the stage
    /// with TutorialStayingFlag_Force(true). It shows a balloon, runs the reward handshake and
    /// releases the hold, but neither writes E3_A2Clear nor saves.
    /// </summary>
    private IEnumerator TutorialE3_A2Clear_0()
    {
        // A MainSceneState other than 3, with a stage present, engages the hold; the release at
        // the end repeats the same test.
        if (Setting.MainSceneState != 3 && Mng_Stage.Instance != null) Mng_Stage.Instance.TutorialStayingFlag_Force(true);

        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 4, Localization.instance.Get("TutorialE3_A2Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        // The stage hold is released after the blocking flags are cleared and before ShowBoxStack.
        IsTutorial = false;
        IsBackButtonBlock = false;

        if (Setting.MainSceneState != 3 && Mng_Stage.Instance != null) Mng_Stage.Instance.TutorialStayingFlag_Force(false);

        ShowBoxStack();
    }

    /// <summary>
    /// Second variant: a single balloon, after which it records E3_A2Clear and saves, closing both
    /// TUTO_E3_A2Clear_ entry points.
    /// </summary>
    private IEnumerator TutorialE3_A2Clear_1()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialE3_A2Clear2"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
			MC.EndTalkBalloon();
            #endregion
        }

        GameData.tutorial.E3_A2Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Episode 3 act 3 clear: scrolls to (2, 2) when MainSceneState is 3, shows two balloons, then
    /// runs the reward handshake.
    /// </summary>
    private IEnumerator TutorialE3_A3Clear()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
			if(Mng_ScrollingStage.Instance != null && Setting.MainSceneState == 3)
				Mng_ScrollingStage.Instance.ForceSetting(2, 2);
			
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialE3_A3Clear0"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }

            MC.EndTalkBalloon();
            #endregion

            #region 대화

            MC.CreateTalkBalloon(Screen.height / 4f, 1, Localization.instance.Get("TutorialE3_A3Clear3"));

            while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
			MC.EndTalkBalloon();
            #endregion
            
			MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        GameData.tutorial.E3_A3Clear = 1;
        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }

    /// <summary>
    /// Shared hard-mode act clear with no balloon: only the reward handshake, after which the flag
    /// chosen by episode and act is recorded. Both arguments are zero-based, so (1, 2) is hard
    /// episode 2, act 3.
    /// </summary>
    private IEnumerator TutorialHardActClear(int episode, int act)
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
			// Stage scrolling is forced only for act 2, the third act, of any episode.
			if(act >= 2 && Mng_ScrollingStage.Instance != null && Setting.MainSceneState == 3)
				Mng_ScrollingStage.Instance.ForceSetting(episode, act);
			
            Mng_CreateTutorialItem MC = Mng_CreateTutorialItem.Instance;

            // NextFlag is reset before the request, as in the other act clears.
            MC.NextFlag = false;
			if(Mng_Reward.Instance != null) Mng_Reward.Instance.GetActClearReward();
			else MC.NextFlag = true;

			while (true)
            {
                if (MC.NextFlag == true) break;
                yield return new WaitForFixedUpdate();
            }
        }

        // Episode and act select one of nine flags. Any value outside 0 to 2 records none, but the
        // blocking flags are still cleared and the data saved.
        switch(episode)
        {
            case 0: { if (act == 0)GameData.tutorial.H_E1_A1Clear = 1; if (act == 1)GameData.tutorial.H_E1_A2Clear = 1; if (act == 2)GameData.tutorial.H_E1_A3Clear = 1; break; }
            case 1: { if (act == 0)GameData.tutorial.H_E2_A1Clear = 1; if (act == 1)GameData.tutorial.H_E2_A2Clear = 1; if (act == 2)GameData.tutorial.H_E2_A3Clear = 1; break; }
            case 2: { if (act == 0)GameData.tutorial.H_E3_A1Clear = 1; if (act == 1)GameData.tutorial.H_E3_A2Clear = 1; if (act == 2)GameData.tutorial.H_E3_A3Clear = 1; break; }
        }

        IsTutorial = false;
        IsBackButtonBlock = false;
        GameData.SaveGameData();
        ShowBoxStack();
    }
}
