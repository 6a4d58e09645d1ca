// The scene table: scene 2, the lobby (home panel and stage map).
using UnityEngine;

public static partial class Scenes
{
	static void Lobby()
	{
		Root("Mng_BtnFunction", typeof(Mng_BtnFunction));
		Root("Mng_DailyMission", typeof(Mng_DailyMission));
		Root("Mng_Main", typeof(Mng_Main));
		Root("Mng_Stage", typeof(Mng_Stage));
		Root("Mng_ScrollingStage", typeof(Mng_ScrollingStage));
		Root("MapFriendSetting", typeof(MapFriendSetting));
		Root("Mng_LoaduserInfo", typeof(Mng_LoaduserInfo));
		Root("Mng_ModeUI", typeof(Mng_ModeUI));
		Root("Mng_MessageBoxStack", typeof(Mng_MessageBoxStack));
		Root("Mng_DailyGift", typeof(Mng_DailyGift));
		Root("Mng_CheckNotification", typeof(Mng_CheckNotification));
		Root("Mng_MainTutorial", typeof(Mng_MainTutorial));
		Root("Mng_Upgrade", typeof(Mng_Upgrade));
		Child(Root("Effect_Fade", typeof(Effect_Fade)), "Btn", typeof(UIButton));
		Root("BackButtonManager", typeof(BackButtonManager));
	}
}
