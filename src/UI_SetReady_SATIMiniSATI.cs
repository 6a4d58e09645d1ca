/*
 * Runs the ready-screen panel for the selected SATI and two pet slots, switching between team,
 * SATI, pet and earth views and refreshing prices, levels, guide arrows and the damage summary
 * from GameData. Two flags record the current view; the screen methods set them, then scale and
 * tint the three spines, and Init, PetArrowRefresh and the popup methods read them to decide what
 * may be shown or opened. The refresh methods push text and sprites into this panel and ask
 * Mng_CharacterSetting, Mng_Main and UI_SetSonicDamage to redraw. The upgrade methods call
 * Mng_Upgrade and refresh the affected slot and the ready message box only when it reports
 * success.
 */
using UnityEngine;
using System.Collections;

public class UI_SetReady_SATIMiniSATI : MonoBehaviour 
{
	public GameObject Spine_SATI;
	public GameObject Spine_MiniSATI;
	public GameObject Spine_MiniSATI2;

	public GameObject Go_SlotLocker;


	public UI_SonicEffect SonicEffect;

	public GameObject Ps_SATILevel;
	public GameObject Ps_MiniSATILevel;
	public GameObject Ps_MiniSATILevel2;
	public PackedSprite Ps_MiniSATIType;
	public PackedSprite Ps_MiniSATIType2;

	public SpriteText Fnt_SATIUpgradePrice;
	public SpriteText Fnt_SATIUpgradeMessage;
	public SkeletonAnimation Go_SATIUpgradeEffect;

	public SpriteText Fnt_MiniSATIUpgradePrice;
	public SpriteText Fnt_MiniSATIUpgradeMessage;

	public SpriteText Fnt_MiniSATIUpgradePrice2;
	public SpriteText Fnt_MiniSATIUpgradeMessage2;

	public GameObject SATIUpgrade_Seed;
	public GameObject MiniSATIUpgrade_Seed;
	public GameObject MiniSATI2Upgrade_Seed;
	public UI_SetSonicDamage SonicDamage;


	private static UI_SetReady_SATIMiniSATI  s_Instance = null;
	public static UI_SetReady_SATIMiniSATI Instance
	{ get{
			if(s_Instance == null)
				s_Instance = FindObjectOfType(typeof(UI_SetReady_SATIMiniSATI)) as UI_SetReady_SATIMiniSATI;
			return s_Instance;
		}
	}

	/// <summary>
	/// Together the flags name the view: both true is team, SATI only is SATI, pet only is pet,
	/// both false is earth; each screen method returns early when its own view is already current.
	/// </summary>
	bool SATIChangePermissionFlag = false;
	bool PetChangePermissionFlag = false;


	/// <summary>
	/// Taken from a parent in Start; the upgrade guards read it, so they need Start to have run and
	/// an MB_Ready_Start above this object.
	/// </summary>
	private MB_Ready_Start MRS;
	void Start()
	{
		MRS = GetComponentInParent<MB_Ready_Start>();
	}

	/// <summary>
	/// The sonic effect is activated before CreateSonic because CreateSonic builds the effect only
	/// while it is active in the hierarchy.
	/// </summary>
	public void TeamScreen()
	{
		if(SATIChangePermissionFlag && PetChangePermissionFlag)
			return;
		
		SATIChangePermissionFlag = true;
		PetChangePermissionFlag = true;
		
		Fnt_SATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(false);
		
		SonicEffect.gameObject.SetActive(true);
		CreateSonic();

		OnOffPetArrow(true);

		Spine_SATI.transform.localScale = Vector3.one * 0.85f;;
		Spine_MiniSATI.transform.localScale = Vector3.one * 0.85f;;
		Spine_MiniSATI2.transform.localScale = Vector3.one * 0.85f;;

		SetSkeletonAlpha(1f, 1f, 1f);

		SetSlotLockerAlpha(1f);
	}

	/// <summary>
	/// Enlarges the SATI spine to full size and dims both pets and the slot locker to 0.4.
	/// </summary>
	public void SATIScreen()
	{
		if(SATIChangePermissionFlag == true && PetChangePermissionFlag == false)
			return;

		SATIChangePermissionFlag = true;
		PetChangePermissionFlag = false;
		
		Fnt_SATIUpgradeMessage.transform.parent.gameObject.SetActive(true);
		Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(false);

		SonicEffect.gameObject.SetActive(true);
		CreateSonic();

		OnOffPetArrow(false);

		Spine_SATI.transform.localScale = Vector3.one;
		Spine_MiniSATI.transform.localScale = Vector3.one * 0.85f;
		Spine_MiniSATI2.transform.localScale = Vector3.one * 0.85f;

		SetSkeletonAlpha(1f, 0.4f, 0.4f);

		SetSlotLockerAlpha(0.4f);
	}

	/// <summary>
	/// Turns on the upgrade message only for slots with a selection (index 0 or more); panels of
	/// empty slots keep whatever state they had.
	/// </summary>
	public void PetScreen()
	{
		if(SATIChangePermissionFlag == false && PetChangePermissionFlag == true)
			return;

		Fnt_SATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		if(GameData.GetSelectedPetIndex(0) >= 0) {
			Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(true);
		}
		if(GameData.GetSelectedPetIndex(1) >= 0) {
			Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(true);
		}

		SonicEffect.gameObject.SetActive(false);

		OnOffPetArrow(true);

		Spine_SATI.transform.localScale = Vector3.one * 0.85f;
		Spine_MiniSATI.transform.localScale = Vector3.one;
		Spine_MiniSATI2.transform.localScale = Vector3.one;

		SATIChangePermissionFlag = false;
		PetChangePermissionFlag = true;

		SetSkeletonAlpha(0.4f, 1f, 1f);

		SetSlotLockerAlpha(1f);
	}

	/// <summary>
	/// Skipped only in the team view; in every other view the pet message panels are set to follow
	/// the current selection.
	/// </summary>
	public void PetBtnRefresh()
	{
		if(SATIChangePermissionFlag == true && PetChangePermissionFlag == true)
			return;

		if(GameData.GetSelectedPetIndex(0) >= 0) {
			Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(true);
		}
		else {
			Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		}

		if(GameData.GetSelectedPetIndex(1) >= 0) {
			Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(true);
		}
		else {
			Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only hides the upgrade messages; spine scale, tint and the sonic effect stay as the previous
	/// view left them.
	/// </summary>
	public void EarthScreen()
	{
		if(SATIChangePermissionFlag == false && PetChangePermissionFlag == false)
			return;
		
		SATIChangePermissionFlag = false;
		PetChangePermissionFlag = false;

		Fnt_SATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		Fnt_MiniSATIUpgradeMessage.transform.parent.gameObject.SetActive(false);
		Fnt_MiniSATIUpgradeMessage2.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Uses the first entry of GameData.satis whose type matches the selection; nothing is built if
	/// none matches.
	/// </summary>
	void CreateSonic()
	{
		int satiType = GameData.GetSelectedSATIType();
		for (int i=0; i<GameData.satis.Count; i++)
		{
			SATI satiinfo = GameData.satis[i];
			if(satiinfo.Type.get() == satiType)
			{
				if(SonicEffect.gameObject.activeInHierarchy)
					SonicEffect.Create(satiinfo.Type.get(), satiinfo.Level.get(), false);
				
				break;
			}
		}
	}

	/// <summary>
	/// The values are written to R, G and B, not alpha, so 0.4 darkens a spine to 40% brightness;
	/// any value below 1 also hides that slot's level badge, and a slot without a skeleton keeps
	/// its badge as it was.
	/// </summary>
	void SetSkeletonAlpha(float sati_alpha, float pet0_alpha, float pet1_alpha)
	{
		SkeletonAnimation sati_skelAni = Spine_SATI.GetComponentInChildren<SkeletonAnimation>();
		if(sati_skelAni != null) {
			sati_skelAni.skeleton.R = sati_alpha;
			sati_skelAni.skeleton.G = sati_alpha;
			sati_skelAni.skeleton.B = sati_alpha;

			if(sati_alpha < 1f)
				Ps_SATILevel.SetActive(false);
			else
				Ps_SATILevel.SetActive(true);
		}

		SkeletonAnimation pet0_skelAni = Spine_MiniSATI.GetComponentInChildren<SkeletonAnimation>();
		if(pet0_skelAni != null) {
			pet0_skelAni.skeleton.R = pet0_alpha;
			pet0_skelAni.skeleton.G = pet0_alpha;
			pet0_skelAni.skeleton.B = pet0_alpha;

			if(pet0_alpha < 1f)
				Ps_MiniSATILevel.SetActive(false);
			else
				Ps_MiniSATILevel.SetActive(true);
		}

		SkeletonAnimation pet1_skelAni = Spine_MiniSATI2.GetComponentInChildren<SkeletonAnimation>();
		if(pet1_skelAni != null) {
			pet1_skelAni.skeleton.R = pet1_alpha;
			pet1_skelAni.skeleton.G = pet1_alpha;
			pet1_skelAni.skeleton.B = pet1_alpha;

			if(pet1_alpha < 1f)
				Ps_MiniSATILevel2.SetActive(false);
			else
				Ps_MiniSATILevel2.SetActive(true);
		}
	}

	/// <summary>
	/// Acts only while the locker is shown, which MiniSATI2Refresh does when the second slot is
	/// closed; new Color with three arguments keeps alpha at 1.
	/// </summary>
	void SetSlotLockerAlpha(float alpha)
	{
		if(Go_SlotLocker.activeInHierarchy)
		{
			PackedSprite locker_ps = Go_SlotLocker.GetComponent<PackedSprite>();
			if(locker_ps != null) {
				locker_ps.Color = new Color(alpha, alpha, alpha);
			}

			SkeletonAnimation locker_skelAni = Go_SlotLocker.GetComponentInChildren<SkeletonAnimation>();
			if(locker_skelAni != null) {
				locker_skelAni.skeleton.R = alpha;
				locker_skelAni.skeleton.G = alpha;
				locker_skelAni.skeleton.B = alpha;
			}
		}
	}

	/// <summary>
	/// The three slots are refreshed before PetArrowRefresh so arrows match the current selection;
	/// views are pushed to Mng_CharacterSetting only for the parts the current view flags allow.
	/// </summary>
	public void Init()
	{
		if(SonicEffect.gameObject.activeInHierarchy)
			SonicEffect.SetCheck();

		SATIRefresh();
		MiniSATIRefresh();
		MiniSATI2Refresh();

		PetArrowRefresh();

		Go_SATIUpgradeEffect.gameObject.SetActive(false);


		if(SATIChangePermissionFlag == true)
		{
			Mng_CharacterSetting.Instance.View_SATISetting(Spine_SATI);
		}
		
		if(PetChangePermissionFlag == true)
		{
			Mng_CharacterSetting.Instance.View_MiniSATISetting(0, Spine_MiniSATI);
			Mng_CharacterSetting.Instance.View_MiniSATISetting(1, Spine_MiniSATI2);
		}

		if(MessageBox_Ready.instance != null)
			MessageBox_Ready.instance.RefreshDifficultyLevel(true);
	}

	public void SATIRefresh()
	{
		int satiType = GameData.GetSelectedSATIType();
		for (int i=0; i<GameData.satis.Count; i++)
		{
			SATI satiinfo = GameData.satis[i];
			if(satiinfo.Type.get() == satiType)
			{
				// Levels are zero-based: a stored 28 shows as level 29 and can still be upgraded,
				// while 29 is the maximum and shows no price.
				if(satiinfo.Level.get() < 29)
				{
					SATIUpgrade_Seed.SetActive(true);
					Fnt_SATIUpgradePrice.Text = Mng_Price.SATIPrice(i);
					Fnt_SATIUpgradeMessage.Text = Localization.instance.Get("BtnUpgrade");
				}
				else
				{
					SATIUpgrade_Seed.SetActive(false);
					Fnt_SATIUpgradePrice.Text = string.Empty;
					Fnt_SATIUpgradeMessage.Text = Localization.instance.Get("BtnMaxLevel");
				}

				SpriteText SATILv = Ps_SATILevel.GetComponentInChildren<SpriteText>();
				if(SATILv != null) {
					// ShowLevel is a format string receiving the one-based level, so stored level
					// 0 displays as 1.
					SATILv.Text = string.Format(Localization.instance.Get("ShowLevel"), satiinfo.Level.get() + 1);
				}

				if(Mng_Main.Instance != null)
					Mng_Main.Instance.ViewSetting();

				SonicDamage.Refresh();

				if(SonicEffect.gameObject.activeInHierarchy)
					SonicEffect.Create(satiinfo.Type.get(), satiinfo.Level.get(), false);
				
				break;
			}
		}
	}

	public void MiniSATIRefresh()
	{
		// Negative means slot 0 is empty; an index at or past pets.Count, such as 3 with three
		// pets, is handled as empty and returns after its own damage and view refresh, leaving the
		// upgrade text untouched.
		int MiniSATIIndex = GameData.GetSelectedPetIndex(0);
		if(MiniSATIIndex >= 0)
		{
			if(MiniSATIIndex >= GameData.pets.Count)
			{
				Ps_MiniSATILevel.SetActive(false);
				Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI);

				SonicDamage.Refresh();

				if(Mng_Main.Instance != null)
					Mng_Main.Instance.ViewSetting();

				return;
			}

			// A selected pet no longer needs the guide arrow pointing at its slot.
			DeletePetArrow(Spine_MiniSATI);

			Pet minisatiinfo = GameData.pets[MiniSATIIndex];
			int MiniSATIRank = minisatiinfo.GetClass();

			// Pet levels run 0 to 4; 4 is the maximum, displayed as level 5.
			if(minisatiinfo.Level.get() < 4)
			{
				MiniSATIUpgrade_Seed.SetActive(true);
				Fnt_MiniSATIUpgradePrice.Text = Mng_Price.MiniSATIPrice(MiniSATIIndex, MiniSATIRank);
				Fnt_MiniSATIUpgradeMessage.Text = Localization.instance.Get("BtnUpgrade");
			}
			else 
			{
				MiniSATIUpgrade_Seed.SetActive(false);
				Fnt_MiniSATIUpgradePrice.Text = string.Empty;
				Fnt_MiniSATIUpgradeMessage.Text = Localization.instance.Get("BtnMaxLevel");
			}

			Ps_MiniSATILevel.SetActive(true);
			SpriteText MiniSATILv = Ps_MiniSATILevel.GetComponentInChildren<SpriteText>();
			MiniSATILv.Text = string.Format(Localization.instance.Get("ShowLevel"), minisatiinfo.Level.get() + 1);
			Ps_MiniSATIType.PlayAnim(minisatiinfo.GetProperties());
		}
		else
		{
			Ps_MiniSATILevel.SetActive(false);
			Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI);
		}

		SonicDamage.Refresh();

		if(Mng_Main.Instance != null)
			Mng_Main.Instance.ViewSetting();
	}

	public void MiniSATI2Refresh()
	{
		// When the second slot is closed the locker is shown and the slot is drawn as empty
		// whatever selection is stored.
		if(GameData.CheckOpenSlot())
		{
			Go_SlotLocker.SetActive(false);

			int MiniSATIIndex = GameData.GetSelectedPetIndex(1);
			if(MiniSATIIndex >= 0)
			{
				if(MiniSATIIndex >= GameData.pets.Count)
				{
					Ps_MiniSATILevel2.SetActive(false);
					Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI2);

					SonicDamage.Refresh();

					if(Mng_Main.Instance != null)
						Mng_Main.Instance.ViewSetting();

					return;
				}

				DeletePetArrow(Spine_MiniSATI2);

				Pet minisatiinfo = GameData.pets[MiniSATIIndex];
				int MiniSATIRank = minisatiinfo.GetClass();

				if(minisatiinfo.Level.get() < 4)
				{
					MiniSATI2Upgrade_Seed.SetActive(true);
					Fnt_MiniSATIUpgradePrice2.Text = Mng_Price.MiniSATIPrice(MiniSATIIndex, MiniSATIRank);
					Fnt_MiniSATIUpgradeMessage2.Text = Localization.instance.Get("BtnUpgrade");
				}
				else 
				{
					MiniSATI2Upgrade_Seed.SetActive(false);
					Fnt_MiniSATIUpgradePrice2.Text = string.Empty;
					Fnt_MiniSATIUpgradeMessage2.Text = Localization.instance.Get("BtnMaxLevel");
				}

				Ps_MiniSATILevel2.SetActive(true);
				SpriteText MiniSATILv = Ps_MiniSATILevel2.GetComponentInChildren<SpriteText>();
				MiniSATILv.Text = string.Format(Localization.instance.Get("ShowLevel"), minisatiinfo.Level.get() + 1);
				Ps_MiniSATIType2.PlayAnim(minisatiinfo.GetProperties());

				SonicDamage.Refresh();
			}
			else
			{
				Ps_MiniSATILevel2.SetActive(false);
				Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI2);

				SonicDamage.Refresh();
			}
		}
		else
		{
			Go_SlotLocker.SetActive(true);
			Ps_MiniSATILevel2.SetActive(false);
			Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI2);

			SonicDamage.Refresh();
		}

		if(Mng_Main.Instance != null)
			Mng_Main.Instance.ViewSetting();
	}

	/// <summary>
	/// Existing arrows are always removed first so repeated calls do not stack them; new ones
	/// appear only in views that allow pet changes.
	/// </summary>
	public void PetArrowRefresh()
	{
		DeletePetArrow(Spine_MiniSATI);
		DeletePetArrow(Spine_MiniSATI2);

		if(PetChangePermissionFlag == false)
			return;
		
		int Pet0_index = GameData.GetSelectedPetIndex(0);
		int Pet1_index = GameData.GetSelectedPetIndex(1);
		
		// With one pet only slot 0 can point to it; slot 1 gets an arrow only with two or more
		// pets and an open slot.
		if(GameData.pets.Count == 1)
		{
			if(Pet0_index < 0)
				StartCoroutine(CreatePetArrowCoroutine(0, Spine_MiniSATI));
		}
		else if(GameData.pets.Count > 1)
		{
			if(Pet0_index < 0)
				StartCoroutine(CreatePetArrowCoroutine(0, Spine_MiniSATI));
			
			if(GameData.CheckOpenSlot())
			{
				if(Pet1_index < 0)
					StartCoroutine(CreatePetArrowCoroutine(1, Spine_MiniSATI2));
			}
		}
	}

	/// <summary>
	/// Instantiation waits until the end of the frame; the prefab is loaded from Resources on every
	/// call and parented to the slot spine's parent, where DeletePetArrow and OnOffPetArrow search
	/// for it.
	/// </summary>
	IEnumerator CreatePetArrowCoroutine(int index, GameObject head)
	{
		yield return new WaitForEndOfFrame();

		GameObject arrow = (GameObject)Instantiate(Resources.Load("Prefabs/PetGuideArrow",typeof(GameObject)));
		Vector3 v3;
		if(index == 0) {
			v3 = Spine_MiniSATI.transform.position;
		}
		else {
			v3 = Spine_MiniSATI2.transform.position;
		}
		// World position is set after parenting, so the arrow sits 50 world units above the slot's
		// spine.
		v3.y += 50f;

		arrow.transform.parent = head.transform.parent;
		arrow.transform.position = v3;
	}

	/// <summary>
	/// Every PingPongButton under the spine's parent counts as an arrow; inactive ones are included
	/// so arrows hidden by OnOffPetArrow are destroyed too.
	/// </summary>
	void DeletePetArrow(GameObject head)
	{
		PingPongButton[] markers = head.transform.parent.GetComponentsInChildren<PingPongButton>(true);
		for(int i = 0; i < markers.Length; i++)
		{
			Destroy(markers[i].gameObject);
		}
	}

	/// <summary>
	/// Hides or shows arrows without destroying them, so switching back to a pet or team view
	/// brings the same arrows back.
	/// </summary>
	void OnOffPetArrow(bool state)
	{
		PingPongButton[] spine0_markers = Spine_MiniSATI.transform.parent.GetComponentsInChildren<PingPongButton>(true);
		for(int i = 0; i < spine0_markers.Length; i++)
		{
			spine0_markers[i].gameObject.SetActive(state);
		}

		PingPongButton[] spine1_markers = Spine_MiniSATI2.transform.parent.GetComponentsInChildren<PingPongButton>(true);
		for(int i = 0; i < spine1_markers.Length; i++)
		{
			spine1_markers[i].gameObject.SetActive(state);
		}
	}

	public void ViewSetting_MiniSATI()
	{
		if(Mng_CharacterSetting.Instance != null)
			Mng_CharacterSetting.Instance.View_MiniSATISetting(0, Spine_MiniSATI);

		if(Mng_Main.Instance != null)
			Mng_Main.Instance.ViewSetting();
	}
	
	public void ViewSetting_MiniSATI2()
	{
		if(Mng_CharacterSetting.Instance != null)
			Mng_CharacterSetting.Instance.View_MiniSATISetting(1, Spine_MiniSATI2);

		
	}

	bool PreventDuplicateFlag()
	{
		return MRS.PreventDuplicateFlag;
	}

	/// <summary>
	/// A missing Mng_Upgrade counts as a failed upgrade; on success the purchase display is
	/// refreshed before SATIRefresh redraws price and level, then difficulty and the upgrade flag
	/// are updated.
	/// </summary>
	public void SATIUpgrade()
	{
		if(PreventDuplicateFlag())
			return;

		int satiType = GameData.GetSelectedSATIType();
		bool SatiUpgradeFlag = false;

		if(Mng_Upgrade.Instance != null)
			SatiUpgradeFlag = Mng_Upgrade.Instance.SATIUpgrade(this.gameObject, satiType);

		if(SatiUpgradeFlag == true)
		{
			Mng_CharacterSetting.Instance.SATIUpgradeAnimation(Go_SATIUpgradeEffect);

			SonicEffect.PlayParticleEffect();

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.PurchaseRefresh();

			SATIRefresh();

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.RefreshDifficultyLevel(true);

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	public void MiniSATIUpgrade()
	{
		if(PreventDuplicateFlag())
			return;

		bool PetUpgradeFlag = false;
		int equiptedIndex = GameData.GetSelectedPetIndex(0);
		// The loop only confirms the selected index lies within pets; a negative or stale index
		// upgrades nothing.
		for(int i=0; i<GameData.pets.Count; i++)
		{	
			if(equiptedIndex == i)
			{
				if(Mng_Upgrade.Instance != null)
					PetUpgradeFlag = Mng_Upgrade.Instance.PetUpgrade(this.gameObject, i);

				break;
			}
		}

		if(PetUpgradeFlag == true)
		{
			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.PurchaseRefresh();

			MiniSATIRefresh();

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.RefreshDifficultyLevel(true);

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	public void MiniSATI2Upgrade()
	{
		if(PreventDuplicateFlag())
			return;

		bool PetUpgradeFlag = false;
		int equiptedIndex = GameData.GetSelectedPetIndex(1);
		for(int i=0; i<GameData.pets.Count; i++)
		{	
			if(equiptedIndex == i)
			{
				if(Mng_Upgrade.Instance != null)
					PetUpgradeFlag = Mng_Upgrade.Instance.PetUpgrade(this.gameObject, i);
				
				break;
			}
		}
		
		if(PetUpgradeFlag == true)
		{
			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.PurchaseRefresh();
			
			MiniSATI2Refresh();

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.RefreshDifficultyLevel(true);

			if(MessageBox_Ready.instance != null)
				MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	/// <summary>
	/// Opens only when the current view allows SATI changes; the box is placed 24 units along z
	/// from this panel.
	/// </summary>
	void PopUP_SATI()
	{
		if(SATIChangePermissionFlag == false)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		Vector3 v3 = transform.position;
		v3.z -= 24;

		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMiniBox_SATI(v3);
	}

	void PopUP_MiniSATI()
	{
		if(PetChangePermissionFlag == false)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		Vector3 v3 = transform.position;
		v3.z -= 24;

		// With no pets the player gets a yes-only message instead of the selection box.
		if(GameData.pets.Count > 0) {
			if(Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMiniBox_MiniSATI(v3, "Ready_Select", 0);
		}
		else {
			if(Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(v3, Localization.instance.Get("dontHavePet"));
		}
	}

	/// <summary>
	/// A closed second slot leads to the buy-slot box; an open one needs at least two pets to offer
	/// a selection.
	/// </summary>
	void PopUP_MiniSATI2()
	{
		if(PetChangePermissionFlag == false)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if(GameData.CheckOpenSlot()) {
			Vector3 v3 = transform.position;
			v3.z -= 24;
			
			if(GameData.pets.Count > 1) {
				if(Mng_MessageBox.instance != null)
					Mng_MessageBox.instance.CreateMiniBox_MiniSATI(v3, "Ready_Select", 1);
			}
			else 
			{
				if(Mng_MessageBox.instance != null)
					Mng_MessageBox.instance.CreateMessageBox_Yes(v3, Localization.instance.Get("dontHaveTwoPet"));
			}
		}
		else
		{
			BuyMiniSATISlot();
		}
	}
	
	void BuyMiniSATISlot()
	{
		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_BuySlot(new Vector3(0,0,-135));
	}
	
	void OpenPassive()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		int SatiType = GameData.GetSelectedSATIType();

		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_PassiveInfo(new Vector3(0, 0, -135), SatiType);
	}

	void OpenGoldChargingPage()
	{
		// The panel's grandparent object is passed to the selection box together with the money
		// type.
		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -135), (int)Mng_MessageBox.E_SelectType.BOX_SELECT_MONEY, transform.parent.parent.gameObject);
	}

	void OpenCashChargingPage()
	{
		if(Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -135), (int)Mng_MessageBox.E_SelectType.BOX_SELECT_CASH, transform.parent.parent.gameObject);
	}
	
}
