// The prefab table, the lobby's menu boxes: options (with the cheat panel, the credits and the coupon box),
// daily mission, daily gift, dictionary, refrigerator (with its juice bottles), heroes and passive skills:
// their buttons and the children the code finds by name, through a parent or in a list.
using UnityEngine;
using static Parts;

public static partial class Prefabs
{
	// Completes the template when the path is one of these boxes or their parts; false for any other path.
	static bool MenuBox(string path, GameObject template)
	{
		switch (path)
		{
			case "Prefabs/Credit": Credits(template.GetComponent<Credit>()); return true;
			case "Prefabs/ListItem/Juice/Icon":
				Child(template, "Ps_Juice", typeof(PackedSprite));
				return true;
			case "Prefabs/ListItem/Juice/Bottle":
				Child(template, "Bottle", typeof(MB_Refrigerator));
				return true;
			case "Prefabs/ListItem/LIC_SATI":
			{
				// a hero of the list: its button (SelectSATI<type>), its picture, blueprint count, check, level
				template.AddComponent<UIListItemContainer>();
				Child(template, "Btn_SelectSATI", typeof(UIButton));
				Text(template.GetComponent<LIC_SATI>().Ps_Blueprint.gameObject, "Fnt_Count");
				return true;
			}
			case "Prefabs/ListItem/LIC_Passive":
				template.AddComponent<UIListItemContainer>();
				template.AddComponent<LIC_PassiveInfo>();
				return true;
		}
		if (!path.StartsWith("Prefabs/MessageBox/")) return false;
		switch (path.Substring(path.LastIndexOf('/') + 1))
		{
			case "MessageBox_Option": OptionBox(template.GetComponent<MessageBox_Option>()); return true;
			case "MiniBox_Cupon":
			{
				MiniBox_Cupon box = template.GetComponent<MiniBox_Cupon>();
				Button(template, "Btn_OK", box, "Click_BtnOK");
				Button(template, "Btn_CuponExit", box, "Die");
				return true;
			}
			case "MessageBox_DailyMission": DailyMissionBox(template.GetComponent<MessageBox_DailyMission>()); return true;
			case "MessageBox_DailyMissionReward":
				Button(template, "Btn_Ok", template.GetComponent<MessageBox_DailyMissionReward>(), "Die");
				return true;
			case "MessageBox_DailyGift": DailyGiftBox(template.GetComponent<MessageBox_DailyGift>()); return true;
			case "MiniBox_DailyGift":
			{
				// the seven gifts, one sprite each named by its day (0-6); the furniture day and the item day
				// carry their label
				MiniBox_DailyGift box = template.GetComponent<MiniBox_DailyGift>();
				for (int i = 0; i < 7; i++)
				{
					GameObject gift = Child(box.Items, i.ToString(), typeof(PackedSprite));
					if (i == 4 || i == 5) Text(gift, "Fnt_Name");
				}
				Button(template, "Btn_Ok", box, "Die");
				return true;
			}
			case "MessageBox_Dictionary": DictionaryBox(template.GetComponent<MessageBox_Dictionary>()); return true;
			case "MiniBox_Dictionary":
			{
				// the card of a hero, a pet or a fruit, and the base/max level switch
				MiniBox_Dictionary box = template.GetComponent<MiniBox_Dictionary>();
				box._SATI.AddComponent<MiniDictionary_SATI>();
				box._MiniSATI.AddComponent<MiniDictionary_MiniSATI>();
				box._Fruit.AddComponent<MiniDictionary_Fruit>();
				box.Btn_AtLevelChange.scriptWithMethodToInvoke = box;
				Button(template, "Btn_CardExit", box, "Die");
				return true;
			}
			case "MessageBox_Refrigerator":
				Button(template, "Btn_RefrigeratorExit", template.GetComponent<MessageBox_Refrigerator>(), "Die");
				return true;
			case "MessageBox_SATI_MINISATI": HeroBox(template.GetComponent<MessageBox_SATI_MINISATI>()); return true;
			case "MessageBox_PassiveInfo":
			{
				// the hero's skill and the skills of the two helpers, each with its change button
				MessageBox_PassiveInfo box = template.GetComponent<MessageBox_PassiveInfo>();
				PetSkill(box.PET0, 0);
				PetSkill(box.PET1, 1);
				Button(template, "Btn_PassiveInfoExit", box, "Die");
				return true;
			}
			case "MessageBox_PassiveChange":
			{
				MessageBox_PassiveChange box = template.GetComponent<MessageBox_PassiveChange>();
				Button(template, "Btn_Change", box, "Change");
				Button(template, "Btn_PassiveList", box, "OpenPassiveList");
				Button(template, "Btn_PassiveChangeExit", box, "Die");
				return true;
			}
			case "MessageBox_PassiveList":
				Button(template, "Btn_PassiveListExit", template.GetComponent<MessageBox_PassiveList>(), "Die");
				return true;
		}
		return false;
	}

	// Options: the main panel (music, effects, sensitivities, Facebook, coupon, credits, Everyplay, reset, the
	// hidden cheat button) and the cheat panel.
	static void OptionBox(MessageBox_Option box)
	{
		Transform main = box.Main.transform;
		foreach (Component c in new Component[] { box.TBtn_BGM, box.TBtn_Sound, box.Fnt_Version, box.SL_ShakeSensitive,
			box.SL_ControllerSensitive, box.Fnt_EveryPlayState, box.Fnt_EveryPlayState_ForCupon })
			c.transform.SetParent(main, false);
		foreach (GameObject go in new[] { box.Go_FbLoginBtn, box.Go_FacebookReward, box.Go_CuponBtn, box.Go_CreditBtn })
			go.transform.SetParent(main, false);
		Text(box.Go_FacebookReward, "Fnt_Reward");
		Wired(box.TBtn_BGM, box, "BGMOnOff");
		Wired(box.TBtn_Sound, box, "SoundOnOff");
		box.Btn_LogOut.transform.SetParent(box.Go_FbLoginBtn.transform, false);
		box.Btn_LogOut.scriptWithMethodToInvoke = box;
		Wired(box.Go_CuponBtn.AddComponent<UIButton>(), box, "SetCoupon");
		Wired(box.Go_CreditBtn.AddComponent<UIButton>(), box, "Credit");
		Button(box.Main, "Btn_EveryPlay", box, "SetEveryPlay");
		Button(box.Main, "Btn_Reset", box, "Reset");
		Button(box.Main, "Btn_Cheat", box, "ClickCheat");
		Button(box.gameObject, "Btn_OptionExit", box, "Die");

		MB_Option_Cheats cheats = box.Cheat.AddComponent<MB_Option_Cheats>();
		foreach (string method in new[] { "OpenAllSATI", "OpenAllMiniSATI", "OpenAllFurniture", "OpenAllCat", "OpenAllRound",
			"OpenAllRound_Hard", "Reset", "Back" })
			Button(box.Cheat, "Btn_" + method, cheats, method);
	}

	// The credits roll up from their first line to the last, then close; the back button closes them at once.
	static void Credits(Credit credit)
	{
		credit.Go_BottomItem.transform.SetParent(credit.CreditItem.transform, false);
		credit.Go_BottomItem.transform.localPosition = new Vector3(0f, -1200f, 0f);
		Wired(credit.Btn_Back.AddComponent<UIButton>(), credit, "Click_BtnDie");
	}

	// Three mission rows (text, progress, reward, claim button, done mark) and the all-clear box.
	static void DailyMissionBox(MessageBox_DailyMission box)
	{
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Child(box.gameObject, "Mission" + i, typeof(MB_DailyMission));
			MB_DailyMission row = go.GetComponent<MB_DailyMission>();
			row.Fnt_MissionString = Text(go, "Fnt_MissionString");
			row.PgBar = Child(go, "PgBar", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
			row.Ps_Reward = Child(go, "Ps_Reward", typeof(PackedSprite)).GetComponent<PackedSprite>();
			Text(row.Ps_Reward.gameObject, "Fnt_RewardCount");
			row.Go_Complete = Child(go, "Go_Complete");
			Text(row.Go_Complete, "Fnt_Complete");
			row.Btn_GetReward = Button(go, "Btn_GetReward", row, "GetReward");
			box.MB_Dm.Add(row);
		}
		Wired(box.Btn_GetAllClearReward, box, "GetReward");
		Button(box.gameObject, "Btn_MissionExit", box, "Die");
	}

	// The stamp card: seven days (each its stamp), the furniture-or-cube day, the item of the day, the
	// screen-size tap button and the exit.
	static void DailyGiftBox(MessageBox_DailyGift box)
	{
		box.Go_Stamps = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject day = Child(box.gameObject, "Day" + (i + 1), typeof(UI_DailyGiftItem));
			day.GetComponent<UI_DailyGiftItem>().Day = (DayItem)i;
			box.Go_Stamps[i] = Child(day, "Stamp");
		}
		box.Go_Furniture_Cube = new[] { Child(box.gameObject, "Go_Furniture"), Child(box.gameObject, "Go_Cube") };
		Wired(box.Go_ExitBtn.AddComponent<UIButton>(), box, "Die");
	}

	// The book: the hero/pet/fruit tabs, a page of nine frames (name, picture; a tap opens the card), the
	// page buttons.
	static void DictionaryBox(MessageBox_Dictionary box)
	{
		string[] tabs = { "Selected_SATIView", "Selected_MiniSATIView", "Selected_FruitView" };
		box.Rbtns = new UIRadioBtn[3];
		for (int i = 0; i < 3; i++)
		{
			box.Rbtns[i] = Child(box.gameObject, "RBtn_" + tabs[i].Substring(9), typeof(UIRadioBtn)).GetComponent<UIRadioBtn>();
			Wired(box.Rbtns[i], box, tabs[i]);
		}
		MB_Dictionary page = box.DictionaryFrame;
		string[] frames = { "LeftUpper", "MiddleUpper", "RightUpper", "LeftCenter", "MiddleCenter", "RightCenter",
			"LeftBottom", "MiddleBottom", "RightBottom" };
		page.Go_Frames = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			GameObject frame = Child(page.gameObject, "Frame" + i);
			Text(frame, "Fnt_Name");
			foreach (string kind in new[] { "Satis", "Pets", "Aliens" }) Child(frame, kind, typeof(PackedSprite));
			Wired(frame.AddComponent<UIButton>(), page, frames[i] + "Btn");
			page.Go_Frames[i] = frame;
		}
		Button(page.gameObject, "Btn_Left", page, "ClickLeft");
		Button(page.gameObject, "Btn_Right", page, "ClickRight");
		Button(box.gameObject, "Btn_DictionaryExit", box, "Die");
	}

	// Heroes and helpers: the hero view (list, skills, the owned hero's upgrade, the buy panel with the
	// blueprint) and the helper view (its book button).
	static void HeroBox(MessageBox_SATI_MINISATI box)
	{
		GameObject view = box.View_SATI;
		MB_Select_SATI select = view.AddComponent<MB_Select_SATI>();
		select.SatiScrollList = Child(view, "SatiScrollList", typeof(UI_SATIScrollList)).GetComponent<UI_SATIScrollList>();
		select.SATISkill = Child(view, "SATISkill", typeof(UI_SATISkill)).GetComponent<UI_SATISkill>();
		Button(view, "Btn_Information", select, "Information");

		GameObject owned = Child(view, "IsPurchaseSATI", typeof(UI_IsPurchaseSATI));
		UI_IsPurchaseSATI upgrade = owned.GetComponent<UI_IsPurchaseSATI>();
		select.mIsPurchaseSATI = upgrade;
		upgrade.Btn_Upgrade = Button(owned, "Btn_Upgrade", upgrade, "Upgrade");
		upgrade.Go_LevelItem = Child(owned, "Go_LevelItem");
		Text(upgrade.Go_LevelItem, "Fnt_Level");
		// the two helpers of the hero's set: a tap shows the helper's card
		Button(owned, "Btn_Pet0Dictionary", upgrade, "Pet0Dictionary");
		Button(owned, "Btn_Pet1Dictionary", upgrade, "Pet1Dictionary");

		GameObject notOwned = Child(view, "IsNotPurchaseSATI", typeof(UI_IsNotPurchaseSATI));
		UI_IsNotPurchaseSATI buy = notOwned.GetComponent<UI_IsNotPurchaseSATI>();
		select.mIsNotPurchaseSATI = buy;
		buy.Btn_BuyCash = Button(notOwned, "Btn_BuyCash", buy, "BuyCash");
		buy.Btn_BuyGold = Button(notOwned, "Btn_BuyGold", buy, "BuyGold");
		buy.GetEpisode = Child(notOwned, "GetEpisode", typeof(PackedSprite), typeof(UI_Blueprint_EpisodeSetting)).GetComponent<UI_Blueprint_EpisodeSetting>();
		buy.SATIBlueprint = Child(notOwned, "SATIBlueprint", typeof(UI_SATIBlueprint)).GetComponent<UI_SATIBlueprint>();
		UI_Blueprint_ImageSetting[] blueprints = new UI_Blueprint_ImageSetting[5];
		for (int type = 1; type <= 5; type++)
		{
			// the blueprint of hero <type>: its pieces (8 for the first, 12 for the others) and its gauge
			GameObject bp = Child(buy.SATIBlueprint.gameObject, "SATI" + type, typeof(UI_Blueprint_ImageSetting));
			UI_Blueprint_ImageSetting image = bp.GetComponent<UI_Blueprint_ImageSetting>();
			for (int piece = 0; piece < (type == 1 ? 8 : 12); piece++)
				image.Ps_Blueprints.Add(Child(bp, "Piece" + piece, typeof(PackedSprite)).GetComponent<PackedSprite>());
			Child(bp, "PgBar_Pieces", typeof(UIProgressBar));
			blueprints[type - 1] = image;
		}
		buy.SATIBlueprint.SATI1 = blueprints[0];
		buy.SATIBlueprint.SATI2 = blueprints[1];
		buy.SATIBlueprint.SATI3 = blueprints[2];
		buy.SATIBlueprint.SATI4 = blueprints[3];
		buy.SATIBlueprint.SATI5 = blueprints[4];

		// (the rest of the helper view: Prefabs.Home.cs)
		MB_Select_MiniSATI helpers = box.View_MiniSATI.GetComponent<MB_Select_MiniSATI>() ?? box.View_MiniSATI.AddComponent<MB_Select_MiniSATI>();
		Button(box.View_MiniSATI, "Btn_Book", helpers, "GoMiniSATIBook");
		Button(box.gameObject, "Btn_HeroExit", box, "Die");
	}

	// A helper's passive skill in the passive box, with the button that rerolls it.
	static void PetSkill(UI_PetSkill skill, int slot)
	{
		// the button goes with the rest when the slot is empty
		skill.OtherObjects = new[] { Button(skill.gameObject, "Btn_ChangePassive" + slot, skill, "ChangePassive").gameObject };
	}
}
