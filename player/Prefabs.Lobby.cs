// The prefab table, the lobby's boxes: the Ready box (stage, best score and stars, team, items, start),
// the yes/no and OK boxes, the hard-stage warning with its stage chooser and the buy-energy box: their buttons and the
// children the code finds by name or through a parent.
using UnityEngine;
using static Parts;

public static partial class Prefabs
{
	// Completes the template when the path is one of these boxes; false for any other path.
	static bool LobbyBox(string path, GameObject template)
	{
		if (!path.StartsWith("Prefabs/MessageBox/")) return false;
		switch (path.Substring(path.LastIndexOf('/') + 1))
		{
			case "MessageBox_Ready": ReadyBox(template.GetComponent<MessageBox_Ready>()); return true;
			case "MessageBox_YesNo":
			{
				MessageBox_YesNo box = template.GetComponent<MessageBox_YesNo>();
				Wired(box.Btn_Ok, box, "Yes");
				Button(template, "Btn_No", box, "No");
				return true;
			}
			case "MessageBox_Yes":
			{
				MessageBox_Yes box = template.GetComponent<MessageBox_Yes>();
				Button(template, "Btn_Ok", box, "Die");
				return true;
			}
			case "MessageBox_IsHardLevel":
			{
				MessageBox_IsHardLevel box = template.GetComponent<MessageBox_IsHardLevel>();
				Button(template, "Btn_GoStage", box, "GoStage");
				Button(template, "Btn_SelectLevel", box, "GoSelectLevel");
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
			case "MessageBox_SelfSelectLevel":
			{
				MessageBox_SelfSelectLevel box = template.GetComponent<MessageBox_SelfSelectLevel>();
				Button(template, "Btn_Normal", box, "SelectNormal");
				Button(template, "Btn_Hard", box, "SelectHard");
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
			case "MessageBox_BuyBattery":
			{
				MessageBox_BuyBattery box = template.GetComponent<MessageBox_BuyBattery>();
				Button(template, "Btn_FullCharge", box, "FullCharged");
				Button(template, "Btn_FreeCharge", box, "FreeCharged");
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
		}
		return false;
	}

	// The Ready box: the ready view (_Ready: best score, stars, the button on to the start view) and
	// the start view (_Start: team, helper and earth tabs, the item slots, the start button).
	static void ReadyBox(MessageBox_Ready box)
	{
		Wired(box.Btn_Exit, box, "Die");

		MB_Ready_Ready ready = box._Ready.AddComponent<MB_Ready_Ready>();
		ready.Go_Score = Child(box._Ready, "Go_Score");
		ready.fnt_Score = Child(ready.Go_Score, "fnt_Score", typeof(SpriteText)).GetComponent<SpriteText>();
		ready.Go_Stars = Child(box._Ready, "Go_Stars");
		for (int i = 0; i < 3; i++) Child(ready.Go_Stars, i.ToString(), typeof(PackedSprite));
		Button(box._Ready, "Btn_Next", box, "GameState");
		// before sign-in the box offers it in place of the ranking, its reward badge ("+10") on it
		box.Go_FacebookReward.transform.SetParent(Button(box.FacebookItems, "Btn_FacebookLogin", box, "FacebookLogin").transform, false);
		Text(box.Go_FacebookReward, "Fnt_Reward");

		MB_Ready_Start start = box._Start.AddComponent<MB_Ready_Start>();
		Button(box._Start, "Btn_Start", start, "GameStart");
		start.Btn_TeamSetting = BoxRadio(box._Start, "Btn_TeamSetting", start, "BtnTeamSetting");
		start.Btn_SATI = BoxRadio(box._Start, "Btn_SATI", start, "BtnSATISetting");
		start.Btn_Pet = BoxRadio(box._Start, "Btn_Pet", start, "BtnPetSetting");
		start.Btn_Earth = BoxRadio(box._Start, "Btn_Earth", start, "BtnEarthSetting");
		start.Go_Team = Child(box._Start, "Go_Team");
		start.RBtn_Team01 = BoxRadio(start.Go_Team, "RBtn_Team01", start, "ClickTeam01");
		start.RBtn_Team02 = BoxRadio(start.Go_Team, "RBtn_Team02", start, "ClickTeam02");
		start.RBtn_Team03 = BoxRadio(start.Go_Team, "RBtn_Team03", start, "ClickTeam03");
		// the shield upgrade shows with the earth tab's page
		start.Go_Earth = Child(box._Start, "Go_Earth", typeof(SetEarthInformation)).GetComponent<SetEarthInformation>();
		GameObject earthUpgrade = Child(start.Go_Earth.gameObject, "EarthUpgrade");
		Button(earthUpgrade, "Btn_EarthUpgrade", start, "EarthUpgrade");
		start.Fnt_EarthUpgradePrice = Child(earthUpgrade, "Fnt_EarthUpgradePrice", typeof(SpriteText)).GetComponent<SpriteText>();
		start.Fnt_EarthUpgradeMessage = Child(earthUpgrade, "Fnt_EarthUpgradeMessage", typeof(SpriteText)).GetComponent<SpriteText>();
		start.EarthUpgrade_Seed = Child(earthUpgrade, "EarthUpgrade_Seed");

		// the hero and the two helpers: each upgrade (price, message, seed, button) is a group the
		// tabs show and hide, each picture sits in its slot
		start.Go_SATI_Pet = Child(box._Start, "Go_SATI_Pet");
		UI_SetReady_SATIMiniSATI team = start.Go_SATI_Pet.AddComponent<UI_SetReady_SATIMiniSATI>();
		team.Spine_SATI = Child(Child(start.Go_SATI_Pet, "Slot_SATI"), "Spine_SATI");
		team.Spine_MiniSATI = Child(Child(start.Go_SATI_Pet, "Slot_MiniSATI"), "Spine_MiniSATI");
		team.Spine_MiniSATI2 = Child(Child(start.Go_SATI_Pet, "Slot_MiniSATI2"), "Spine_MiniSATI2");
		team.Ps_SATILevel = BoxLabel(start.Go_SATI_Pet, "Ps_SATILevel");
		team.Ps_MiniSATILevel = BoxLabel(start.Go_SATI_Pet, "Ps_MiniSATILevel");
		team.Ps_MiniSATILevel2 = BoxLabel(start.Go_SATI_Pet, "Ps_MiniSATILevel2");
		// the team's skills (hero and helpers' passives): the passive box
		Button(start.Go_SATI_Pet, "Btn_Passive", team, "OpenPassive");
		GameObject up = Child(start.Go_SATI_Pet, "SATIUpgrade");
		Button(up, "Btn_SATIUpgrade", team, "SATIUpgrade");
		team.Fnt_SATIUpgradePrice = Child(up, "Fnt_SATIUpgradePrice", typeof(SpriteText)).GetComponent<SpriteText>();
		team.Fnt_SATIUpgradeMessage = Child(up, "Fnt_SATIUpgradeMessage", typeof(SpriteText)).GetComponent<SpriteText>();
		team.SATIUpgrade_Seed = Child(up, "SATIUpgrade_Seed");
		up = Child(start.Go_SATI_Pet, "MiniSATIUpgrade");
		Button(up, "Btn_MiniSATIUpgrade", team, "MiniSATIUpgrade");
		team.Fnt_MiniSATIUpgradePrice = Child(up, "Fnt_MiniSATIUpgradePrice", typeof(SpriteText)).GetComponent<SpriteText>();
		team.Fnt_MiniSATIUpgradeMessage = Child(up, "Fnt_MiniSATIUpgradeMessage", typeof(SpriteText)).GetComponent<SpriteText>();
		team.MiniSATIUpgrade_Seed = Child(up, "MiniSATIUpgrade_Seed");
		up = Child(start.Go_SATI_Pet, "MiniSATI2Upgrade");
		Button(up, "Btn_MiniSATI2Upgrade", team, "MiniSATI2Upgrade");
		team.Fnt_MiniSATIUpgradePrice2 = Child(up, "Fnt_MiniSATIUpgradePrice2", typeof(SpriteText)).GetComponent<SpriteText>();
		team.Fnt_MiniSATIUpgradeMessage2 = Child(up, "Fnt_MiniSATIUpgradeMessage2", typeof(SpriteText)).GetComponent<SpriteText>();
		team.MiniSATI2Upgrade_Seed = Child(up, "MiniSATI2Upgrade_Seed");

		// the items: three slots (their counts on a badge), the selection lines, the buy button
		GameObject items = Child(box._Start, "Go_Items");
		UI_SetItem setItem = items.AddComponent<UI_SetItem>();
		setItem.Go_ShowItemsIcon = Child(items, "Go_ShowItemsIcon");
		setItem.Go_HideItemsIcon = Child(items, "Go_HideItemsIcon");
		setItem.Go_RandomCapsule = Button(setItem.Go_ShowItemsIcon, "Go_RandomCapsule", setItem, "BtnClickRandomItem").gameObject;
		setItem.Go_BoomItem = Button(setItem.Go_ShowItemsIcon, "Go_BoomItem", setItem, "BtnClickBombItem").gameObject;
		setItem.Go_RevivalItem = Button(setItem.Go_ShowItemsIcon, "Go_RevivalItem", setItem, "BtnClickRevivalItem").gameObject;
		setItem.Ps_RandomItemCount = BoxLabel(setItem.Go_RandomCapsule, "Ps_RandomItemCount").GetComponent<PackedSprite>();
		setItem.Ps_BoomItemCount = BoxLabel(setItem.Go_BoomItem, "Ps_BoomItemCount").GetComponent<PackedSprite>();
		setItem.Ps_RevivalItemCount = BoxLabel(setItem.Go_RevivalItem, "Ps_RevivalItemCount").GetComponent<PackedSprite>();
		setItem.Ps_RandomItemEffect = BoxLabel(items, "Ps_RandomItemEffect").GetComponent<PackedSprite>();
		setItem.Btn_Buy = Button(items, "Btn_Buy", setItem, "Buy");
	}

	static UIRadioBtn BoxRadio(GameObject parent, string name, MonoBehaviour script, string method)
	{
		UIRadioBtn b = Child(parent, name, typeof(UIRadioBtn)).GetComponent<UIRadioBtn>();
		Wired(b, script, method);
		return b;
	}

	// A sprite with its text (a badge: level, count).
	static GameObject BoxLabel(GameObject parent, string name)
	{
		GameObject go = Child(parent, name, typeof(PackedSprite));
		Child(go, "Fnt", typeof(SpriteText));
		return go;
	}
}
