// The scene table: scene 6, the home map (house, furniture, farming, cats).
using UnityEngine;
using static Parts;

public static partial class Scenes
{
	// The pieces of the house (CV.furniture 0..10), one each; the cat (2) is a cat of its own.
	static readonly CV.furniture[] HomePieces = { CV.furniture.AUDIO, CV.furniture.CARPET, CV.furniture.CENTER_EMBLEM,
		CV.furniture.COMPUTER, CV.furniture.FLOOR, CV.furniture.INSTRUMENT, CV.furniture.REFRIGERATOR, CV.furniture.TV,
		CV.furniture.WALL, CV.furniture.WALL_DECO };

	static void Home()
	{
		Mng_BtnFunction btn = Root("Mng_BtnFunction", typeof(Mng_BtnFunction)).GetComponent<Mng_BtnFunction>();

		// the house, moved aside in edit mode: day and night backdrops, each piece showing the variant
		// chosen for its kind, and the cats
		GameObject house = Root("House");
		Mng_Home home = Root("Mng_Home", typeof(Mng_Home)).GetComponent<Mng_Home>();
		home.Day = Child(house, "Day");
		home.Night = Child(house, "Night");
		GameObject refrigerator = null;
		foreach (CV.furniture kind in HomePieces)
		{
			GameObject piece = Child(house, kind.ToString(), typeof(UIFurnitureState));
			piece.GetComponent<UIFurnitureState>().whatKind = kind;
			Child(piece, "Ps_" + kind, typeof(PackedSprite));
			if (kind == CV.furniture.TV) home.Go_TV = piece;
			if (kind == CV.furniture.REFRIGERATOR) refrigerator = piece;
		}
		// the cat (its spine plays the chosen cat; a tap opens the cat choice) and its two other pictures
		GameObject cat = Child(house, "Btn_Cat", typeof(SkeletonAnimation), typeof(UIFurnitureState));
		cat.GetComponent<UIFurnitureState>().whatKind = CV.furniture.CAT;
		ButtonOn(cat, btn, "ChangeCat");
		home.Go_Cats = new GameObject[] { cat, Child(house, "Go_Cat1"), Child(house, "Go_Cat2") };

		// the screen: back to the lobby, the edit button and the edit mode's buttons (one per kind it
		// changes, its "new" badge first)
		GameObject ui = Root("UI");
		ButtonOn(Child(ui, "Btn_HomeFromStage"), btn, "HomeFromStage");
		// the refrigerator (the home's refrigerator lesson points at it)
		home.Go_RefrigeratorBtn = Button(ui, "Btn_Refrigerator", btn, "GoRefrigerator").gameObject;
		Mng_EditHome edit = Root("Mng_EditHome", typeof(Mng_EditHome)).GetComponent<Mng_EditHome>();
		edit.Go_SetOffObject = house;
		edit.Btn_Furniture = Button(ui, "Btn_Furniture", null, "");
		edit.Go_IconBtnParent = Child(ui, "Go_IconBtns");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeCat", CV.furniture.CAT, btn, "ChangeCat");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeTV", CV.furniture.TV, btn, "ChangeTV");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeAudio", CV.furniture.AUDIO, btn, "ChangeAudio");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeCarpet", CV.furniture.CARPET, btn, "ChangeCarpet");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeCenterEmblem", CV.furniture.CENTER_EMBLEM, btn, "ChangeCenterEmblem");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeComputer", CV.furniture.COMPUTER, btn, "ChangeComputer");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeFloor", CV.furniture.FLOOR, btn, "ChangeFloor");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeInstrument", CV.furniture.INSTRUMENT, btn, "ChangeInstrument");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeRefrigerator", CV.furniture.REFRIGERATOR, btn, "ChangeRefrigerator");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeWall", CV.furniture.WALL, btn, "ChangeWall");
		HomeKindButton(edit.Go_IconBtnParent, "Btn_ChangeWallDeco", CV.furniture.WALL_DECO, btn, "ChangeWallDeco");

		// the farming icons over the pieces: a tap collects the gold a piece made
		Mng_FarmingHome farming = Root("Mng_FarmingHome", typeof(Mng_FarmingHome)).GetComponent<Mng_FarmingHome>();
		farming.Parent = Child(ui, "Go_FarmIcons");
		farming.FarmIcons = new UIFarmingFurnitureState[HomePieces.Length];
		for (int i = 0; i < HomePieces.Length; i++)
		{
			GameObject icon = Child(farming.Parent, "Farm_" + HomePieces[i], typeof(UIButton), typeof(UIFarmingFurnitureState));
			farming.FarmIcons[i] = icon.GetComponent<UIFarmingFurnitureState>();
			farming.FarmIcons[i].whatKind = HomePieces[i];
		}

		Root("Mng_Cat", typeof(Mng_Cat));
		// the "new" badges of the refrigerator (juice) and the cat
		Mng_CheckNotification noti = Root("Mng_CheckNotification", typeof(Mng_CheckNotification)).GetComponent<Mng_CheckNotification>();
		noti.NotiIcons_Juice = new[] { Child(refrigerator, "NewIcon") };
		noti.NotiIcons_Cat = new[] { Child(cat, "NewIcon") };
		// the dimming layer behind the boxes
		Root("Effect_Fade", typeof(UIButton), typeof(Effect_Fade));
		Root("BackButtonManager", typeof(BackButtonManager));
	}

	// An edit-mode button for a furniture kind: its first child is the kind's "new" badge.
	static void HomeKindButton(GameObject parent, string name, CV.furniture kind, MonoBehaviour script, string method)
	{
		GameObject go = Child(parent, name);
		Child(go, "NewIcon");
		go.AddComponent<UIFurnitureBtnState>().whatKind = kind;
		ButtonOn(go, script, method);
	}
}
