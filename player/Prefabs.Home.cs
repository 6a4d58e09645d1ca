// The prefab table, the home's and the helpers' (pets') boxes: the furniture box and the cat's reward, the pet
// menu, inventory, info, confirm box, fusion lab and its effect, capsule machine and its results, team slot
// choice and slot purchase: their buttons and the children the code finds by name or through a parent.
// Also the prefabs of the folders the preload and loading scenes pool.
using UnityEngine;
using static Parts;

public static partial class Prefabs
{
	// The prefabs a Resources folder holds, for the pools Mng_MessageBox fills from a folder; null for none known.
	public static string[] Folder(string path)
	{
		// the home's boxes (Mng_Loading pools them on the way to scene 6): the furniture box sorts its
		// pieces in Start, so it is used from the pool
		if (path == "Prefabs/MessageBox/1_1") return new[] { "MessageBox_Furniture" };
		// the common boxes (pooled at preload and on the way back from the home) and the lobby's (on each way
		// to the lobby): the home pools these three again from their folders (Mng_Loading), so they are there
		if (path == "Prefabs/MessageBox/0") return new[] { "MessageBox_Select", "MessageBox_Refrigerator" };
		if (path == "Prefabs/MessageBox/1") return new[] { "MessageBox_Ready", "MessageBox_Dictionary" };
		return null;
	}

	// Completes the template when the path is one of these boxes; false for any other path.
	static bool HomeBox(string path, GameObject template)
	{
		if (!path.StartsWith("Prefabs/")) return false;
		switch (path.Substring(path.LastIndexOf('/') + 1))
		{
			case "MessageBox_Furniture": FurnitureBox(template.GetComponent<MessageBox_Furniture>()); return true;
			case "MessageBox_CatReward":
			{
				// the reward's amount is the child named "..._Count" under the gold or the gem picture
				MessageBox_CatReward box = template.GetComponent<MessageBox_CatReward>();
				Child(box.Reward_Gold, "Fnt_Count", typeof(SpriteText));
				Child(box.Reward_Cash, "Fnt_Count", typeof(SpriteText));
				Button(template, "Btn_Ok", box, "Click_BtnDie");
				return true;
			}
			case "MessageBox_SATI_MINISATI": PetMenu(template.GetComponent<MessageBox_SATI_MINISATI>()); return true;
			case "MessageBox_Inventory":
				Button(template, "Btn_Exit", template.GetComponent<MessageBox_Inventory>(), "Die");
				return true;
			case "MessageBox_MiniSATIInfo":
				Button(template, "Btn_Exit", template.GetComponent<MessageBox_MiniSATIInfo>(), "Die");
				return true;
			case "MessageBox_MinisatiState":
				Button(template, "Btn_Cancel", template.GetComponent<MessageBox_MinisatiState>(), "Die");
				return true;
			case "MessageBox_FusionLab":
				Button(template, "Btn_Exit", template.GetComponent<MessageBox_FusionLab>(), "Click_Die");
				return true;
			case "Effect_Fusion":
			{
				// the screen-size button the effect takes (a tap skips, then closes), the "new" sign's picture
				Effect_Fusion effect = template.GetComponent<Effect_Fusion>();
				Child(template, "Btn_Tap", typeof(UIButton));
				Child(effect.Go_NewIcon, "Ps_New", typeof(PackedSprite));
				return true;
			}
			case "MessageBox_MiniSATIPickUp":
			{
				MessageBox_MiniSATIPickUp box = template.GetComponent<MessageBox_MiniSATIPickUp>();
				Button(template, "Btn_PickupNormal", box, "PickupNormal");
				Button(template, "Btn_PickupRare", box, "PickupRare");
				Button(template, "Btn_PickupContinueNormal", box, "PickupContinueNormal");
				Button(template, "Btn_PickupContinueRare", box, "PickupContinueRare");
				Button(box.PickupEvent.gameObject, "Btn_PickupEventPet", box, "PickupEventPet");
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
			case "MessageBox_PickupContinueResult":
			{
				// the six pets of a continued draw, and the retry button (Init names its method)
				MessageBox_PickupContinueResult box = template.GetComponent<MessageBox_PickupContinueResult>();
				GameObject items = Child(template, "Go_Items");
				for (int i = 0; i < 6; i++)
					box.Items.Add(Child(items, "Item" + i, typeof(Inventory_MiniSATISetting)).GetComponent<Inventory_MiniSATISetting>());
				box.Btn_Retry.scriptWithMethodToInvoke = box;
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
			case "MessageBox_CheckSlot":
			{
				MessageBox_CheckSlot box = template.GetComponent<MessageBox_CheckSlot>();
				Button(template, "Btn_Slot0", box, "Slot0");
				Button(template, "Btn_Slot1", box, "Slot1");
				return true;
			}
			case "MessageBox_BuySlot":
			{
				MessageBox_BuySlot box = template.GetComponent<MessageBox_BuySlot>();
				Button(template, "Btn_BuyNow", box, "BuyNow");
				Button(template, "Btn_Exit", box, "Die");
				return true;
			}
		}
		return false;
	}

	// The furniture box: one panel a kind under Go_Furnitures, named "Furniture_<kind>_<number>" (the box
	// sorts them by the number; the cat's is "Furniture_Cat_02"). A panel's list holds one item a variant
	// ("Item_<variant>"): the button named by the variant and the toggle showing its state.
	static readonly string[] FurniturePanels = { "Audio", "Carpet", "Cat", "CenterEmblem", "Computer", "Floor",
		"Instrument", "Refrigerator", "TV", "Wall", "WallDeco" };

	static void FurnitureBox(MessageBox_Furniture box)
	{
		for (int n = 0; n < FurniturePanels.Length; n++)
		{
			GameObject panel = Child(box.Go_Furnitures, string.Format("Furniture_{0}_{1:00}", FurniturePanels[n], n), typeof(MB_Furniture_Setting));
			MB_Furniture_Setting setting = panel.GetComponent<MB_Furniture_Setting>();
			setting.ScList_Obj = Child(panel, "ScList_Obj", typeof(UIScrollList)).GetComponent<UIScrollList>();
			// four colours of a piece, eight cats
			GameObject[] items = new GameObject[n == (int)CV.furniture.CAT ? 8 : 4];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = Child(setting.ScList_Obj.gameObject, "Item_" + i, typeof(UIListItemContainer));
				Child(items[i], i.ToString(), typeof(UIButton));
				Child(items[i], "Toggle", typeof(UIStateToggleBtn));
			}
			setting.ScList_Obj.sceneItems = items;
		}
		Button(box.gameObject, "Btn_Exit", box, "Die");
	}

	// The pet menu's view (MB_Select_MiniSATI): the two team slots (a slot's box is three levels up), the
	// fusion lab, the inventory (info / upgrade) and the capsule machine.
	static void PetMenu(MessageBox_SATI_MINISATI box)
	{
		GameObject view = box.View_MiniSATI;
		MB_Select_MiniSATI menu = view.GetComponent<MB_Select_MiniSATI>() ?? view.AddComponent<MB_Select_MiniSATI>();
		GameObject team = Child(view, "Go_Team");
		menu.Info0 = PetSlot(team, 0);
		menu.Info1 = PetSlot(team, 1);
		Button(view, "Btn_Fusion", menu, "Fusion");
		Button(view, "Btn_Inventory", menu, "Inventory_AdminBox");
		Button(view, "Btn_InventoryUpgrade", menu, "Inventory_Upgrade");
		menu.Btn_CapsuleMachine = Button(view, "Btn_CapsuleMachine", menu, "PickUp");
	}

	static UI_MiniSATIInfo_Short PetSlot(GameObject team, int n)
	{
		GameObject go = Child(team, "Info" + n, typeof(UI_MiniSATIInfo_Short));
		UI_MiniSATIInfo_Short slot = go.GetComponent<UI_MiniSATIInfo_Short>();
		slot.IsSecondSlot = n == 1;
		Button(go, "Btn_PetChange" + n, slot, "PetChange");
		slot.Btn_Upgarde = Button(go, "Btn_SlotUpgrade" + n, slot, "Upgrade");
		slot.Btn_Information = Button(go, "Btn_SlotInformation" + n, slot, "Information");
		return slot;
	}
}
