/*
 * Holds the scene objects for one capsule slot in a three-capsule reward display and fills them
 * from an ItemIn3Capsule. ItemIn3Capsule.SetItem turns a reward type into an icon and an amount.
 * It rolls random cash and coin counts, scales gold from the stage reward, and falls back to gold
 * when a picked item's GameData.tutorial counter is not above zero. RandomCapsule.SetItem then
 * plays that icon's frame and writes the localized value and title text. ShowItem and HideItem
 * tween the item between the capsule and a show position.
 */
using UnityEngine;

[System.Serializable]
public class RandomCapsule
{
	public GameObject GO_Capsule;

	public Transform Tf_ShowPos_ItemFirst;

	public SkeletonAnimation anim;

	public Transform Tf_ShowPos_Item;
	public GameObject GO_Item;

	public PackedSprite[] PS_BG;
	public PackedSprite PS_Item;

	public SpriteText Lbl_Option;
	public SpriteText Lbl_Title;

	/// <summary>
	/// Tints every background sprite with the same colour.
	/// </summary>
	public void SetItemBGColor(Color TmpColor)
	{
		for (int ii = 0; ii < PS_BG.Length; ii++)
		{
			PS_BG[ii].Color = TmpColor;
		}
	}

	public void SetItem(ItemIn3Capsule item)
	{
		// The icon enum value is used directly as the animation index, so the sprite's animation
		// order must match the enum order.
		PS_Item.PlayAnim((int)(item.itemIcon));
		string TmpValue = string.Empty;
		string TmpDesc = string.Empty;
		switch (item.itemIcon)
		{
			case ItemIconIn3Capsule.Gold:
				// N0 formats with group separators and no decimals; for example, 12500 becomes
				// 12,500 in an English culture.
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Gold");
				break;

			case ItemIconIn3Capsule.Cash:
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Cash");
				break;

			case ItemIconIn3Capsule.Coin:
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Coin");
				break;

			case ItemIconIn3Capsule.Item_Starting:
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Item_Starting");
				break;

			case ItemIconIn3Capsule.Item_Bomb:
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Item_Bomb");
				break;

			case ItemIconIn3Capsule.Item_Revival:
				TmpValue = item.Value.ToString("N0");
				TmpDesc = Localization.instance.Get("3Capsule_Item_Revival");
				break;

			case ItemIconIn3Capsule.PieceSATI:
				// Here Value is the piece number, 1 to 5 from the PieceSATI types. It is passed
				// with "SATI" and "Name" to Mng_Text.CombineString to build the name key, and the
				// localized name gets 's appended.
				TmpValue = Localization.instance.Get(Mng_Text.CombineString(new string[] { "SATI", item.Value.ToString(), "Name" })) + "'s";
				TmpDesc = Localization.instance.Get("3Capsule_PieceSATI");
				break;

			case ItemIconIn3Capsule.PurchasePet0:
				TmpValue = Localization.instance.Get("3Capsule_Option_PurchasePet0");
				TmpDesc = Localization.instance.Get("3Capsule_PurchasePet0");
				break;

			case ItemIconIn3Capsule.PurchasePet1:
				TmpValue = Localization.instance.Get("3Capsule_Option_PurchasePet1");
				TmpDesc = Localization.instance.Get("3Capsule_PurchasePet1");
				break;

			case ItemIconIn3Capsule.Furniture_TV_0:
				TmpValue = Localization.instance.Get("3Capsule_Option_Furniture_TV_3");
				TmpDesc = Localization.instance.Get("3Capsule_Furniture_TV_3");
				break;

			// These types show only an option line; the title label is cleared.
			case ItemIconIn3Capsule.Furniture_TV_1:
				TmpValue = Localization.instance.Get("3Capsule_Option_Furniture_TV_0");
				TmpDesc = string.Empty;
				break;

			case ItemIconIn3Capsule.Furniture_TV_2:
				TmpValue = Localization.instance.Get("3Capsule_Option_Furniture_TV_1");
				TmpDesc = string.Empty;
				break;

			case ItemIconIn3Capsule.Furniture_TV_3:
				TmpValue = Localization.instance.Get("3Capsule_Option_Furniture_TV_2");
				TmpDesc = string.Empty;
				break;

			case ItemIconIn3Capsule.Cat:
				TmpValue = Localization.instance.Get("3Capsule_Option_Cat");
				TmpDesc = Localization.instance.Get("3Capsule_Cat");
				break;

			case ItemIconIn3Capsule.Refrigerator:
				TmpValue = Localization.instance.Get("3Capsule_Option_Refrigerator");
				TmpDesc = Localization.instance.Get("3Capsule_Refrigerator");
				break;

		}

		// An icon with no case above leaves both labels empty.
		Lbl_Option.Text = TmpValue;
		Lbl_Title.Text = TmpDesc;
	}

	/// <summary>
	/// Resets the item to zero scale at the capsule, then grows it to full size while moving it to
	/// the show position. Both tweens run over AnimTime with linear easing, and IsFirstShow selects
	/// Tf_ShowPos_ItemFirst instead of Tf_ShowPos_Item.
	/// </summary>
	public void ShowItem(float AnimTime, bool IsFirstShow)
	{
		GO_Item.transform.localScale = Vector3.zero;
		GO_Item.transform.position = GO_Capsule.transform.position;

		iTween.ScaleTo(GO_Item, iTween.Hash(
		"scale", Vector3.one,
		"easeType", iTween.EaseType.linear,
		"time", AnimTime));

		Vector3 TmpPos;
		if (IsFirstShow)
		{
			TmpPos = Tf_ShowPos_ItemFirst.position;
		}
		else
		{
			TmpPos = Tf_ShowPos_Item.position;
		}

		iTween.MoveTo(GO_Item, iTween.Hash(
		"position", TmpPos,
		"easeType", iTween.EaseType.linear,
		"time", AnimTime));
	}

	/// <summary>
	/// Reverses ShowItem from wherever the item currently is, shrinking it to zero while moving it
	/// back to the capsule's current position over AnimTime.
	/// </summary>
	public void HideItem(float AnimTime)
	{
		iTween.ScaleTo(GO_Item, iTween.Hash(
		"scale", Vector3.zero,
		"easeType", iTween.EaseType.linear,
		"time", AnimTime));

		iTween.MoveTo(GO_Item, iTween.Hash(
		"position", GO_Capsule.transform.position,
		"easeType", iTween.EaseType.linear,
		"time", AnimTime));
	}
}

/// <summary>
/// Rolled reward for one capsule: the icon to show and an amount whose meaning depends on the icon.
/// </summary>
public class ItemIn3Capsule
{
	public int Class;
	public ItemIconIn3Capsule itemIcon = 0;
	public int Value = 0;
    public bool IsConsumed = false;
    /// <summary>
    /// Fills itemIcon and Value from a reward type. Pet, furniture, cat and refrigerator types set
    /// only the icon and leave Value as it was.
    /// </summary>
    public void SetItem(ItemTypeIn3Capsule itemType)
    {
        switch (itemType)
        {
            case ItemTypeIn3Capsule.Cash_A:
                itemIcon = ItemIconIn3Capsule.Cash;
                // Integer Random.Range excludes its maximum, so the +1 makes Max inclusive; for
                // example, a min of 10 and a max of 20 yield 10 to 20.
                Value = UnityEngine.Random.Range(CV3Capsule.Cash_A_Min, CV3Capsule.Cash_A_Max + 1);
                break;
            case ItemTypeIn3Capsule.Cash_B:
                itemIcon = ItemIconIn3Capsule.Cash;
                Value = UnityEngine.Random.Range(CV3Capsule.Cash_B_Min, CV3Capsule.Cash_B_Max + 1);
                break;
            case ItemTypeIn3Capsule.Cash_C:
                itemIcon = ItemIconIn3Capsule.Cash;
                Value = UnityEngine.Random.Range(CV3Capsule.Cash_C_Min, CV3Capsule.Cash_C_Max + 1);
                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.Gold_A:
            case ItemTypeIn3Capsule.Gold_B:
            case ItemTypeIn3Capsule.Gold_C:
                {
                    itemIcon = ItemIconIn3Capsule.Gold;
                    //100% 기준
                    int Tmp_Unit = (int)(CVGoldExp.GetRewardGold(GameManager.MissionLevel, GameManager.EpisodeIndex, GameManager.StageIndex)
                    * FrequencyFunction.GetRandomValue(0.9f, 1.1f));

                    // The base is the stage reward gold times a factor from GetRandomValue(0.9f,
                    // 1.1f), and each multiply truncates to int. For example, a reward of 1000 at
                    // factor 1.05 gives 1050. A default rate of 0.5 then gives 525, and a grade
                    // rate of 2 gives 1050.
                    Tmp_Unit = (int)(Tmp_Unit * CV3Capsule.Gold_DefaultRate);

                    switch (itemType)
                    {
                        case ItemTypeIn3Capsule.Gold_A:
                            Tmp_Unit = (int)(Tmp_Unit * CV3Capsule.Gold_A_Rate);
                            break;
                        case ItemTypeIn3Capsule.Gold_B:
                            Tmp_Unit = (int)(Tmp_Unit * CV3Capsule.Gold_B_Rate);
                            break;
                        case ItemTypeIn3Capsule.Gold_C:
                            Tmp_Unit = (int)(Tmp_Unit * CV3Capsule.Gold_C_Rate);
                            break;
                    }

                    Value = Tmp_Unit;
                }
                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.Coin_A:
                itemIcon = ItemIconIn3Capsule.Coin;
                Value = UnityEngine.Random.Range(CV3Capsule.Coin_A_Min, CV3Capsule.Coin_A_Max + 1);
                break;
            case ItemTypeIn3Capsule.Coin_B:
                itemIcon = ItemIconIn3Capsule.Coin;
                Value = UnityEngine.Random.Range(CV3Capsule.Coin_B_Min, CV3Capsule.Coin_B_Max + 1);
                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.Item_A: case ItemTypeIn3Capsule.Item_B:
                {
                    bool IsSuit = true;

                    // Integer Range(0, 3) picks 0, 1 or 2 evenly, for the starting, bomb or
                    // revival item.
                    int random = UnityEngine.Random.Range(0, 3);                    
                    switch (random)
                    {
                        case 0:
                            if (GameData.tutorial.GetItem_RandomCapsule <= 0)
                                IsSuit = false;
                            itemIcon = ItemIconIn3Capsule.Item_Starting;
                            break;
                        case 1:
                            if (GameData.tutorial.GetItem_BombCapsule <= 0)
                                IsSuit = false;
                            itemIcon = ItemIconIn3Capsule.Item_Bomb;
                            break;
                        case 2:
                            if(GameData.tutorial.GetItem_RevivalCapsule <= 0)
                                IsSuit = false;
                            itemIcon = ItemIconIn3Capsule.Item_Revival;
                            break;

                    }

                    // When the picked item's GameData.tutorial counter is 0 or less, the reward
                    // becomes Gold_B through a recursive call that overwrites itemIcon and Value.
                    if (IsSuit == false)
                    {
                        SetItem(ItemTypeIn3Capsule.Gold_B);
                        return;
                    }

                    // Item_A and Item_B share the same random pick and differ only in the fixed
                    // amount.
                    switch (itemType)
                    {
                        case ItemTypeIn3Capsule.Item_A:
                            Value = CV3Capsule.Item_A; break;
                        case ItemTypeIn3Capsule.Item_B:
                            Value = CV3Capsule.Item_B; break;
                    }
                }

                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.PieceSATI_1:
                // The PieceSATI types store the piece number 1 to 5 in Value, which
                // RandomCapsule.SetItem uses to build the name key.
                itemIcon = ItemIconIn3Capsule.PieceSATI;
                Value = 1;
                break;
			case ItemTypeIn3Capsule.PieceSATI_2:
				itemIcon = ItemIconIn3Capsule.PieceSATI;
				Value = 2;
				break;
			case ItemTypeIn3Capsule.PieceSATI_3:
				itemIcon = ItemIconIn3Capsule.PieceSATI;
				Value = 3;
				break;
			case ItemTypeIn3Capsule.PieceSATI_4:
				itemIcon = ItemIconIn3Capsule.PieceSATI;
				Value = 4;
				break;
			case ItemTypeIn3Capsule.PieceSATI_5:
				itemIcon = ItemIconIn3Capsule.PieceSATI;
				Value = 5;
				break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.PurchasePet0:
                itemIcon = ItemIconIn3Capsule.PurchasePet0;
                break;
            case ItemTypeIn3Capsule.PurchasePet1:
                itemIcon = ItemIconIn3Capsule.PurchasePet1;
                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.Furniture_TV_0:
                itemIcon = ItemIconIn3Capsule.Furniture_TV_0;
                break;
            case ItemTypeIn3Capsule.Furniture_TV_1:
                itemIcon = ItemIconIn3Capsule.Furniture_TV_1;
                break;
            case ItemTypeIn3Capsule.Furniture_TV_2:
                itemIcon = ItemIconIn3Capsule.Furniture_TV_2;
                break;
            case ItemTypeIn3Capsule.Furniture_TV_3:
                itemIcon = ItemIconIn3Capsule.Furniture_TV_3;
                break;

            //-------------------------------------------------------------
            case ItemTypeIn3Capsule.Cat:
                itemIcon = ItemIconIn3Capsule.Cat;
                break;

            case ItemTypeIn3Capsule.Refrigerator:
                itemIcon = ItemIconIn3Capsule.Refrigerator;
                break;
        }
    }
}
