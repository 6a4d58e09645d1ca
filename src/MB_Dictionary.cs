/*
 * Pages through a collection of fruit, mini SATI or SATI entries shown in a grid of nine frames.
 * Awake wraps each frame in a DicItem in Go_Frames order, so dicItems[i] draws frame i. The two
 * indices bound the visible page inclusively. Init resets to the first page, ClickLeft and
 * ClickRight move by nine and clamp at GetMaxValue, and Refresh hands each visible index to its
 * DicItem and hides unused frames. Frame buttons map their grid position to an index, and
 * ShowInformation opens a detail box, guarded by PreventDuplicatedFlag.
 */
using UnityEngine;
using System.Collections.Generic; // List

public class MB_Dictionary : MonoBehaviour {
	
	CV.Dictionary Category;
	
	int currentLeftUpperIndex;
	/// <summary>
	/// Inclusive index of the last entry on the current page.
	/// </summary>
	int currentRightBottomIndex = 8;
	
	//금거, 은거...에 대한 Frame들과 순서
	//LeftUpper, MiddleUpper, RightUpper, LeftCenter, MiddleCenter,
	//RightCenter, LeftBottom, MiddleBottom, RightBottom
	public GameObject[] Go_Frames;
	
	List<DicItem> dicItems = new List<DicItem>();
	
	[HideInInspector]
	public bool PreventDuplicatedFlag = false; //혹시 여러번 클릭할 수도 있으니까
	MessageBox_Dictionary Dic;
	
	void Awake()
	{
		if( Dic == null )
		{
			Dic = ( GameObject.FindObjectOfType( typeof( MessageBox_Dictionary ) ) ) as MessageBox_Dictionary;
		}
		
		for( int i = 0; i < Go_Frames.Length; ++i )
		{
			dicItems.Add( new DicItem( Go_Frames[i], Dic ) );
		}
	}
	
	public void Init( CV.Dictionary category )
	{
		Category = category;

		// The first page ends at index 8, or at the last entry if the category is smaller.
		if( GetMaxValue() > 8 )
		{
			currentRightBottomIndex = 8;
		}
		else
		{
			currentRightBottomIndex = GetMaxValue();
		}
		
		currentLeftUpperIndex = 0;
		Refresh( currentLeftUpperIndex ,  currentRightBottomIndex );
	}
	
	void Refresh( int firstIndex , int endIndex  )
	{
		for( int i = 0; i < Go_Frames.Length; ++i )
		{
			Go_Frames[i].SetActive( true );
		}
		
		int arrIndex = 0;
		// The range is inclusive, so a full page 0..8 fills all nine frames.
		for( int i = firstIndex; i <= endIndex; ++i )
		{
			dicItems[ arrIndex ].Refresh( Category , i );
			++arrIndex;
		}
		
		// Hides the frames past the last filled one; SATI (max 5) fills six frames and hides
		// frames 6 to 8.
		if( arrIndex <= 8 )
		{
			for( int i = arrIndex; i <Go_Frames.Length; ++i )
			{
				Go_Frames[i].SetActive( false );
			}
		}
	}
	
	void ClickLeft()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");
		if( 0 < currentLeftUpperIndex )
		{
			// On the last page the right edge moves back by the size of that partial page. Fruit
			// has 50 entries, and (49+1) % 9 = 5, so page 45..49 becomes 36..44.
			int offset = 9;
			if( currentRightBottomIndex == GetMaxValue() )
			{
				offset = ( GetMaxValue() +1 ) % 9;
			}
			
			currentLeftUpperIndex -= 9;
			currentRightBottomIndex -= offset;
			
			Refresh( currentLeftUpperIndex ,  currentRightBottomIndex );
		}
	}
	
	void ClickRight()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");
		if( currentRightBottomIndex < GetMaxValue() )
		{
			currentLeftUpperIndex += 9;
			currentRightBottomIndex += 9;
			
			// Clamps the last page, so fruit 45..53 becomes 45..49.
			if( GetMaxValue() < currentRightBottomIndex )
			{
				currentRightBottomIndex = GetMaxValue();
			}
			
			Refresh( currentLeftUpperIndex ,  currentRightBottomIndex );
		}
	}
	
	/// <summary>
	/// Highest valid index per category, so fruit has entries 0..49. An unlisted category gives 0.
	/// </summary>
	int GetMaxValue()
	{
		int result = 0;
		
		switch( Category )
		{
		case CV.Dictionary.FRUIT:
			result = 49;
			break;
		case CV.Dictionary.MINISATI:
			result = 43;
			break;
		case CV.Dictionary.SATI:
			result = 5 ;
			break;
		}
		
		return result;
	}
	
	//{index}에 따라 정보창 생성
	//해당 타입의 조건에 만족하면보여줌
	//Btn
	void LeftUpperBtn()
	{
		// Each frame button adds its grid offset, 0 to 8 in reading order, to the page's first
		// index.
		ShowInformation( currentLeftUpperIndex );
	}
	void MiddleUpperBtn()
	{
		ShowInformation( currentLeftUpperIndex + 1 );
	}
	void RightUpperBtn()
	{
		ShowInformation( currentLeftUpperIndex + 2 );
	}
	void LeftCenterBtn()
	{
		ShowInformation( currentLeftUpperIndex + 3 );
	}
	void MiddleCenterBtn()
	{
		ShowInformation( currentLeftUpperIndex + 4 );
	}
	void RightCenterBtn()
	{
		ShowInformation( currentLeftUpperIndex + 5 );
	}
	void LeftBottomBtn()
	{
		ShowInformation( currentLeftUpperIndex + 6 );
	}
	void MiddleBottomBtn()
	{
		ShowInformation( currentLeftUpperIndex + 7 );
	}
	void RightBottomBtn()
	{
		ShowInformation( currentLeftUpperIndex + 8 );
	}
	
	void ShowInformation( int number )
	{
		if( PreventDuplicatedFlag )
		{
			return;
		}
		
		// The flag stays set after this call, so further clicks are ignored until another
		// component resets the public flag.
		PreventDuplicatedFlag = true;
		
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPicture");
		string key = string.Empty;
				
		switch( Category )
		{
		case CV.Dictionary.SATI:
			key = "SATI";
			break;
		case CV.Dictionary.MINISATI:
			key = "MINISATI";
			break;
		case CV.Dictionary.FRUIT:
			key = "Enemies";
			break;
		}
		
		if( !string.IsNullOrEmpty( key ) )
		{
			//Missing Aliens Bug fix
			MessageBox_Dictionary scriptDic = ( GameObject.FindObjectOfType( typeof( MessageBox_Dictionary ) ) ) as MessageBox_Dictionary;
			// The collection lookup uses the index remapped by MessageBox_Dictionary, applied here
			// for every category, while the box receives the original number.
			int fixedNumber = scriptDic.IndexFixForFruit( number ); 
			
			if( Mng_MessageBox.instance != null )
			{
				Mng_MessageBox.instance.CreateMiniBox_Dictionary( 
					new Vector3( 0 , 0 , -100 ) , BookManager.IsExistPetInCollect( key , fixedNumber ) , Category , number );
			}
		}
	}
}


//dicionary는 4칸에서 컴포넌트, 데이터만 바꿔주면 되지만
//collectType, NameKey는 type, index로 분리해서
//저장해야 하기 때문에 그에 대한 처리를 줌.

//Category입력으로 Localization, BookManager를 호출할 수 있도록..

//초기화, refresh, GetItemName
//Satis, Pets, Alines
//Sprite, SpriteText,
//TargetPs..


//부모로 왼쪽 위보터 채움.
public class DicItem
{
	SpriteText Fnt_Name;
	MessageBox_Dictionary Dic;
	
	/// <summary>
	/// Child sprites named Satis, Pets or Aliens, keyed by name. Dictionary.Add throws if one frame
	/// holds two sprites with the same name.
	/// </summary>
	Dictionary<string , PackedSprite> Ps_Items = new Dictionary<string , PackedSprite>();
	
	public DicItem( GameObject parent , MessageBox_Dictionary Dictionary )
	{
		Fnt_Name = parent.GetComponentInChildren<SpriteText>();
		
		PackedSprite[] components = parent.GetComponentsInChildren<PackedSprite>();
		
		for( int i = 0; i < components.Length; ++i )
		{
			if( components[i].name.Equals( "Satis" ) ||
				components[i].name.Equals( "Pets" ) ||
				components[i].name.Equals( "Aliens" ) )
			{
				
				Ps_Items.Add( components[i].name , components[i] );
			}
		}
		
		Dic = Dictionary;
	}
	
	/// <summary>
	/// Chooses the sprite group and the name scale for the category. Fruit names are drawn at 80%
	/// width and height.
	/// </summary>
	public void Refresh( CV.Dictionary category , int index )
	{
		string key = string.Empty;
		
		switch( category )
		{
		case CV.Dictionary.SATI:
			key = "Satis";
			Fnt_Name.transform.localScale = Vector3.one;
			break;
		case CV.Dictionary.MINISATI:
			key = "Pets";
			Fnt_Name.transform.localScale = Vector3.one;
			break;
		case CV.Dictionary.FRUIT:
			key = "Aliens";
			Fnt_Name.transform.localScale = new Vector3( 0.8f , 0.8f , 1f );
			break;
		}
		
		if( !string.IsNullOrEmpty( key ) )
		{
			PackedSprite ptarget = TargetPs( category , key , index );
			
			if( ptarget != null )
			{
				// The animation frame uses the page index as given, while the name and found state
				// set inside TargetPs use the remapped fruit index.
				ptarget.PlayAnim( index );
			}
		}
	}
	
	PackedSprite TargetPs( CV.Dictionary category , string key , int index )
	{
		PackedSprite target = null;
		
		//foreach은 수정이 불가능 하기때문에
		foreach( KeyValuePair<string , PackedSprite> iter in Ps_Items )
		{
			if( !iter.Key.Equals( key ) )
			{
				iter.Value.gameObject.SetActive( false );
			}
			else
			{
				target = iter.Value;
				iter.Value.gameObject.SetActive( true );
			}
		}
		
		if( category == CV.Dictionary.FRUIT )
		{
			index = Dic.IndexFixForFruit( index );
		}
		
		if( target != null )
		{
			FindSetting( category ,target , index );
		}
		
		Fnt_Name.Text = GetName( category , index );
		
		return target;
	}
	
	string GetName( CV.Dictionary category , int type )
	{
		string nameKey = string.Empty;
		
		switch( category )
		{
		case CV.Dictionary.SATI:
			nameKey = GameData.SetSATIName( type );
			break;
		case CV.Dictionary.MINISATI:
			nameKey = GameData.SetMiniSATIName( type );
			break;
		case CV.Dictionary.FRUIT:
			nameKey = GameData.SetFruitName( type );
			break;
		}
		
		return nameKey;
	}
	
	void FindSetting( CV.Dictionary category , PackedSprite target , int type )
	{
		// Only active sprites are tinted: white if BookManager lists the entry as collected, black
		// otherwise.
		if( target.gameObject.activeInHierarchy )
		{

			string key = string.Empty;
			switch( category )
			{
			case CV.Dictionary.SATI:
				key = "SATI";
				break;
			case CV.Dictionary.MINISATI:
				key = "MINISATI";
				break;
			case CV.Dictionary.FRUIT:
				key = "Enemies";
				break;
			}
			
			bool FindFlag = BookManager.IsExistPetInCollect( key , type );
			
			if( FindFlag )
			{
				target.Color = Color.white;
			}
			else
			{
				target.Color = Color.black;
			}
		}
	}
}
