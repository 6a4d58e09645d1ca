/*
 * Drives a furniture detail message box. Start collects the furniture previews under Go_Furnitures
 * and sorts them by the numeric third part of their names. Init then shows one preview, points
 * both buy buttons at that preview's MB_Furniture_Setting and opens the box. That setting script
 * calls back into the public setters to fill in the name, notes, ability bars and button states.
 * DieListener undoes the opening when the box closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageBox_Furniture : MessageBoxParent
{
	/// <summary>
	/// Lazily finds the scene instance on first access and caches it. If none is found, it returns
	/// null and searches again on the next access.
	/// </summary>
	public static MessageBox_Furniture Instance
	{
		get
		{
			if (MessageBox_Furniture._instance == null)
			{
				MessageBox_Furniture._instance = (UnityEngine.Object.FindObjectOfType(typeof(MessageBox_Furniture)) as MessageBox_Furniture);
			}
			return MessageBox_Furniture._instance;
		}
	}

	private void Start()
	{
		// The order in which child components are returned is not used. The list is re-sorted
		// below so that a furniture number maps to a fixed preview.
		MB_Furniture_Setting[] componentsInChildren = this.Go_Furnitures.GetComponentsInChildren<MB_Furniture_Setting>();
		// Exchange sort: after the inner loop, slot i holds the smallest remaining key, so
		// furnitureList grows in ascending key order. For example, names ending in _05, _02 and
		// _03 give the order 02, 03, 05.
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			for (int j = i; j < componentsInChildren.Length; j++)
			{
				// The key is the third '_'-separated token, so "Furniture_Cat_02" yields 2. A name
				// with fewer than three tokens or a non-numeric third token throws here.
				int num = int.Parse(componentsInChildren[i].name.Split(new char[]
				{
					'_'
				})[2]);
				int num2 = int.Parse(componentsInChildren[j].name.Split(new char[]
				{
					'_'
				})[2]);
				if (num > num2)
				{
					MB_Furniture_Setting mB_Furniture_Setting = componentsInChildren[j];
					componentsInChildren[j] = componentsInChildren[i];
					componentsInChildren[i] = mB_Furniture_Setting;
				}
			}
			this.furnitureList.Add(componentsInChildren[i].gameObject);
		}
	}

	/// <summary>
	/// furnitureNumber is a position in the sorted furnitureList. If it is out of range, every
	/// preview is hidden and the buy buttons keep their previous target.
	/// </summary>
	public void Init(int furnitureNumber, GameObject messagebox)
	{
		// Reset on each open, so the close particle effect only plays for the box that actually
		// showed the cat preview.
		this.cat = -1;
		for (int i = 0; i < this.furnitureList.Count; i++)
		{
			if (i == furnitureNumber)
			{
				if (this.furnitureList[i].name.Equals("Furniture_Cat_02"))
				{
					this.cat = 0;
				}
				this.furnitureList[i].SetActive(true);
				MB_Furniture_Setting component = this.furnitureList[i].GetComponent<MB_Furniture_Setting>();
				if (component != null)
				{
					// Both buy buttons now invoke their methodToInvoke names on this preview's
					// setting script. The Set-button methods below change only those names.
					this.Btn_Buy_Gold.scriptWithMethodToInvoke = component;
					this.Btn_Buy_Cash.scriptWithMethodToInvoke = component;
					// FurnitureInit runs after the preview is active and wired, so any setters it
					// calls on this box act on the current preview.
					component.FurnitureInit(i);
				}
			}
			else
			{
				this.furnitureList[i].SetActive(false);
			}
		}
		string data = "UIFurniture";
		// Number 2 is the cube-cat entry, which is also the case given special handling in
		// AbilityRefresh and the purchase checks.
		if (furnitureNumber == 2)
		{
			data = "UICubeCat";
		}
		this.Fnt_Title.Text = Localization.instance.Get(data);
		this.Refresh();
		base.Show(this, MessageBoxParent.BoxSize.Long);
		this.Anim_Show();
	}

	/// <summary>
	/// Runs when the box closes. It plays the cat particle effect if the cat preview was shown,
	/// notifies the setting script, restores the fade and scales the box down.
	/// </summary>
	public override void DieListener()
	{
		if (this.cat == 0)
		{
			Mng_EditHome.Instance.ParticleAnimPlay();
		}
		// Notifies whichever MB_Furniture_Setting FindObjectOfType returns first. This relies on
		// Init having left only one preview active.
		MB_Furniture_Setting mB_Furniture_Setting = UnityEngine.Object.FindObjectOfType(typeof(MB_Furniture_Setting)) as MB_Furniture_Setting;
		if (mB_Furniture_Setting != null)
		{
			mB_Furniture_Setting.ExitMessageBox();
		}
		if (Mng_MessageBox.instance != null && Effect_Fade.Instance != null)
		{
			Effect_Fade.Instance.JustAlphaControl(0.3f);
		}
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(base.gameObject, false, this.Go_BackgroundImage);
		}
	}

	private void Refresh()
	{
		if (Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.RenewImmediately(this.fnt_Gold, this.fnt_Cash);
		}
	}

	public void AbilityRefresh(int number, int index, float abilityValue0, float abilityValue1)
	{
		this.PgBar_FurnitureAbility0.Value = abilityValue0;
		this.PgBar_FurnitureAbility1.Value = abilityValue1;
		string text = string.Empty;
		string text2 = string.Empty;
		// Ordinary furniture shows gold per minute and maximum stored gold from the CV tables. The
		// cat shows a percentage and a reward amount instead.
		if (number != 2)
		{
			text = string.Format("{0}/m", CV.Furniture_GetGoldPerMinute[number, index]);
			text2 = CV.Furniture_GetGoldMaxValue[number, index].ToString();
		}
		else
		{
			// Shows the complement of column 3 as a percentage, so a stored value of 30 is
			// displayed as "70%". Column 1 is formatted with thousands separators.
			text = string.Format("{0}%", 100 - CV.CatRewardInfo[index, 3]);
			text2 = CV.CatRewardInfo[index, 1].ToString("N0");
		}
		this.PgBar_FurnitureAbility0.Text = text;
		this.PgBar_FurnitureAbility1.Text = text2;
		this.Fnt_AbilityName0.Text = Mng_EditHome.Instance.AbilityName(number, 0);
		this.Fnt_AbilityName1.Text = Mng_EditHome.Instance.AbilityName(number, 1);
		Mng_EditHome.Instance.AbilityIcon(this.Ps_AbilityIcon0, number);
		Mng_EditHome.Instance.AbilityIcon(this.Ps_AbilityIcon1, number);
	}

	public void SetNoteParent(GameObject Parent)
	{
		this.Fnt_FurnitureNote.transform.parent = Parent.transform;
		this.Fnt_FurnitureNotBuyNote.transform.parent = Parent.transform;
	}

	public void SetOffIcon()
	{
		// With the icon hidden, the name moves 30 units left of its SetIcon position (-235 against
		// -205) to take the icon's space.
		this.Fnt_FurnitureName.transform.localPosition = new Vector3(-235f, 305f, -2f);
		this.Ps_FunitureIcon.gameObject.SetActive(false);
	}

	public void SetIcon(int index)
	{
		if (!this.Ps_FunitureIcon.gameObject.activeInHierarchy)
		{
			this.Ps_FunitureIcon.gameObject.SetActive(true);
		}
		this.Ps_FunitureIcon.PlayAnim(index);
		this.Fnt_FurnitureName.transform.localPosition = new Vector3(-205f, 305f, -2f);
	}

	public void SetName(string Name)
	{
		this.Fnt_FurnitureName.Text = Name;
	}

	public void SetNote(string Note)
	{
		this.Fnt_FurnitureNote.Text = Note;
	}

	public void SetNotBuyNote(string Note)
	{
		this.Fnt_FurnitureNotBuyNote.Text = Note;
	}

	public void NoteTransformSetting(Vector3 localposition, SpriteText.Anchor_Pos anchorpos)
	{
		this.Fnt_FurnitureNote.transform.localPosition = localposition;
		this.Fnt_FurnitureNote.Anchor = anchorpos;
	}

	/// <summary>
	/// Repositions the label inside whichever buy buttons are active. Nothing changes if both
	/// buttons are inactive.
	/// </summary>
	public void BtnTextTransformSetting(Vector3 localposition, SpriteText.Anchor_Pos anchor)
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		if (this.Btn_Buy_Cash.gameObject.activeInHierarchy)
		{
			SpriteText componentInChildren = this.Btn_Buy_Cash.GetComponentInChildren<SpriteText>();
			if (componentInChildren != null)
			{
				componentInChildren.anchor = anchor;
			}
			componentInChildren.transform.localPosition = localposition;
		}
		if (this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			SpriteText componentInChildren2 = this.Btn_Buy_Gold.GetComponentInChildren<SpriteText>();
			if (componentInChildren2 != null)
			{
				componentInChildren2.anchor = anchor;
			}
			componentInChildren2.transform.localPosition = localposition;
		}
	}

	/// <summary>
	/// Turns the cash button into a "Selected" button and hides the gold option, the gem icon and
	/// the cash locker. Every Set-button method returns early when both buy buttons are inactive.
	/// </summary>
	public void SetBtnSelected()
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		this.Btn_Buy_Gold.gameObject.SetActive(false);
		this.Go_GemSeedIcon.SetActive(false);
		this.Btn_Locker_Cash.SetActive(false);
		this.Btn_Buy_Cash.Text = Localization.instance.Get("UISelected");
		this.Btn_Buy_Cash.methodToInvoke = "Selected";
		this.Btn_Buy_Cash.transform.localPosition = new Vector3(115f, -105f, -3f);
	}

	public void SetBtnSelect()
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		this.Btn_Buy_Gold.gameObject.SetActive(false);
		this.Go_GemSeedIcon.SetActive(false);
		this.Btn_Locker_Cash.SetActive(false);
		this.Btn_Buy_Cash.Text = Localization.instance.Get("UISelect");
		this.Btn_Buy_Cash.methodToInvoke = "Select";
		this.Btn_Buy_Cash.transform.localPosition = new Vector3(115f, -105f, -3f);
	}

	/// <summary>
	/// Sets up the gold purchase button. It stays locked unless the previous tier (index - 1) of
	/// the same furniture number is owned in GameData.furniture; number 2 skips that check. With
	/// index 0 the decremented value is -1, so no owned entry can match and the button stays
	/// locked.
	/// </summary>
	public void SetBtnSeedBuy(string price, int levelLimit, int number, int index)
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		this.Btn_Buy_Gold.gameObject.SetActive(true);
		// Default locker offset for a locked or levelled button. It moves to (20, 0) when the
		// previous tier is missing.
		this.Btn_Locker_Gold.transform.localPosition = new Vector3(86f, 0f, -1f);
		bool flag = false;
		if (number == 2)
		{
			flag = true;
		}
		else
		{
			index--;
			if (index >= 0)
			{
				for (int i = 0; i < GameData.furniture.Count; i++)
				{
					if (GameData.furniture[i].Number == number && GameData.furniture[i].Index == index)
					{
						flag = true;
						break;
					}
				}
			}
		}
		if (!flag)
		{
			this.Btn_Buy_Gold.Text = string.Empty;
			this.Btn_Buy_Gold.methodToInvoke = string.Empty;
			this.Btn_Locker_Gold.SetActive(true);
			this.Btn_Locker_Gold.transform.localPosition = new Vector3(20f, 0f, -1f);
			return;
		}
		// The level gate allows one level beyond the current level. At level 4, a limit of 5 can
		// be bought but a limit of 6 shows "Lv.6".
		if (levelLimit > GameData.userinfo.Level.get() + 1)
		{
			this.Btn_Locker_Gold.SetActive(true);
			this.Btn_Buy_Gold.Text = string.Format("Lv.{0}", levelLimit);
			this.Btn_Buy_Gold.methodToInvoke = string.Empty;
			return;
		}
		this.Btn_Locker_Gold.SetActive(false);
		this.Btn_Buy_Gold.methodToInvoke = "SeedBuy";
		this.Btn_Buy_Gold.Text = price;
	}

	/// <summary>
	/// Cash (gem) counterpart of SetBtnSeedBuy. It uses the same previous-tier rule but has no
	/// level gate, and it moves the cash button lower (y -123) to make room for the gem icon.
	/// </summary>
	public void SetBtnGemSeedBuy(string price, int levelLimit, int number, int index)
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		this.Go_GemSeedIcon.SetActive(true);
		this.Btn_Locker_Cash.transform.localPosition = new Vector3(86f, 0f, -1f);
		this.Btn_Buy_Cash.transform.localPosition = new Vector3(115f, -123f, -3f);
		bool flag = false;
		if (number == 2)
		{
			flag = true;
		}
		else
		{
			index--;
			if (index >= 0)
			{
				for (int i = 0; i < GameData.furniture.Count; i++)
				{
					if (GameData.furniture[i].Number == number && GameData.furniture[i].Index == index)
					{
						flag = true;
						break;
					}
				}
			}
		}
		if (!flag)
		{
			this.Btn_Buy_Cash.Text = string.Empty;
			this.Btn_Buy_Cash.methodToInvoke = string.Empty;
			this.Btn_Locker_Cash.SetActive(true);
			this.Btn_Locker_Cash.transform.localPosition = new Vector3(20f, 0f, -1f);
			return;
		}
		this.Btn_Buy_Cash.methodToInvoke = "GemSeedBuy";
		this.Btn_Buy_Cash.Text = price;
	}

	/// <summary>
	/// Shows a reward label on the cash button with no method to invoke, so pressing it does
	/// nothing. The cash locker is left in its current state.
	/// </summary>
	public void SetBtnCubeReward()
	{
		if (!this.Btn_Buy_Cash.gameObject.activeInHierarchy && !this.Btn_Buy_Gold.gameObject.activeInHierarchy)
		{
			return;
		}
		this.Btn_Buy_Gold.gameObject.SetActive(false);
		this.Go_GemSeedIcon.SetActive(false);
		this.Btn_Buy_Cash.Text = Localization.instance.Get("CubeReward");
		this.Btn_Buy_Cash.methodToInvoke = string.Empty;
		this.Btn_Buy_Cash.transform.localPosition = new Vector3(115f, -105f, -3f);
	}

	/// <summary>
	/// Here index 0 or below counts as available, and number 2 is always available. Otherwise the
	/// previous tier must be owned. When IsActivityControlForBtn is true, the result also drives
	/// the locker overlays.
	/// </summary>
	public bool IsAvailableBuyFurniture(int number, int index, bool IsActivityControlForBtn)
	{
		bool flag = false;
		if (index > 0)
		{
			int index2 = index - 1;
			for (int i = 0; i < GameData.furniture.Count; i++)
			{
				if (GameData.furniture[i].Number == number && GameData.furniture[i].Index == index2)
				{
					flag = true;
					break;
				}
			}
		}
		else
		{
			flag = true;
		}
		if (number == 2)
		{
			flag = true;
		}
		if (IsActivityControlForBtn)
		{
			this.BtnActiveControl(number, index, flag);
		}
		return flag;
	}

	/// <summary>
	/// The cash locker reflects only the previous-tier rule. The gold locker also applies the same
	/// level-plus-one gate as SetBtnSeedBuy, using Mng_EditHome's level limit.
	/// </summary>
	private void BtnActiveControl(int number, int index, bool state)
	{
		this.Btn_Locker_Cash.SetActive(!state);
		if (state)
		{
			int num = Mng_EditHome.Instance.LevelLimit(number, index);
			if (num <= GameData.userinfo.Level.get() + 1)
			{
				this.Btn_Locker_Gold.SetActive(false);
			}
			else
			{
				this.Btn_Locker_Gold.SetActive(true);
			}
		}
		else
		{
			this.Btn_Locker_Gold.SetActive(true);
		}
	}

	/// <summary>
	/// Uses RenewGoldCash, while PurchaseRefreshImm and Refresh use RenewImmediately. Both update
	/// the same two wallet labels.
	/// </summary>
	public void PurchaseRefresh()
	{
		if (Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.RenewGoldCash(this.fnt_Gold, this.fnt_Cash);
		}
	}

	public void PurchaseRefreshImm()
	{
		if (Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.RenewImmediately(this.fnt_Gold, this.fnt_Cash);
		}
	}

	/// <summary>
	/// Filled once by Start in ascending name-key order. Init indexes it by furniture number.
	/// </summary>
	private List<GameObject> furnitureList = new List<GameObject>();

	/// <summary>
	/// Either -1 or 0. It is set to 0 only when Init shows the "Furniture_Cat_02" preview.
	/// </summary>
	private int cat = -1;

	private static MessageBox_Furniture _instance;

	public SpriteText Fnt_Title;

	public SpriteText fnt_Cash;

	public SpriteText fnt_Gold;

	public GameObject Go_Furnitures;

	public UIProgressBar PgBar_FurnitureAbility0;

	public UIProgressBar PgBar_FurnitureAbility1;

	public PackedSprite Ps_AbilityIcon0;

	public PackedSprite Ps_AbilityIcon1;

	public SpriteText Fnt_AbilityName0;

	public SpriteText Fnt_AbilityName1;

	public PackedSprite Ps_FunitureIcon;

	public SpriteText Fnt_FurnitureName;

	public SpriteText Fnt_FurnitureNote;

	public SpriteText Fnt_FurnitureNotBuyNote;

	public UIButton Btn_Buy_Gold;

	public UIButton Btn_Buy_Cash;

	public GameObject Btn_Locker_Gold;

	public GameObject Btn_Locker_Cash;

	public GameObject Go_GemSeedIcon;
}
