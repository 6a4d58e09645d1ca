/*
 * Shows the daily gift popup. Outside the tutorial it first records the check-in time. It then
 * shows the amount and turns on only the gift sprite whose name matches the gift number. For gifts
 * "4" and "5" it picks the frame and label from the furniture or item state. On close it has the
 * scene's MessageBox_DailyGift apply its cube level and call AutoDie, then runs the scale-down
 * animation.
 */
using UnityEngine;

/// <summary>
/// 데일리 미니 박스
/// </summary>
public class MiniBox_DailyGift : MessageBoxParent {

	public GameObject Items;
	public SpriteText Fnt_Count;	//큐브가 나올 때 임시로 아이템을 보여줌. 게미, 돌조각 등
	
	public GameObject Go_Furniture_Cube;

	public void Init(int giftNumber, int value, int FurnitureState, int ItemState)
	{
		if( Mng_MainTutorial.Instance.IsTutorial == false )
			Mng_DailyGift.instance.SaveCurrentCheckInTime();
		
		//count
		if(value > 0)
		{
			// A value of zero or less leaves the count blank.
			Fnt_Count.Text = value.ToString();
		}
		else
		{
			Fnt_Count.Text = string.Empty;
		}

		//items
		PackedSprite ps = null;
		PackedSprite[] temp = Items.GetComponentsInChildren<PackedSprite>(true);
		for (int i = 0; i < temp.Length; i++) 
		{
			// Children are matched by name, so gift 3 shows only the child named "3"; ps stays
			// null unless the match is "4" or "5".
			if(giftNumber.ToString().Equals(temp[i].name)){
				temp[i].gameObject.SetActive(true);
				if(temp[i].name.Equals("4") || temp[i].name.Equals("5"))
				{
					ps = temp[i];
				}
			}
			else{
				temp[i].gameObject.SetActive(false);
			}
		}

		if(ps != null)
		{
			SpriteText fnt = ps.GetComponentInChildren<SpriteText>();
			if(ps.name.Equals("4"))
			{
				// 100 marks the silver cube case; any other value is used as the animation frame
				// of the furniture box.
				if(FurnitureState != 100)
				{
					// 가사상자 그림은 그대로 출력
					ps.PlayAnim( FurnitureState);
					Go_Furniture_Cube.SetActive( false);
					// 글씨만 가구로 출력
					fnt.Text = Localization.instance.Get("UIFurniture");
				}
				else
				{
					// 실버큐브일때는 큐브 그림을 출력하고 가사상자를 숨긴다.
					Go_Furniture_Cube.SetActive( true);

					// 가구 큐브가 가구박스의 엘레멘츠에 등록되지 않았기 때문에 오버올 로직이 아닌 일회성 로직으로 처리 한다.
					Go_Furniture_Cube.transform.parent = ps.transform.parent;
					// The label is a child of ps, so it is moved up to ps's parent before ps is
					// deactivated; otherwise hiding ps would hide the label too.
					fnt.transform.parent = ps.transform.parent;

					fnt.Text = Localization.instance.Get("UISilverCube");
					ps.gameObject.SetActive( false);
				}
			}
			else if(ps.name.Equals("5"))
			{
				// The localized format text is filled with ItemState, and the result is looked up
				// again as a key.
				string itemString = string.Format(Localization.instance.Get("UICapsule{0}"), ItemState);
				ps.PlayAnim(ItemState);
				fnt.Text = Localization.instance.Get(itemString);
			}
			
		}


		Show (this, MessageBoxParent.BoxSize.Half);
		Anim_Show();

	}


	public override void DieListener ()
	{	
		BoxDie();
		
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
	}

	private void BoxDie()
	{
		MessageBox_DailyGift temp = FindObjectOfType(typeof(MessageBox_DailyGift)) as MessageBox_DailyGift;
		if(temp != null)
		{
			int level = temp.GetCubeLevel();
			// Level 100 skips SetOnCube, but the box is still closed through AutoDie.
			if( level != 100)
			{
				Mng_DailyGift.instance.SetOnCube((CV.CUBE)(level));
			}
			temp.AutoDie();
		}
		
	}
}
