/*
 * Asks which of two pet slots receives the pet index given to Init. Slot0 and Slot1 store it under
 * Selected_Pet0 or Selected_Pet1. They let an open inventory refresh the previously selected pet
 * and set its update flag, then close. Closing refreshes an open MiniSATI info box for the same
 * index.
 */
using UnityEngine;

/// <summary>
/// MiniSATIInfo
/// </summary>
public class MessageBox_CheckSlot : MessageBoxParent
{
	SInt index = new SInt();

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init(int currentIndex)
	{
		index.set(currentIndex);
		Show(this, BoxSize.Short);
		Anim_Show();
	}

	void Slot0()
	{
		// The old selection is read before it is overwritten so the inventory can refresh that
		// pet.
		int before = GameData.GetSelectedPetIndex(0);

		PlayerPrefs.SetInt("Selected_Pet0", index.get());
		var inven = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;
		if (inven != null)
		{
			inven.TargetCompleteRefresh(before);
			inven.SetOnUpdateFlag();
		}
		Die();
	}

	void Slot1()
	{
		int before = GameData.GetSelectedPetIndex(1);

		PlayerPrefs.SetInt("Selected_Pet1", index.get());
		var inven = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;
		if (inven != null)
		{
			inven.TargetCompleteRefresh(before);
			inven.SetOnUpdateFlag();
		}
		Die();
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		var info = FindObjectOfType(typeof(MessageBox_MiniSATIInfo)) as MessageBox_MiniSATIInfo;
		if (info != null)
		{
			info.InformationRefresh(index.get());
		}

		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
}
