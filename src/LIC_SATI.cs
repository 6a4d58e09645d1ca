/*
 * Draws one SATI entry. MiniBoxRefresh shows only the icon. InfoBoxRefresh also shows a selection
 * check and level for an owned SATI, or blueprint progress for one not owned. Both end in
 * CommonRefresh, which can update the new-item marker, wires the button once, and plays the icon
 * frame. Each sprite change is wrapped in ParentTf, which detaches the sprite, and the sprite is
 * put back under the returned parent afterwards.
 */
using UnityEngine;

public class LIC_SATI : MonoBehaviour 
{
	public PackedSprite Ps_SATI;
	public PackedSprite Ps_Blueprint;
	public PackedSprite Ps_Check;
	public SpriteText Fnt_Level;
	
	public void MiniBoxRefresh( MonoBehaviour script, int type, bool IsNewCheck ) 
	{
		Ps_Blueprint.gameObject.SetActive( false );
		Fnt_Level.gameObject.SetActive( false );
		Ps_Check.gameObject.SetActive( false );
		
		// common
		CommonRefresh( script, type, IsNewCheck );
	}
	
	public void InfoBoxRefresh( MonoBehaviour script, int type, bool IsNewCheck = false ) 
	{
		Ps_Blueprint.gameObject.SetActive( false );
		Fnt_Level.gameObject.SetActive( false );
		Ps_Check.gameObject.SetActive( false );
		
		if( IsHaveSATI( type ) )
		{
			Transform temp = ParentTf( Ps_SATI.gameObject );
			Ps_SATI.Color = Color.white;
			Ps_SATI.transform.parent = temp.transform;
			
			Transform temp2 = ParentTf( Ps_Check.gameObject );
			// create check
			Ps_Check.gameObject.SetActive( true );
			// Frame 0 marks the selected SATI type and frame 1 is the empty box.
			if( GameData.GetSelectedSATIType() == type )
			{
				Ps_Check.PlayAnim( 0 );		// check
			}
			else
			{
				Ps_Check.PlayAnim( 1 );		// null
			}
			Ps_Check.transform.parent = temp2.transform;
			
			Transform temp3 = ParentTf( Fnt_Level.gameObject );
			Fnt_Level.gameObject.SetActive( true );
			// set level
			SetLevel( type );
			Fnt_Level.transform.parent = temp3.transform;
		}
		else
		{
			// Type 0 shows no blueprint when not owned; other types show blueprint frame type - 1.
			if( type != 0 )
			{
				Transform temp = ParentTf( Ps_Blueprint.gameObject );
				Ps_Blueprint.gameObject.SetActive( true );
				Ps_Blueprint.PlayAnim( type - 1 );
				SetBlueprintCount( type );
				Ps_Blueprint.transform.parent = temp.transform;
			}
		}
		
		// common
		CommonRefresh( script, type, IsNewCheck );
	}
	
	/// <summary>
	/// Returns the current parent and detaches the target; the caller has to restore the parent
	/// itself with the returned transform.
	/// </summary>
	private Transform ParentTf( GameObject target )
	{
		Transform result = target.transform.parent;
		target.transform.parent = null;
		return result;
	}
	
	private void CommonRefresh( MonoBehaviour script, int type, bool IsNewCheck )
	{
		if( IsNewCheck )
		{
			NewNotificationRefresh( type );
		}
		
		// 버튼이 셋팅 되어 있지 않으면
		UIButton btn = GetComponentInChildren< UIButton >();
		// The button is wired only while it has no target, so later refreshes keep the first
		// wiring; type 3, for example, calls "SelectSATI3".
		if( btn != null && btn.scriptWithMethodToInvoke == null )
		{
			btn.scriptWithMethodToInvoke = script;
			btn.methodToInvoke = string.Format( "SelectSATI{0}", type );
		}
		
		Transform temp = ParentTf( Ps_SATI.gameObject );
		Ps_SATI.PlayAnim( type );
		Ps_SATI.transform.parent = temp.transform;
	}
	
	private bool IsHaveSATI( int type )
	{
		bool result = false;
		// A linear search over the owned SATIs for a matching type.
		for( int i = 0 ; i < GameData.satis.Count ; i++ )
		{
			if( type == GameData.satis[ i ].Type.Get() )
			{
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	private void SetBlueprintCount( int type )
	{
		// This is skipped while the blueprint object is not active in the hierarchy.
		if( Ps_Blueprint.gameObject.activeInHierarchy == false )
			return;
		
		int currentCount = 0;
		int totalCount = 0;
		
		// 현재 설계도 개수 얻어옴
		for( int i = 0 ; i < GameData.blueprint.Count ; i++ )
		{
			if( GameData.blueprint[ i ].SATIType.Get() == type )
			{
				currentCount = GameData.blueprint[ i ].CurrentCount.Get();
				break;
			}
		}
		
		// SATI 타입에 따른 totalCount
		switch( type )
		{
			case 1:
			totalCount = 8;
			break;
			
			case 2:
			totalCount = 12;
			break;
			
			case 3:
			totalCount = 12;
			break;
			
			case 4:
			totalCount = 12;
			break;
			
			case 5:
			totalCount = 12;
			break;
		}
		
		// fnt
		SpriteText fnt = Ps_Blueprint.GetComponentInChildren< SpriteText >();
		if( fnt != null )
		{
			fnt.Text = string.Format( "{0}/{1}", currentCount, totalCount );
		}
		
		// With no blueprints the icon is drawn solid black; with at least one it is drawn white.
		if( currentCount <= 0 )	// 설계도가 없으면 ps_sati에 블랙칼라 블렌딩
		{
			Ps_SATI.Color = Color.black;
		}
		else					// 있을경우 색 상관없이 진하게 드러냄
		{
			Ps_SATI.Color = Color.white;
		}
	}
	
	private void SetLevel( int type )
	{
		int level = 0;
		
		// SATI 레벨 얻어옴
		for( int i = 0 ; i < GameData.satis.Count ; i++ )
		{
			if( GameData.satis[ i ].Type.Get() == type )
			{
				level = GameData.satis[ i ].Level.Get();
				break;
			}
		}
		
		// The zero-based level is shown one higher, so level 0 reads as 1.
		Fnt_Level.Text = string.Format( Localization.instance.Get( "ShowLevel" ), ( level + 1 ) );
	}
	
	private void NewNotificationRefresh( int type )
	{
		if( Mng_CheckNotification.Instance == null )
			return;
		
		for( int i = 0 ; i < GameData.blueprint.Count ; i++ )
		{
			if( GameData.blueprint[ i ].SATIType.Get() == type )
			{
				// The new-item icon appears at offset (50, 0, -5) when CurrentCount is above
				// CurrentAnimCount and is removed otherwise; a type with no blueprint entry leaves
				// the icon as it was.
				if( GameData.blueprint[ i ].CurrentCount.Get() > GameData.blueprint[ i ].CurrentAnimCount.Get() )
				{
					Mng_CheckNotification.Instance.CreateNewIcon( gameObject, new Vector3( 50f, 0f, -5f ) );
				}
				else
				{
					Mng_CheckNotification.Instance.DestroyNewIcon( gameObject );
				}
				
				break;
			}			
		}
	}
}
