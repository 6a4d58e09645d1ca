/*
 * Shows main-menu popups one at a time from a list read from its end. AddStack skips kinds already
 * queued. StartStack runs one coroutine that shows the last entry and waits until ShowNextPopup
 * sets the advance flag. It then removes that entry and repeats until the list is empty. Each Open
 * method either creates a box or calls ShowNextPopup(false) itself when there is nothing to show.
 * While the main tutorial runs, starting is deferred and advance calls are ignored.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class Mng_MessageBoxStack : MonoBehaviour {

	/// <summary>
	/// Set by ShowNextPopup, then consumed and cleared by the coroutine after each popup.
	/// </summary>
	private bool IsNextPopupShow;
	/// <summary>
	/// When set, the coroutine waits an extra 0.2 s before showing the next popup.
	/// </summary>
	private bool IsDiedPopup;
	/// <summary>
	/// Keeps a second coroutine from starting while one is running.
	/// </summary>
	private bool IsStart;
	/// <summary>
	/// Read from the end, so the most recently added kind is shown first.
	/// </summary>
	private List<MainMenuPopUp> PopupStack = new List<MainMenuPopUp>();

	static private Mng_MessageBoxStack s_Instance = null;
	public static Mng_MessageBoxStack Instance 
	{
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Mng_MessageBoxStack)) as Mng_MessageBoxStack;
			}
			
			return s_Instance;
		}
	}

	// 초기화
	public void StackClear ()
	{
		// Clearing while a box is open is why the removal after the wait checks the count first.
		IsDiedPopup = false;
		PopupStack.Clear();
		IsNextPopupShow = false;
		IsStart = false;
	}

	// Set MessageBoxStack
	// 순서대로 push
	public void SetBaseStackandStart()
	{
		AddStack (MainMenuPopUp.OpenAd);
		AddStack (MainMenuPopUp.SpecialPurchase);
		AddStack (MainMenuPopUp.DailyGift);
		AddStack (MainMenuPopUp.AccordToLevel);
		AddStack (MainMenuPopUp.DailyMission);
		StartStack ();
	}

	/// <summary>
	/// Adding a kind that is already queued does nothing, so each kind appears at most once.
	/// </summary>
	public void AddStack (MainMenuPopUp box)
	{
		bool flag = false;
		for (int n = 0; n < PopupStack.Count; n++)
		{
			if(PopupStack[n] == box)
			{
				flag = true;
				break;
			}
		}

		if(flag == false)
		{
			PopupStack.Add(box);
		}
	}

	public void StartStack ()
	{
		// During the tutorial this only records that the stack was requested and returns without
		// starting.
		if(Mng_MainTutorial.Instance.IsTutorial)
		{
			// 메인 튜토리얼에서 메시지박스 일시 정지
			Mng_MainTutorial.Instance.IsShowMessageboxStack = true;
			return;
		}
		else
		{			
			if(IsStart == true)
			{
				return;
			}
			IsStart = true;
			IsNextPopupShow = false;	// a box closed while the stack was idle does not let the first one pass
			StartCoroutine (StartStackCoroutine());
		}
	}

	IEnumerator StartStackCoroutine ()
	{
		while(true)
		{
			if(PopupStack.Count > 0)
			{
				MainMenuPopUp current = PopupStack[PopupStack.Count-1];
				ShowPopup(current);
				while(true)
				{
					if(IsNextPopupShow == true)
					{
						break;
					}
					else
					{
						// Polls once per physics step until the open popup signals that it is
						// done.
						yield return new WaitForFixedUpdate();
					}
				}
				if(PopupStack.Count > 0)
				{
					// Removes the shown entry by value, which is correct even if newer entries
					// were added during the wait, because kinds are unique.
					PopupStack.Remove(current);	// 정상적으로 완료되었을 경우 큐에서 제거 			
				}
				IsNextPopupShow = false;
				
				if(IsDiedPopup)
				{
					//오픈알에서 파괴되었을시 1.5초가 걸려서 이 0.2초 대기시간 없다면 올뜨1을 열수있으므로 
					yield return new WaitForSeconds(0.2f);
				}
			}
			else
			{
				break;
			}
		}

		// Cleared only after the list empties, so the next StartStack can run again.
		IsStart = false;
	}

	// 팝업 로직 이 곳에서 컨트롤 됨
	public void ShowNextPopup(bool isDiedPopup)
	{
		if(Mng_MainTutorial.Instance.IsTutorial == false)
		{
			IsNextPopupShow = true;
			IsDiedPopup = isDiedPopup;
		}
	}	
	/// <summary>
	/// Each case has to end with either a box whose closing calls ShowNextPopup or a direct call to
	/// it. Otherwise the coroutine keeps waiting.
	/// </summary>
	void ShowPopup(MainMenuPopUp p)
	{
		switch (p) 
		{
		case MainMenuPopUp.AccordToLevel:
			OpenAccordingToLevel();
			break;
			
		case MainMenuPopUp.AppRating:
			OpenAppRating();
			break;

		case MainMenuPopUp.DailyGift:
			OpenDailyGift();
			break;

		case MainMenuPopUp.DailyMission:
			DailyMissionOpen();
			break;

		case MainMenuPopUp.OpenAd:
			ShowAdvertise ();
			break;
			
		case MainMenuPopUp.SpecialPurchase:
			OpenSpecialPurchase();
			break;

		case MainMenuPopUp.SocialLogin:
			ShowSocialLoginPopup();
			break;
		}
	}

	private void ShowSocialLoginPopup ()
	{
		// A player who is already logged in skips this popup.
		if(Android_Facebook.Instance.FB_IsLogin())
		{
			ShowNextPopup(false);
			return;
		}

		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_SocialLogin(new Vector3(0.0f, 0.0f, -85.0f));
		}
	}

	private void DailyMissionOpen ()
	{
		if(Mng_DailyMission.Instance == null)
		{
			return;
		}

		List<DailyMission> Missions = Mng_DailyMission.Instance.GetMission();
		
		bool flag = false;
		
		// Opens the mission UI only if some mission is cleared but its reward has not been taken.
		for(int i=0; i<Missions.Count; ++i)
		{
			if(Missions[i].ClearFlag.get() > 0 && Missions[i].GetRewardFlag.get() == 0)
			{
				flag = true;
				break;
			}
		}
		
		if(flag)
		{
			Mng_DailyMission.Instance.ForceOpenDailyMissionUI ();
		}
		else
		{
			ShowNextPopup(false);
		}

	}

	void OpenAccordingToLevel ()
	{
		if(Mng_OpenAlert.Instance != null)
		{
			Mng_OpenAlert.Instance.OpenForAccordingToLevel ();
		}
	}

	void OpenAppRating ()
	{
		// Asked only below round 15 with no hard-mode progress, and only while the rating check is
		// below 1.
		if(GameData.userinfo.ClearRound.get() < 15 && GameData.userinfo.ClearHardRound.get() == 0 && GameData.userinfo.ClearHardEpisode.get() == 0)
		{
			if(GameData.userinfo.IsAppRatingCheck.get() < 1)
			{
				if(Mng_MessageBox.instance != null)
				{
					Mng_MessageBox.instance.CreateMessageBox_AppRating(new Vector3(0.0f, 0.0f, -180.0f));					
				}
			}
			else
			{
				ShowNextPopup(false);
			}
		}
		else
		{
			ShowNextPopup(false);
		}
	}

	void OpenDailyGift () 
	{
		if(Mng_DailyGift.instance != null)
		{
			Mng_DailyGift.instance.Init();			
		}
	}

	void OpenSpecialPurchase ()
	{
		bool IsOpen = false;
		// Players past episode 0, or at round 11 or above, are eligible. Inside episode 0 below
		// round 10, a failed boss stage is also required. Episode 0 at round 10 is never eligible.
		if(GameData.userinfo.ClearEpisode.get() <= 0 && GameData.userinfo.ClearRound.get() < 11)
		{
			if(GameData.userinfo.ClearEpisode.get() <= 0 && GameData.userinfo.ClearRound.get() < 10 && Setting.IsFailedBossStage)
			{
				IsOpen = true;
			}
		}
		else
		{
			IsOpen = true;
		}

		if(!IsOpen)
		{
			ShowNextPopup(false);
			return;
		}

		int level = PlayerPrefs.GetInt("SpecialPurchaseLevel", 0);
		// A stored level of -1 means the offer is off for good.
		if(level<0)
		{
			ShowNextPopup(false);
		}
		else
		{
			// When no SpecialPurchase entry is saved, it writes one with 600 through Mng_Reward,
			// stores level 0, and opens the box.
			if(string.IsNullOrEmpty(PlayerPrefs.GetString("SpecialPurchase", string.Empty)))
			{
				Mng_Reward.Instance.SaveTimePlayerprefs("SpecialPurchase", 600f);
				PlayerPrefs.SetInt("SpecialPurchaseLevel", 0);
				OpenSpecialPurchaseBox ();

			}
			else
			{
				int tempLevel = level;
				
				if(level >= 0)
				{
					// Later checks override earlier ones, so the highest matching tier wins.
					// Episode 1 at round 12 sets 2 and then 3, and episode 0 at round 20 gives 1.
					if(GameData.userinfo.ClearEpisode.get() >= 0 && GameData.userinfo.ClearRound.get() >= 20)
					{
						level = 1;
					}
					if(GameData.userinfo.ClearRound.get() >= 0 && GameData.userinfo.ClearEpisode.get() == 1)
					{
						level = 2;
					}
					if(GameData.userinfo.ClearRound.get() >= 10 && GameData.userinfo.ClearEpisode.get() == 1)
					{
						level = 3;
					}
					if(GameData.userinfo.ClearRound.get() >= 0 && GameData.userinfo.ClearEpisode.get() == 2)
					{
						level = 4;
					}
					if(GameData.userinfo.ClearRound.get() >= 10 && GameData.userinfo.ClearEpisode.get() == 2)
					{	
						level = 5;
					}
					if(GameData.userinfo.ClearRound.get() >= 20 && GameData.userinfo.ClearEpisode.get() == 2)
					{	
						level = 6;
					}
					if(GameData.userinfo.ClearEpisode.get() > 2)
					{	
						level = 7;
					}
				}
				
				// The offer opens only when the tier rises above the stored one. A player who has
				// bought anything stores -1 instead, which ends future offers.
				if(level > tempLevel)
				{
					if(GameData.userinfo.IsPurchaseForAnyItem.get() > 0)
					{
						level = -1;
					}
					PlayerPrefs.SetInt("SpecialPurchaseLevel", level);
					if(level>=0)
					{
						Mng_Reward.Instance.SaveTimePlayerprefs("SpecialPurchase", 600f);
						OpenSpecialPurchaseBox();
					}
					else
					{
						ShowNextPopup(false);
					}
				}
				else
				{
					ShowNextPopup(false);
				}
			}
		}

	}

	private void OpenSpecialPurchaseBox()
	{
		MessageBox_SpecialPurchase purchaseBox = FindObjectOfType(typeof(MessageBox_SpecialPurchase)) as MessageBox_SpecialPurchase;
		
		// Nothing happens if a purchase box is already open. Otherwise the button is shown, and
		// the box itself is created only outside the tutorial.
		if(purchaseBox == null)
		{
			if(Mng_LoaduserInfo.Instance != null)
			{
				Mng_LoaduserInfo.Instance.ShowSpecialPurchaseBtn();
			}

			if(Mng_MainTutorial.Instance != null && Mng_MainTutorial.Instance.IsTutorial == false)
			{
				if(Mng_MessageBox.instance != null)
				{
					Mng_MessageBox.instance.CreateMessageBox_SpecialPurchase(new Vector3(0.0f, 0.0f, -100.0f));
				}
			}
		}
	}

    //동영상 광고 보로 가기 체크
    void ShowAdvertise ()
    {
        // 1단계 : 튜토리얼에서 열지 않음
        // 2단계 : 튜토리얼 종료 후, 광고 재생 가능 여부 확인
        // 3단계 : 광고 보고 아이템 받기 창 오픈 확률. 보스전 실패 여부에 따라 확률이 다름
        // 4단계 : 모든 조건 성립 후 "광고쿠키 받기!" 를 띄운다

        bool NextPopup = true;

        // 1단계. 튜토리얼에서 열지 않음
        bool IsTutorial = false;
        // Episode 0 below round 6 counts as the tutorial here.
        if(GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() < 6)
        {
            IsTutorial = true;
        }
        
        if(!IsTutorial)
        {
            // 2단계 : 튜토리얼 종료 후, 광고 재생 가능 여부 확인
            bool IsOpenMessagebox = false;

            if(Mng_MainTutorial.Instance != null)
            {
                IsOpenMessagebox = Mng_MainTutorial.Instance.IsTutorial;
            }

            // 튜토리얼 진행여부 체크
            if(!IsOpenMessagebox )
            {

                // 광고 재생 여부 체크
                bool IsAdvertiseAvailable = false;
                if(ADCAdManager.IsVideoAvailableByZoneKey("FreeRandomItem"))
                {
                    // 3단계 : 광고 보고 아이템 받기 창 오픈 확률
                    int RandNum = 0;
                    if(Setting.IsFailedBossStage)
                    {
                        // Random.Range(0, 100) with integers gives 0 to 99, so the >= 42 check
                        // passes 58 times in 100.
                        RandNum = Random.Range(0, 100);
                        if(RandNum >= 42)
                        {
                            IsAdvertiseAvailable = true;
                        }
                    }
                    else
                    {
                        // Random.Range(1, 5) with integers gives 1 to 4. A GoAdvertiseCount of 1
                        // never passes, 2 passes 25% of the time, 3 passes 50%, 4 passes 75%, and
                        // 5 or more always passes.
                        RandNum = Random.Range(1, 5);
                        if(Setting.GoAdvertiseCount > RandNum )
                        {
                            IsAdvertiseAvailable = true;
                        }
                    }
                }

                // 4단계 : 모든 조건 성립 후 "광고쿠키 받기!" 를 띄운다
                if(IsAdvertiseAvailable)
                {
                    // 메시지박스 오픈
                    NextPopup = false;
                    if(Mng_MessageBox.instance != null)
                    {
                        Mng_MessageBox.instance.CreateMessageBox_Advertise(new Vector3(0.0f, 0.0f, -100.0f), false);
                    }
                }
            }
        }

		// When the ad box is opened, advancing is left to that box.
		if(NextPopup)
		{
			ShowNextPopup(false);
		}
	}
}
