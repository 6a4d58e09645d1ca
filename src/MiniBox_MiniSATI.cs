/*
 * Shows the mini SATI inventory as a scroll list of rows with four slots each. Awake loads the row
 * and slot prefabs, remembers the inventory level and builds 3 + that level rows once. Init adds
 * rows for any level gained since then, resets every slot and fills one slot per pet, marking the
 * two selected pets as equipped. instance finds and caches the box in the scene. On close it
 * rebuilds the team and refreshes the ready screen when that screen is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniBox_MiniSATI : MessageBoxParent {

	public UIScrollList myScList;

	//salon에서 객체를 생성 -> container/item을 저장
	private GameObject Inventorycontainer;
	private Inventory_MiniSATISetting InventoryItem;
	/// <summary>
	/// Holds every slot across all rows in creation order, so slot i lines up with
	/// GameData.pets[i].
	/// </summary>
	private List<Inventory_MiniSATISetting> inventory = new List<Inventory_MiniSATISetting>();	// inventory ~ All

	[HideInInspector]
	public SInt SlotIndex = new SInt();	//miniSATI Slot index
	/// <summary>
	/// The level the rows were built for; Init compares it with the saved level to add only the
	/// missing rows.
	/// </summary>
	private SInt InventoryLevel = new SInt();	//현재 인벤토리 판 개수

	//Singleton
	private static MiniBox_MiniSATI s_Instance = null;
	public static MiniBox_MiniSATI instance
	{
		get
		{
			if( s_Instance == null)
				s_Instance = FindObjectOfType(typeof(MiniBox_MiniSATI)) as MiniBox_MiniSATI;
			return s_Instance;
		}
	}

	//-------------------------------------------------------//
	void Awake()
	{
		Inventorycontainer = Resources.Load("Prefabs/ListItem/Inventorycontainer", typeof(GameObject)) as GameObject;
		InventoryItem = Resources.Load("Prefabs/ListItem/InventoryItem", typeof(Inventory_MiniSATISetting)) as Inventory_MiniSATISetting;
		InventoryLevel.set(GameData.userinfo.MiniSATIInventoryLevel.get());	//before update
		
		InventorySetting();
		
	}

	public void Init(string baseFunction, int index)
	{
		SlotIndex.set(index);
		// Clipping is off while rows are added and is turned back on afterwards.
		myScList.clipContents = false;
		myScList.clipWhenMoving = false;

		if(InventoryLevel.get() < GameData.userinfo.MiniSATIInventoryLevel.get())
		{
			// For example, a stored 2 against a saved level of 3 adds one row of four slots.
			int max = GameData.userinfo.MiniSATIInventoryLevel.get() - InventoryLevel.get();
			for(int i=0;i<max;i++)
			{
				CreateLine();
			}
			InventoryLevel.set(GameData.userinfo.MiniSATIInventoryLevel.get());
		}

		myScList.clipContents = true;
		myScList.clipWhenMoving = true;
		
		ItemSetting(baseFunction);
		
		Show(this, MessageBoxParent.BoxSize.Half);
		Anim_Show();
	}

	private void ItemSetting(string baseFunction)
	{
		for (int i = 0; i < inventory.Count; i++)
		{
			if(inventory[i] != null)
			{
				inventory[i].Init();
			}
		}

		for (int i = 0; i < GameData.pets.Count; i++) 
		{
			bool equip = false;
			string function = baseFunction;
			int equipNum1 = GameData.GetSelectedPetIndex(0);
			int equipNum2 = GameData.GetSelectedPetIndex(1);

			if(i == equipNum1 || i == equipNum2)
			{
				// The two selected pets get no button function and are shown as equipped.
				function = string.Empty;
				equip = true;
			}
			
			// GameData.pets.Count must not exceed inventory.Count, or this index fails.
			if(inventory[i]!= null)
			{
				inventory[i].Setting(i, function, equip);
			}
		}
	}

	//-------------------------------------------------------//

	private void InventorySetting()
	{
		for(int i=0;i<3 + GameData.userinfo.MiniSATIInventoryLevel.get(); i++)
		{	
			CreateLine();
		}
		myScList.UpdateCamera();
	}

	private void CreateLine()
	{
		// list에 item 추가
		myScList.AddItem((GameObject)Instantiate(Inventorycontainer));
		UIListItemContainer container = myScList.GetItem(myScList.Count-1).gameObject.GetComponent<UIListItemContainer>();
		
		for (int i = 0; i < 4; i++) {	//Pet 개수
			inventory.Add((Inventory_MiniSATISetting)Instantiate(InventoryItem));
			container.MakeChild(inventory[inventory.Count-1].gameObject);

			inventory[inventory.Count-1].transform.localScale = Vector3.one;
			// Slots are spaced 120 units apart: x is -180, -60, 60 and 180 for i = 0 to 3.
			inventory[inventory.Count-1].transform.localPosition = new Vector3(-180 + 100 * i * 1.2f, 0, 0);
		}
	}

	public override void DieListener ()
	{
		if(MessageBox_Ready.instance !=  null && UI_SetReady_SATIMiniSATI.Instance != null)
		{
			GameData.SetTeam();
			UI_SetReady_SATIMiniSATI.Instance.SATIRefresh();
			UI_SetReady_SATIMiniSATI.Instance.Init();
			UI_SetReady_SATIMiniSATI.Instance.PetBtnRefresh();

			MessageBox_Ready.instance.OnUpgradeFlag();
		}
		
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
		}
	}
}
