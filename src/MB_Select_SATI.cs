/*
 * Shows the detail view for one SATI type picked from a scroll list. Refresh is the single path.
 * It records the focused type, looks up whether the player owns it and at what level, and switches
 * between the owned and not-owned panels. It then refreshes the list, the skill view and the name.
 * The SelectSATI handlers call it with byClick true, which adds a sound and a touch flag update on
 * the SATI message box.
 */
using UnityEngine;
using System.Collections.Generic;

public class MB_Select_SATI : MonoBehaviour
{
	public SpriteText Fnt_SATIName;
	public UI_IsPurchaseSATI mIsPurchaseSATI;
	public UI_IsNotPurchaseSATI mIsNotPurchaseSATI;
	public UI_SATIScrollList SatiScrollList;
	public UI_SATISkill SATISkill;
	
	/// <summary>
	/// Holds the focused type that Information and CurrentSATIType read back.
	/// </summary>
	private SInt FocusOnSATIType = new SInt();
	
	public void Init()
	{
		SatiScrollList.Init();
		mIsPurchaseSATI.Init();
		mIsNotPurchaseSATI.Init();
		
		int type = GameData.GetSelectedSATIType();
		Refresh(type, false);
	}
	
	public void Refresh(int type, bool byClick)
	{
		FocusOnSATIType.set(type);
		
		bool IsPurchase = false;
		int level = 0;
		
		// Stops at the first owned entry with a matching type; only an owned type is saved under
		// Selected_SATI, together with its level.
		for(int i=0; i<GameData.satis.Count; i++)
		{
			if(GameData.satis[i].Type.get() == type)
			{
				IsPurchase = true;
				
				// 현재 선택되어 있는 SATI정보를 갱신시전다.
				PlayerPrefs.SetInt("Selected_SATI", type);
				
				level = GameData.satis[i].Level.get();
				break;
			}
		}
		
		// 현재 선택된 SATI Type 보유 유무에 따른 UI Refresh
		if(IsPurchase)
		{
			IsPurchaseSATIRefresh(type, level);
		}
		else
		{
			// When type 0 is not owned, neither panel is switched, so whichever panel was shown
			// before stays.
			if(type > 0)
				IsNotPurchaseSATIRefresh(type);
		}
		
		// SATI 리스트 갱신
		SatiScrollList.Refresh(this);
		
		// SATI 스킬 갱신
		SATISkill.Refresh(type);
		
		// SATI 이름 갱신
		Fnt_SATIName.Text = GameData.SetSATIName(type);
		
		if(byClick)
		{
			if(IsPurchase)
			{
				FrequencyFunction.OneShotAudio("Sounds/UI/button_setup");
			}
			else
			{
				FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			}
			
			// 터치 플래그 리프래시
			MessageBox_SATI_MINISATI MS = FindObjectOfType(typeof(MessageBox_SATI_MINISATI)) as MessageBox_SATI_MINISATI;
			if(MS != null)
			{
				MS.OnUpdateFlag();
			}
		}
	}
	
	void IsPurchaseSATIRefresh(int type, int level)
	{
		mIsPurchaseSATI.gameObject.SetActive(true);
		mIsNotPurchaseSATI.gameObject.SetActive(false);
		mIsPurchaseSATI.Refresh(type, level);
	}
	
	void IsNotPurchaseSATIRefresh(int type)
	{
		mIsPurchaseSATI.gameObject.SetActive(false);
		mIsNotPurchaseSATI.gameObject.SetActive(true);
		mIsNotPurchaseSATI.Refresh(type);
	}
	
	void SelectSATI0() { Refresh(0, true); }
	public void SelectSATI1() { Refresh(1, true); }
	void SelectSATI2() { Refresh(2, true); }
	void SelectSATI3() { Refresh(3, true); }
	void SelectSATI4() { Refresh(4, true); }
	void SelectSATI5() { Refresh(5, true); }
	
	void Information()
	{
		// 현재 SATI가 해금여부 획득
		int type = FocusOnSATIType.get();
		bool IsEventPet = BookManager.IsExistPetInCollect("SATI", type);
		
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");

		if(Mng_MessageBox.instance != null)
		{
			// 원래는 메세지 박스 켜고 기본정보다 다 적어줘야 하는데 사이즈 관계상 그냥 사전으로 바로 연결시킨다.
			Mng_MessageBox.instance.CreateMiniBox_Dictionary(new Vector3(0, 0, -90), IsEventPet, CV.Dictionary.SATI, type);
		}
	}
	
	public int CurrentSATIType()
	{
		return FocusOnSATIType.get();
	}
}
