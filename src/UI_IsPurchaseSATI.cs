/*
 * Drives the panel for a SATI the player owns: its model, sonic damage and effect, level badge,
 * upgrade price and the two mini SATI partners of its set. Refresh redraws all of these for a type
 * and level, drawing owned partners as models and the others as silhouettes. Upgrade goes through
 * Mng_Upgrade for the selected type and, on success, plays effects and refreshes the parent
 * MB_Select_SATI and the wallet. The parent is cached in Start, so calls before Start skip the
 * parent refresh and the dictionary handlers fall back to type 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_IsPurchaseSATI : MonoBehaviour 
{
	public GameObject 		Spine_SATI;
	public GameObject 		Spine_MiniSATI0;
	public GameObject 		Spine_MiniSATI1;
    
	public UIButton 		Btn_Upgrade;
	public SpriteText 		Fnt_UpgradePrice;
    public PackedSprite     Ps_MiniSATISilhouette0;
    public PackedSprite     Ps_MiniSATISilhouette1;
	
	public GameObject		Go_LevelItem;
	
	public SkeletonAnimation Go_SATIUpgradeEffect;	//업그레이드시 SATI 이펙트
	
	public UI_SetSonicDamage SonicDamage;
	public UI_SonicEffect SonicEffect;
	
	/// <summary>
	/// Cached parent; null until Start runs, or when the panel has no such parent.
	/// </summary>
	private MB_Select_SATI MSM;
	
	void Start()
	{
		MSM = GetComponentInParent<MB_Select_SATI>();
	}
	
	public void Init() 
	{
		Go_SATIUpgradeEffect.gameObject.SetActive(false);
	}
	
	void RefreshInThisPage(int type)
	{
		if (MSM != null)
		{
			MSM.Refresh(type, false);
		}
	}
	
	public void Refresh(int type, int level)
    {
		ViewSetting_SATI();
		SonicDamage.Refresh();
		SonicEffect.SetOff_SetCheck();
		SonicEffect.Create(type, level, true);
		// Hidden first so the badge appears only when an owned SATI of this type is found.
		Go_LevelItem.SetActive(false);
		
		for(int i = 0; i < GameData.satis.Count; i++)
		{
			SATI data = GameData.satis[i];
			if (data.Type.get() == type)
			{
				// Level 29 is the cap: below it the next upgrade price is shown, at it the price
				// is hidden. SATIPrice receives the list index, not the type.
				if (data.Level.get() < 29)
				{
					Btn_Upgrade.Text = Localization.instance.Get("BtnUpgrade");
					Fnt_UpgradePrice.gameObject.SetActive(true);
					Fnt_UpgradePrice.Text = Mng_Price.SATIPrice(i);
				}
				else
				{
					//SATI 29 레벨일 경우 최대레벨 표시
					Fnt_UpgradePrice.gameObject.SetActive(false);
                    Btn_Upgrade.Text = Localization.instance.Get("BtnMaxLevel");
				}
				Go_LevelItem.SetActive(true);
				SpriteText Fnt_Level = Go_LevelItem.GetComponentInChildren<SpriteText>();
				if (Fnt_Level != null)
				{
					// Stored levels are zero-based, so level 0 shows as 1.
					Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), GameData.satis[i].Level.get() + 1);
				}
				break;
			}
		}
		
		MiniSATIStateCheck(type);
    }
	
	private void MiniSATIStateCheck(int type)
	{
		Ps_MiniSATISilhouette0.gameObject.SetActive(true);
		Ps_MiniSATISilhouette1.gameObject.SetActive(true);
		
		// Row type of CV.SATI_SetMiniSATIType holds the two partner pet types; silhouettes show by
		// default and CheckTargetPet hides those the player owns.
		Ps_MiniSATISilhouette0.PlayAnim(GetSetPetAnimIndex(CV.SATI_SetMiniSATIType[type, 0]));
		Ps_MiniSATISilhouette1.PlayAnim(GetSetPetAnimIndex(CV.SATI_SetMiniSATIType[type, 1]));
		
		CheckTargetPet(CV.SATI_SetMiniSATIType[type, 0], CV.SATI_SetMiniSATIType[type, 1]);
	}
	
	private int GetSetPetAnimIndex(int Type)
	{
		// Pet types outside MINISATI0 to MINISATI11 map to -1.
		int tmpReturn = -1;
		switch (Type)
		{
	        case (int)PET_TYPES.MINISATI0:
	            tmpReturn = 0;
	            break;
	        case (int)PET_TYPES.MINISATI1:
				tmpReturn = 1;
	            break;
	        case (int)PET_TYPES.MINISATI2:
				tmpReturn = 2;
	            break;
	        case (int)PET_TYPES.MINISATI3:
				tmpReturn = 3;
	            break;
	        case (int)PET_TYPES.MINISATI4:
				tmpReturn = 4;
	            break;
	        case (int)PET_TYPES.MINISATI5:
	            tmpReturn = 5;
	            break;
	        case (int)PET_TYPES.MINISATI6:
				tmpReturn = 6;
	            break;
	        case (int)PET_TYPES.MINISATI7:
				tmpReturn = 7;
	            break;
	        case (int)PET_TYPES.MINISATI8:
				tmpReturn = 8;
	            break;
	        case (int)PET_TYPES.MINISATI9:
	            tmpReturn = 9;
	            break;
	        case (int)PET_TYPES.MINISATI10:
				tmpReturn = 10;
	            break;
	        case (int)PET_TYPES.MINISATI11:
				tmpReturn = 11;
	            break;
		}
		return tmpReturn;
	}
	
	private void CheckTargetPet(int target0Type, int target1Type)
	{
		bool target0Flag = false;
		bool target1Flag = false;
		int OverlapIndex0 = -1;
		for (int i = 0; i < GameData.pets.Count; ++i)
		{
			if (GameData.pets[i].Type.get() == target0Type)
			{
				target0Flag = true;
				OverlapIndex0 = i;
				break;
			}
		}
		
		// The second partner must be a different pet than the first match, so if both partners
		// share a type, two such pets are needed; one owned pet of that type fills only the left
		// slot.
		for (int j = 0; j < GameData.pets.Count; ++j)
		{
			if (GameData.pets[j].Type.get() == target1Type)
			{
				if (j != OverlapIndex0)
				{
					target1Flag = true;
					break;
				}
			}
		}
		
		if (target0Flag)
		{
			Mng_CharacterSetting.Instance.View_MiniSATIForType(target0Type, Spine_MiniSATI0);
			Ps_MiniSATISilhouette0.gameObject.SetActive(false);
		}
		else
		{
			Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI0);
		}
		
		if (target1Flag)
		{
			Mng_CharacterSetting.Instance.View_MiniSATIForType(target1Type, Spine_MiniSATI1);
			Ps_MiniSATISilhouette1.gameObject.SetActive(false);
		}
		else
		{
			Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI1);
		}
		
	}
	
	private void ViewSetting_SATI()
	{
		if (Mng_CharacterSetting.Instance != null)
    	{
       		Mng_CharacterSetting.Instance.View_SATISetting(Spine_SATI);
    	}
    	if (Mng_Main.Instance != null)
    	{
        	Mng_Main.Instance.ViewSetting();
		}
	}
	
    public void Upgrade()
    {
		// Acts on the selected type from GameData, not on the type passed to the last Refresh.
		int tmp_SelectedType = GameData.GetSelectedSATIType();
		bool IsSuccess = false;
		
		if (Mng_Upgrade.Instance != null)
		{
			IsSuccess = Mng_Upgrade.Instance.SATIUpgrade(gameObject, tmp_SelectedType);
		}
		
		if (IsSuccess)
		{
			Mng_CharacterSetting.Instance.SATIUpgradeAnimation(Go_SATIUpgradeEffect);
			SonicEffect.PlayParticleEffect();
			// The page refresh goes through the parent MB_Select_SATI and is skipped when Start
			// found none.
			RefreshInThisPage(tmp_SelectedType);
			
			MessageBox_SATI_MINISATI tmpMB = transform.GetComponentInParent<MessageBox_SATI_MINISATI>();
			if (tmpMB != null)
			{
				tmpMB.RenewWallet(false);
				tmpMB.OnUpdateFlag();
			}
		}
	}
	
	//좌측 부터 Dictionary
	private void Pet0Dictionary()	//MINISATI
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");
		int tmp_CurrentSATIType = 0;
		if (MSM != null)
		{
			tmp_CurrentSATIType = MSM.CurrentSATIType();
		}
		
		// Column 0 is the left partner and column 1 the right, matching the slots filled in
		// MiniSATIStateCheck.
		int tmp_TypeInt = CV.SATI_SetMiniSATIType[tmp_CurrentSATIType, 0];
		
		// The dictionary box opens either way, with tmpResult telling whether the pet is in the
		// collection.
		bool tmpResult = BookManager.IsExistPetInCollect("MINISATI", tmp_TypeInt);
		
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMiniBox_Dictionary(new Vector3(0, 0, -120),tmpResult, CV.Dictionary.MINISATI, tmp_TypeInt);
		}
	}
	
	private void Pet1Dictionary()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");
		int tmp_CurrentSATIType = 0;
		if (MSM != null)
		{
			tmp_CurrentSATIType = MSM.CurrentSATIType();
		}
		
		int tmp_TypeInt = CV.SATI_SetMiniSATIType[tmp_CurrentSATIType, 1];
		
		bool tmpResult = BookManager.IsExistPetInCollect("MINISATI", tmp_TypeInt);
		
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMiniBox_Dictionary(new Vector3(0, 0, -120),tmpResult, CV.Dictionary.MINISATI, tmp_TypeInt);
		}
		
	}
	
	private void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0,0,-85), 2, gameObject.transform.parent.gameObject);
		}
	}
	private void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0,0,-85), 3, gameObject.transform.parent.gameObject);
		}
	}
}
