// The scene table: scene 2, the lobby (home panel and stage map).
using System.Collections.Generic;
using UnityEngine;
using static Parts;

public static partial class Scenes
{
	static void Lobby()
	{
		Mng_BtnFunction btn = Root("Mng_BtnFunction", typeof(Mng_BtnFunction)).GetComponent<Mng_BtnFunction>();
		Root("Mng_DailyMission", typeof(Mng_DailyMission));
		// the cat of the home menu: its reward taken sends it out again
		Root("Mng_Cat", typeof(Mng_Cat));

		// the map's manager starts before the lobby's: it takes the day's missions and clears the popup
		// queue that the lobby's start then fills (a map opened after a stage)
		GameObject stageRoot = Root("Mng_Stage", typeof(Mng_Stage));

		// the two panels and their cameras: home (_Main, mainCamera) and stage map (_Stage, stageCamera)
		GameObject mainRoot = Root("Mng_Main", typeof(Mng_Main));
		Mng_Main main = mainRoot.GetComponent<Mng_Main>();
		main.mainCamera = Child(mainRoot, "mainCamera", typeof(Camera));
		main.stageCamera = Child(mainRoot, "stageCamera", typeof(Camera));
		main._Main = Child(mainRoot, "_Main");
		main._Stage = Child(mainRoot, "_Stage");

		// home panel: play (to the map), the option menu and its entries
		Button(main._Main, "Btn_Play", btn, "MainFromStage");
		Button(main._Main, "Btn_OptionMenu", main, "OptionOpenClose");
		main.Go_OptionMenu = Child(main._Main, "Go_OptionMenu");
		Button(main.Go_OptionMenu, "Btn_Option", btn, "GoOption");
		Button(main.Go_OptionMenu, "Btn_State", btn, "GoState");
		main.Go_FacebookBtn = Button(main._Main, "Btn_Facebook", main, "FacebookLogin").gameObject;
		// its reward badge ("+10") sits on it
		main.Go_FacebookReward = Child(main.Go_FacebookBtn, "Go_FacebookReward");
		Text(main.Go_FacebookReward, "Fnt_Reward");
		// the option menu opens on its button
		main.Go_OptionMenu.SetActive(false);

		// stage map panel: back home, normal/hard, the map's menu buttons, the home menu
		GameObject map = main._Stage;
		Button(map, "Btn_Home", btn, "StageFromMain");
		Mng_Stage stage = stageRoot.GetComponent<Mng_Stage>();
		stage.Btn_SATI = Button(map, "Btn_SATI", btn, "GoSATIStore").gameObject;
		stage.Btn_MiniSATI = Button(map, "Btn_MiniSATI", btn, "GoMiniSATIStore").gameObject;
		stage.Btn_Mission = Button(map, "Btn_Mission", btn, "GoDailyMission").gameObject;
		Button(map, "Btn_SaleStore", btn, "GoSaleStore");

		GameObject modeRoot = Root("Mng_ModeUI", typeof(Mng_ModeUI));
		Mng_ModeUI mode = modeRoot.GetComponent<Mng_ModeUI>();
		mode.Go_BtnHardMode = Button(map, "Btn_HardMode", btn, "GoHardMode").gameObject;
		mode.Go_BtnNormalMode = Button(map, "Btn_NormalMode", btn, "GoNormalMode").gameObject;

		GameObject infoRoot = Root("Mng_LoaduserInfo", typeof(Mng_LoaduserInfo));
		Mng_LoaduserInfo info = infoRoot.GetComponent<Mng_LoaduserInfo>();
		info.Go_HomeBtn = Button(map, "Btn_HomeMenu", btn, "Open_Close_Home").gameObject;
		info.Go_HomeLock = Child(info.Go_HomeBtn, "Go_HomeLock", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
		info.Go_HomeMenu = Child(map, "Go_HomeMenu");
		Button(info.Go_HomeMenu, "Btn_GoHome", btn, "StageFromHome");
		GameObject catBtn = Button(info.Go_HomeMenu, "Btn_Cat", btn, "GoCat").gameObject;
		GameObject refrigeratorBtn = Button(info.Go_HomeMenu, "Btn_Refrigerator", btn, "GoRefrigerator").gameObject;
		// the special offer's button shows its countdown
		info.Go_BtnSpecialPurchase = Child(map, "Btn_SpecialPurchase", typeof(UIButton));
		// the invite button (shown while signed in) opens the invite box
		info.Go_InviteFriends = Button(map, "Btn_InviteFriends", btn, "GoInvite").gameObject;
		info.Go_MiniSATILock = Child(stage.Btn_MiniSATI, "Go_MiniSATILock", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();

		// the map: 9 pages (3 an episode, 10 stages each), each stage a CheckStage button with its
		// episode and stage; the last page of an episode also holds its survival banner
		GameObject scrollRoot = Root("Mng_ScrollingStage", typeof(Mng_ScrollingStage));
		Mng_ScrollingStage scrolling = scrollRoot.GetComponent<Mng_ScrollingStage>();
		scrolling.ScList_Map = Child(map, "ScList_Map", typeof(UIScrollList)).GetComponent<UIScrollList>();
		scrolling.Maps = new List<UIListItemContainer>();
		scrolling.Go_Grasses = Child(map, "Go_Grasses");
		for (int i = 0; i < 7; i++) Child(scrolling.Go_Grasses, "Go_Grass_" + i);
		info.Sk_ActLocker = new SkeletonAnimation[9];
		for (int page = 0; page < 9; page++)
		{
			GameObject item = Child(scrolling.ScList_Map.gameObject, "Map_" + page, typeof(UIListItemContainer));
			scrolling.Maps.Add(item.GetComponent<UIListItemContainer>());
			info.Sk_ActLocker[page] = Child(item, "Sk_ActLocker", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
			int episode = page / 3;
			for (int s = (page % 3) * 10; s < (page % 3) * 10 + 10; s++) MapStage(item, episode, (STAGE)s);
			if (page % 3 == 2) MapStage(item, episode, STAGE.E_01_B);
		}

		// the player's level and experience bar
		Root("UserEXP", typeof(UserEXP));
		Root("MapFriendSetting", typeof(MapFriendSetting));
		// the special offer's button opens the offer
		ButtonOn(info.Go_BtnSpecialPurchase, Root("Mng_MessageBoxStack", typeof(Mng_MessageBoxStack)).GetComponent<Mng_MessageBoxStack>(), "OpenSpecialPurchaseBox");
		Root("Mng_DailyGift", typeof(Mng_DailyGift));
		// the "new" badges: on the home menu's button, and in the menu on the refrigerator (juice) and the cat
		Mng_CheckNotification noti = Root("Mng_CheckNotification", typeof(Mng_CheckNotification)).GetComponent<Mng_CheckNotification>();
		noti.NotiIcons_New = new[] { Child(info.Go_HomeBtn, "NewIcon") };
		noti.NotiIcons_Juice = new[] { Child(refrigeratorBtn, "NewIcon") };
		noti.NotiIcons_Cat = new[] { Child(catBtn, "NewIcon") };
		Root("Mng_Upgrade", typeof(Mng_Upgrade));
		// the dimming layer behind the boxes: a screen-size button (a tap closes the top box)
		Root("Effect_Fade", typeof(UIButton), typeof(Effect_Fade));
		Root("BackButtonManager", typeof(BackButtonManager));
	}

	// A map stage "Stage1-1" (episode 1, stage 1; "Stage1-S" the survival banner): the button with
	// its state art (image, difficulty label, locker, medal; boss art on the banner), and the boss
	// hologram on a boss stage.
	static void MapStage(GameObject page, int episode, STAGE s)
	{
		string name = "Stage" + (episode + 1) + "-" + (s == STAGE.E_01_B ? "S" : ((int)s + 1).ToString());
		GameObject go = Child(page, name, typeof(UIButton), typeof(CheckStage));
		CheckStage cs = go.GetComponent<CheckStage>();
		cs.myEpisode = (EPISODE)episode;
		cs.myStage = s;
		cs._BtnState = Child(go, "_BtnState");
		Child(cs._BtnState, "Ps_StageImg", typeof(PackedSprite));
		Child(cs._BtnState, "Ps_DifficultyLabel", typeof(PackedSprite));
		Child(cs._BtnState, "Ps_Locker", typeof(PackedSprite));
		Child(cs._BtnState, "Ps_Medal", typeof(PackedSprite));
		if (s == STAGE.E_01_B) Child(cs._BtnState, "Sk_Boss", typeof(SkeletonAnimation));
		// a boss stage shows the boss's hologram
		else if (StageManager.GetPlayType(0, episode, (int)s) == PlayType.Boss) Child(go, "BossHologramEffect", typeof(SkeletonAnimation));
	}
}
