/*
 * Shows the dictionary popup with three tabs, optionally opened on top of another message box that
 * it hides and later restores. Init selects a tab, brings the chosen radio button forward and
 * refreshes the wallet labels. The tab handlers re-run Init without a parent box and without the
 * show animation. DieListener either returns to the hidden box or, when there is none, resets the
 * main view and scales this box down. IndexFixForFruit converts a running index into a separate
 * numeric code.
 */
using UnityEngine;

public class MessageBox_Dictionary : MessageBoxParent
{
	public MB_Dictionary DictionaryFrame;

	/// <summary>
	/// The box hidden by Init. It survives tab switches because Init only overwrites it with a
	/// non-null argument.
	/// </summary>
	GameObject temp = null;
	/// <summary>
	/// Second box restored on close; if it has a MessageBox_Inventory, that inventory's purchase
	/// view is refreshed immediately.
	/// </summary>
	GameObject otherTemp = null;

	public SpriteText fnt_Cash;
	public SpriteText fnt_Gold;

	public UIRadioBtn [] Rbtns;

	/// <summary>
	/// selectNumber is cast to the dictionary enum and is also compared against each index of
	/// Rbtns.
	/// </summary>
	public void Init(int selectNumber, GameObject messagebox, bool ShowAnim)
	{
		if(messagebox != null) temp = messagebox;
		if(temp != null)
		{
			temp.SetActive(false);
		}

		DictionaryFrame.Init((CV.Dictionary)selectNumber);

		for(int i = 0; i < Rbtns.Length; i++)
		{
			if(selectNumber == i)
			{
				// The selected tab sits at z -0.5 with state 0 and the others at -0.1 with state
				// 1, so the selected one draws in front.
				Rbtns[i].transform.localPosition = new Vector3(
					Rbtns[i].transform.localPosition.x,
					Rbtns[i].transform.localPosition.y,
					-0.5f);
				Rbtns[i].SetState(0);
			}
			else
			{
				Rbtns[i].transform.localPosition = new Vector3(
					Rbtns[i].transform.localPosition.x,
					Rbtns[i].transform.localPosition.y,
					-0.1f);
				Rbtns[i].SetState(1);
			}
		}

		Refresh();

		Show(this, MessageBoxParent.BoxSize.Long);

		if(ShowAnim)
		{
			Anim_Show();
		}
	}

	void Selected_SATIView()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/menu_click");
		// Passing null keeps the stored parent box, and false skips the show animation on tab
		// switches.
		Init(0, null, false);
	}

	void Selected_MiniSATIView()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/menu_click");
		Init(1, null, false);
	}

	void Selected_FruitView()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/menu_click");
		Init(2, null, false);
	}

	public override void DieListener()
	{
		// With a parent box, the parent is reactivated and this box is simply deactivated instead
		// of scaled down.
		if(temp != null)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
			temp.SetActive(true);
			if(otherTemp != null)
			{
				otherTemp.SetActive(true);
				MessageBox_Inventory mi = otherTemp.GetComponent<MessageBox_Inventory>();
				if(mi != null)
				{
					mi.PurchaseRefreshImm();
				}
				otherTemp = null;
			}
			MB_Select_MiniSATI mss = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;
			if(mss != null)
			{
				// Clears DuplicateFlag on an MB_Select_MiniSATI found in the scene, if one exists.
				mss.DuplicateFlag = false;
			}

			this.gameObject.SetActive(false);
			// Forgets the parent so a later close without one takes the main-screen path.
			temp = null;
		}
		else
		{
			if(Mng_Main.Instance != null)
			{
				Mng_Main.Instance.ViewSetting();
			}
			if(Mng_UIMoving.Instance != null)
			{
				Mng_UIMoving.Instance.UIMove_ScaleDown(this.gameObject, false, Go_BackgroundImage);
			}
		}
	}

	/// <summary>
	/// Maps indices 0..49 to codes, mostly in runs of three, e.g. 4 → 20, 5 → 21, 6 → 22. Indices
	/// 22..28 step by 10 singly, and from 29 on the codes are in the 1000s. Any index outside 0..49
	/// returns 0, the same as index 0.
	/// </summary>
	public int IndexFixForFruit(int index)
	{
		int result = 0;
		switch(index)
		{
		case 0:
			result = 0;
			break;
		case 1:
			result = 10;
			break;
		case 2:
			result = 11;
			break;
		case 3:
			result = 12;
			break;
		case 4:
			result = 20;
			break;
		case 5:
			result = 21;
			break;
		case 6:
			result = 22;
			break;
		case 7:
			result = 30;
			break;
		case 8:
			result = 31;
			break;
		case 9:
			result = 32;
			break;
		case 10:
			result = 40;
			break;
		case 11:
			result = 41;
			break;
		case 12:
			result = 42;
			break;
		case 13:
			result = 50;
			break;
		case 14:
			result = 51;
			break;
		case 15:
			result = 52;
			break;
		case 16:
			result = 60;
			break;
		case 17:
			result = 61;
			break;
		case 18:
			result = 62;
			break;
		case 19:
			result = 70;
			break;
		case 20:
			result = 71;
			break;
		case 21:
			result = 72;
			break;
		case 22:
			result = 80;
			break;
		case 23:
			result = 90;
			break;
		case 24:
			result = 100;
			break;
		case 25:
			result = 110;
			break;
		case 26:
			result = 120;
			break;
		case 27:
			result = 130;
			break;
		case 28:
			result = 140;
			break;
		case 29:
			result = 1000;
			break;
		case 30:
			result = 1001;
			break;
		case 31:
			result = 1002;
			break;
		case 32:
			result = 1010;
			break;
		case 33:
			result = 1011;
			break;
		case 34:
			result = 1012;
			break;
		case 35:
			result = 1020;
			break;
		case 36:
			result = 1021;
			break;
		case 37:
			result = 1022;
			break;
		case 38:
			result = 1030;
			break;
		case 39:
			result = 1031;
			break;
		case 40:
			result = 1032;
			break;
		case 41:
			result = 1040;
			break;
		case 42:
			result = 1041;
			break;
		case 43:
			result = 1042;
			break;
		case 44:
			result = 1050;
			break;
		case 45:
			result = 1051;
			break;
		case 46:
			result = 1052;
			break;
		case 47:
			result = 1060;
			break;
		case 48:
			result = 1061;
			break;
		case 49:
			result = 1062;
			break;
		}

		return result;
	}

	void Refresh()
	{
		// Sets the gold and cash labels at once when the box opens.
		if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
	}

	public void PurchaseRefresh()
	{
		// Public refresh of the same labels, through RenewGoldCash instead of RenewImmediately.
		if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);
	}
}
