// The prefab table: what a prefab asset carries beside the component the code asks Resources for
// (colliders, children, inspector values), completed on the template Resources makes for a path.
using UnityEngine;
using static Parts;

public static partial class Prefabs
{
	public static void Build(string path, GameObject template)
	{
		// a ranking row (friend or bot) carries its row script: picture, medal, name, score
		if (path == "Prefabs/ListItem/LIC_Rank" || path == "Prefabs/ListItem/LIC_RankBot")
			template.AddComponent<LIC_RankInfo>();

		StoreBoxes.Build(path.Substring(path.LastIndexOf('/') + 1), template);
		// the lobby's own boxes (Ready, yes/no, OK, hard stage and its chooser, energy): Prefabs.Lobby.cs
		LobbyBox(path, template);
		// the lobby's menu boxes (options, daily mission and gift, dictionary, refrigerator, heroes, passives): Prefabs.Boxes.cs
		MenuBox(path, template);
		// the play scene's enemies, shots, items and paths: Prefabs.Stage.cs
		PlayPrefab(path, template);
		// the home's and the helpers' (pets') boxes: Prefabs.Home.cs
		HomeBox(path, template);
	}

	// The lobby's store, reward and record boxes: seeds, sale store and packages, cubes, ranks, ads, rating.
	static class StoreBoxes
	{
		internal static void Build(string name, GameObject template)
		{
			switch (name)
			{
				case "MessageBox_Select":
				{
					// the two tabs, known by their labels, and the two pages
					MessageBox_Select box = template.GetComponent<MessageBox_Select>();
					Tab(template, "RBtn_GoldenSeed", "UIGoldenSeed", box, "Selected_SeedView");
					Tab(template, "RBtn_GemSeed", "UIGemSeed", box, "Selected_GemSeedView");
					// the pages sit one level down (a page finds the box two levels up)
					GameObject views = Child(template, "Go_Views");
					box.view_GetSeed.transform.SetParent(views.transform, false);
					box.view_GetGemSeed.transform.SetParent(views.transform, false);
					// closed until Init opens one (the box is pooled at preload, before the store is set up)
					box.view_GetSeed.SetActive(false);
					box.view_GetGemSeed.SetActive(false);
					box.view_GetSeed.AddComponent<MB_Select_GetSeed>();
					MB_Select_GetGemSeed gem = box.view_GetGemSeed.AddComponent<MB_Select_GetGemSeed>();
					Button(box.view_GetGemSeed, "Btn_FreeCharge", gem, "FreeCharge");
					Button(box.view_GetGemSeed, "Btn_Charge50000", gem, "Charge50000");
					break;
				}
				case "LIC_Select_GetSeed":
				case "LIC_Select_GetGemSeed":
				case "CubeRewardItem":
					template.AddComponent<UIListItemContainer>();
					break;
				case "LIC_SaleStore":
				{
					// one cell: the group of the pack it shows, the buy button
					LIC_SaleStore cell = template.AddComponent<LIC_SaleStore>();
					cell.Go_ElectricPackItems = Child(template, "Go_ElectricPackItems");
					cell.Fnt_ElecCount = Text(cell.Go_ElectricPackItems, "Fnt_ElecCount");
					cell.Fnt_ElecGoldCount = Text(cell.Go_ElectricPackItems, "Fnt_ElecGoldCount");
					cell.Fnt_ElecPrice = Text(cell.Go_ElectricPackItems, "Fnt_ElecPrice");
					cell.Go_ItemPackItems = Child(template, "Go_ItemPackItems");
					cell.Fnt_ItemCount = Text(cell.Go_ItemPackItems, "Fnt_ItemCount");
					cell.Fnt_ItemGoldCount = Text(cell.Go_ItemPackItems, "Fnt_ItemGoldCount");
					cell.Fnt_ItemPrice = Text(cell.Go_ItemPackItems, "Fnt_ItemPrice");
					cell.Go_SATIPackItems = Child(template, "Go_SATIPackItems");
					cell.Ps_SATIs = Child(cell.Go_SATIPackItems, "Ps_SATIs", typeof(PackedSprite)).GetComponent<PackedSprite>();
					cell.Go_SATIGem = Child(cell.Go_SATIPackItems, "Go_SATIGem");
					Text(cell.Go_SATIGem, "Fnt_Count");
					cell.Go_SATIGold = Child(cell.Go_SATIPackItems, "Go_SATIGold");
					Text(cell.Go_SATIGold, "Fnt_Count");
					cell.Go_SATITicket = Child(cell.Go_SATIPackItems, "Go_SATITicket");
					Text(cell.Go_SATITicket, "Fnt_Count");
					cell.Fnt_SATIPrice = Text(cell.Go_SATIPackItems, "Fnt_SATIPrice");
					cell.Fnt_NotSaleSATIPrice = Text(cell.Go_SATIPackItems, "Fnt_NotSaleSATIPrice");
					break;
				}
				case "MessageBox_LimitedPackage":
					Button(template, "Btn_Buy", template.GetComponent<MessageBox_LimitedPackage>(), "BuyPackage");
					Button(template, "Btn_LimitedPackageExit", template.GetComponent<MessageBox_LimitedPackage>(), "Die");
					break;
				case "MessageBox_PowerPlaying":
				{
					// the count of the item a page sells, the page buttons; the box closes on its exit (the fail
					// result waits for it)
					MessageBox_PowerPlaying box = template.GetComponent<MessageBox_PowerPlaying>();
					Text(box.Go_ItemCount, "Fnt_ItemCount");
					Button(template, "Btn_Left", box, "Left");
					Button(template, "Btn_Right", box, "Right");
					Button(template, "Btn_PowerPlayingExit", box, "Die");
					break;
				}
				case "MessageBox_SpecialPurchase":
				{
					MessageBox_SpecialPurchase box = template.GetComponent<MessageBox_SpecialPurchase>();
					Button(template, "Btn_Purchase", box, "Purchase");
					Button(template, "Btn_Pass", box, "Pass");
					break;
				}
				case "CubeEffect":
				{
					// the screen-size tap button first (the effect takes the first button under it)
					Child(template, "Btn_Tap", typeof(UIButton));
					Effect_Cube cube = template.AddComponent<Effect_Cube>();
					cube.ItemList = Child(template, "ItemList");
					Child(cube.ItemList, "ScList_Items", typeof(UIScrollList));
					break;
				}
				case "LIC_Rank":
				case "LIC_RankBot":
				{
					// the medal shows the rank number
					LIC_RankInfo row = template.GetComponent<LIC_RankInfo>();
					if (row != null && row.Ps_Medal == null)
					{
						row.Ps_Medal = Child(template, "Ps_Medal", typeof(PackedSprite)).GetComponent<PackedSprite>();
						Text(row.Ps_Medal.gameObject, "Fnt_Rank");
					}
					break;
				}
				case "MessageBox_Advertise":
				{
					MessageBox_Advertise box = template.GetComponent<MessageBox_Advertise>();
					Button(box.Go_SelectCancelBtns, "Btn_Show", box, "Show");
					Button(box.Go_SelectCancelBtns, "Btn_DontShow", box, "DontShow");
					Button(box.Go_GetRewardBtn, "Btn_GetReward", box, "GetReward");
					Button(box.Go_RemoveAd, "Btn_RemoveAdvertise", box, "RemoveAdvertise");
					Button(box.Go_RemoveAd, "Btn_RemoveAdClose", box, "RemoveAd_Die");
					break;
				}
				case "MessageBox_AppRating":
				{
					MessageBox_AppRating box = template.GetComponent<MessageBox_AppRating>();
					Button(template, "Btn_Rate", box, "InvolvedToAppRating");
					Button(template, "Btn_Close", box, "Click_Die");
					break;
				}
				case "MessageBox_Invite":
				{
					MessageBox_Invite box = template.GetComponent<MessageBox_Invite>();
					Button(box.Go_Invite, "Btn_Invite", box, "Invite");
					break;
				}
				case "MessageBox_SocialLogin":
					Button(template, "Btn_Link", template.GetComponent<MessageBox_SocialLogin>(), "Link");
					break;
				case "MiniBox_ClearReward":
				{
					MiniBox_ClearReward box = template.GetComponent<MiniBox_ClearReward>();
					Button(template, "Btn_GetReward", box, "GetReward");
					// each reward in a slot of its own, which the box hides when it gives none of it
					foreach (SpriteText reward in new[] { box.Fnt_GemSeed, box.Fnt_GoldenSeed, box.Fnt_Blueprit })
						reward.transform.SetParent(Child(template, "Go_" + reward.name.Substring(4)).transform, false);
					break;
				}
			}
		}

		static void Tab(GameObject parent, string name, string label, MonoBehaviour script, string method)
		{
			UIRadioBtn tab = Child(parent, name, typeof(UIRadioBtn)).GetComponent<UIRadioBtn>();
			tab.scriptWithMethodToInvoke = script;
			tab.methodToInvoke = method;
			tab.spriteText = Text(tab.gameObject, "Fnt_Label");
			tab.spriteText.gameObject.AddComponent<UILocalize>().key = label;
		}
	}
}
