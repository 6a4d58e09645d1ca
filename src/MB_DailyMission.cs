/*
 * Shows one daily mission row. Init resets the complete mark and the reward button, then Refresh
 * writes the mission text, the reward icon and either a progress bar or the reward state. A
 * cleared mission whose reward is not yet taken keeps a pulsing reward button and remembers the
 * mission. GetReward then asks Mng_DailyMission to pay out by list index and switches the row to
 * its complete view.
 */
using UnityEngine;

public class MB_DailyMission : MonoBehaviour {
	
	public SpriteText Fnt_MissionString;
	public UIProgressBar PgBar;
	public PackedSprite Ps_Reward;
	public GameObject Go_Complete;
	public UIButton Btn_GetReward;
	
	/// <summary>
	/// Set only when the reward button is shown; GetReward does nothing while it is null.
	/// </summary>
	DailyMission Mission;
	
	public void Init( DailyMission mission )
	{
		Go_Complete.SetActive( false );
		Btn_GetReward.gameObject.SetActive( false );
		
		Refresh( mission );
	}
	
	void Refresh( DailyMission mission )
	{
		Fnt_MissionString.Text = CVDailyMission.GetMissionString( mission.mKind ,mission.GoalCount.get() );
		
		Ps_Reward.PlayAnim( (int)(mission.mReward) );
		
		SpriteText text = Ps_Reward.GetComponentInChildren<SpriteText>();
		if( text != null )
		{
			// Counts of 1 or less hide the number and move the icon to the origin.
			if( 1 < mission.RewardCount.get() )
			{
				text.Text = string.Format( "x{0}" , mission.RewardCount.get() );
			}
			else
			{
				text.Text = string.Empty;
				
				Ps_Reward.transform.localPosition = new Vector3( 0 , 0 , -1f );
			}
		}
		
		if( mission.ClearFlag.get() > 0 )
		{
			//보상 획득할 수 있음.
			GetRewardView( mission );
		}
		else
		{
			//progressBar 갱신
			float percent = 0.0f;
			int count = mission.Count.get();
			int goal = mission.GoalCount.get();
			// Fraction for the bar: 3 of 5 gives 0.6 and the label 3/5.
			percent = (float)count / (float)goal;	
			PgBar.Value = percent;
			PgBar.Text = string.Format( "{0}/{1}" , count , goal );
		}
	}
	
	void GetRewardView( DailyMission mission )
	{
		// Reward already taken, so go straight to the complete view.
		if( mission.GetRewardFlag.get() > 0 )
		{
			CompleteView();
		}
		else
		{
			Mission = mission;
			//Complete 대신 보상받을 수 있는 버튼과 애니메이션
			Btn_GetReward.gameObject.SetActive( true );
			
			if( Mng_UIMoving.Instance != null )
			{
				Mng_UIMoving.Instance.RepeatPunchScale( Btn_GetReward.gameObject , 0.5f );
			}
			
			//pg숨기고 복구안시킴. 이유는 버튼을 누르면 Complete로 되기 때문
			PgBar.gameObject.SetActive( false );
		}
	}
	
	void CompleteView()
	{
		Go_Complete.SetActive( true );
		Btn_GetReward.gameObject.SetActive( false );
		
		//Complete의 텍스트 설정
		SpriteText text = Go_Complete.GetComponentInChildren<SpriteText>();
		if( text != null )
		{
			text.Text = Localization.instance.Get( "UIMissionComplete" );
		}
		
		PgBar.gameObject.SetActive( false );
	}
	
	void GetReward()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if( Mission == null )
		{
			return;
		}
		
		if( Mng_DailyMission.Instance == null )
		{
			return;
		}
		
		//Mission을 주면 되지만 afterFlag갱신 때문에 index를 줘야 한다.
		
		System.Collections.Generic.List<DailyMission> dailyMission = Mng_DailyMission.Instance.GetMission();
		
		int index = 0;
		// Finds the mission's position by kind in the manager's list. If no kind matches, index
		// stays 0.
		for( int i = 0; i < dailyMission.Count; ++i )
		{
			if( Mission.mKind == dailyMission[ i ].mKind )
			{
				index = i;
				break;
			}
		}
		
		if( Mng_DailyMission.Instance != null )
		{
			Mng_DailyMission.Instance.GetReward( index );
		}
		
		CompleteView();
	}
}
