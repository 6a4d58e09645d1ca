/*
 * Fills a scroll list with a fixed set of ten furniture entries and shows the totals of their gold
 * per minute and maximum gold. Each entry reads its saved level from PlayerPrefs, and entries can
 * report amounts back through AddInformation, which adds them to the running totals. The labels
 * are written once, right after the list is built.
 */
using UnityEngine;

public class MessageBox_SelectFurnitureList : MessageBoxParent {
	public UIScrollList ScList_Furniture;

	public SpriteText Fnt_GoldPerMinute;
	public SpriteText Fnt_GoldMaxValue;



	/// <summary>
	/// Keeps SetInformation from running twice, so calling Init again does not add duplicate
	/// entries.
	/// </summary>
	private bool IsSetting = false;
	private float AllOfGetGoldPerMinute = 0.0f;
	private float AllOfGetGoldMaxValue = 0.0f;
    //------------------------------

    /// 초기화 및 설정



	public void Init() {
		SetInformation();

		Anim_Show();
		Show(this, BoxSize.None);
	}

	//------------------------------



	/// <summary>
	/// 정보 표시
	/// </summary>
	private void SetInformation() {
		// The list is built at most once for each instance of this box.
		if (IsSetting)	return;	IsSetting = true;

		int[] furnitures = new int[] {
			(int)CV.furniture.FURNACE1,
			(int)CV.furniture.DRONEFACTORY1,
			(int)CV.furniture.MINERAL1,
			(int)CV.furniture.MINESTONE1,
            (int)CV.furniture.MINESTONE2,
            (int)CV.furniture.MINESTONE3,
            (int)CV.furniture.MINESTONE4,
            (int)CV.furniture.MINESTONE5,
            (int)CV.furniture.MINESTONE6,
            (int)CV.furniture.MINESTONE7
		};

		UnityEngine.Object furniture = Resources.Load( "Prefabs/ListItem/LIC_FurnitureList" );
		for (int i = 0; i < furnitures.Length; i++) {

			GameObject tempFurniture = Instantiate(furniture) as GameObject;

			LIC_FurnitureInfo comp_FurnitureInfo = tempFurniture.GetComponent<LIC_FurnitureInfo>();
			if( comp_FurnitureInfo != null ) {
				// The saved level is read under the furniture enum's name and is 0 when nothing
				// has been saved yet.
				int level = PlayerPrefs.GetInt(((CV.furniture)furnitures[i]).ToString(), 0);
				comp_FurnitureInfo.Information(furnitures[i], level, i);
			}

			UIListItemContainer uiListCon = tempFurniture.GetComponent<UIListItemContainer>();

			ScList_Furniture.AddItem(uiListCon);
		}

		ScList_Furniture.clipContents = true;
        ScList_Furniture.clipWhenMoving = true;

		// These labels show only what AddInformation added before this point; later calls change
		// the totals but leave the text unchanged.
		Fnt_GoldPerMinute.Text	= string.Format("{0}/m", AllOfGetGoldPerMinute);
		Fnt_GoldMaxValue.Text	= AllOfGetGoldMaxValue.ToString();
	}


	/// <summary>
	/// 분당 얻는 골드량과 최대 보유량을 표시합니다.
	/// </summary>
	/// <param name="goldperM">분당 획득 골드량</param>
	/// <param name="goldmaxValue">최대 골드량</param>
	public void AddInformation(float goldperM, float goldmaxValue) {
		AllOfGetGoldPerMinute	+= goldperM;
		AllOfGetGoldMaxValue	+= goldmaxValue;
    }




	public override void DieListener() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");

		if( Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true);
	}
}
