/*
 * Lets the player choose the active SATI from a list of owned ones. Init rebuilds the list,
 * records the current selection in currentType and scrolls to it. Each SelectSATI button stores
 * its type and closes the box. DieListener saves the choice to PlayerPrefs and refreshes the ready
 * screen only when it differs from the selection the box opened with.
 */
using UnityEngine;

public class MiniBox_SATI : MessageBoxParent {
	public UIScrollList myList;

	/// <summary>
	/// If the box closes without a pick, this still equals the selection at open, so nothing is
	/// saved.
	/// </summary>
	private SInt currentType = new SInt();	//Box 열자마자 선택된 SATI 저장해둠	
	//-------------------------------------------------------//

	public void Init()
	{
		ScrollListRefresh();

		int selectedSATIType = GameData.GetSelectedSATIType();
		currentType.set(selectedSATIType);
		for (int i = 0; i < GameData.satis.Count; i++) {
			if(GameData.satis[i].Type.get() == selectedSATIType)
			{
				myList.ScrollToItem(selectedSATIType, 0);
				break;
			}
		}
		
		Show (this, MessageBoxParent.BoxSize.Short);
		Anim_Show ();
	}

	private void ScrollListRefresh()
	{
		// The list is rebuilt only while it is active in the hierarchy.
		if(myList != null && myList.gameObject.activeInHierarchy)
		{
			myList.ClearList(true);

			// do not show SATI not in pool
			for(int j = 0; j < 6; j++)
			{
				// Types 0 to 5 are checked in order, so items appear sorted by type, and the break
				// means each owned type appears once.
				int type = j;
				for (int i = 0; i < GameData.satis.Count; i++)
				{
					if(type == GameData.satis[i].Type.get())
					{
						GameObject sati = null;
						sati = Instantiate(Resources.Load("Prefabs/ListItem/LIC_SATI")) as GameObject;
						if(sati != null)
						{
							// Only x and y are scaled by heightRevision; z keeps its prefab value.
							sati.transform.localScale = new Vector3(sati.transform.localScale.x * ResolutionController.heightRevision, sati.transform.localScale.y * ResolutionController.heightRevision, sati.transform.localScale.z);
							sati.transform.parent = myList.transform;
							
							UIListItemContainer item = sati.GetComponent<UIListItemContainer>();
							LIC_SATI miniBoxSATI = sati.GetComponent<LIC_SATI>();
							
							if(miniBoxSATI != null)
							{

								miniBoxSATI.MiniBoxRefresh(this, type, false);
							}
							
							myList.AddItem(item);
						}
						break;
					}
				}
			}
		}
	}

	//Button Event
	private void SelectSATI0()
	{
		SetType((int)CV.SATI.STABLE); //0
	}
	private void SelectSATI1()
	{
		SetType((int)CV.SATI.EAGLE); //1
	}
	private void SelectSATI2()
	{
		SetType((int)CV.SATI.TIGER); //2
	}
	private void SelectSATI3()
	{
		SetType((int)CV.SATI.RABBIT); //3
	}
	private void SelectSATI4()
	{
		SetType((int)CV.SATI.CAMELLIA); //4
	}
	private void SelectSATI5()
	{
		SetType((int)CV.SATI.PENGUIN); //5
	}

	void SetType(int Type)
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_setup");
		
		// The choice is only recorded here; DieListener compares it with the saved selection and
		// stores it.
		currentType.set(Type);
		Die();
	}


	public override void DieListener ()
	{
		int selectedSATI = GameData.GetSelectedSATIType();
		if(selectedSATI != currentType.get())
		{
			PlayerPrefs.SetInt("Selected_SATI", currentType.get());
			if(MessageBox_Ready.instance != null)
			{
				GameData.SetTeam();

				if(UI_SetReady_SATIMiniSATI.Instance != null)
				{
					UI_SetReady_SATIMiniSATI.Instance.Init();
					MessageBox_Ready.instance.OnUpgradeFlag();
				}
			}
		}
		
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
		}
	}
}
