/*
 * Each collider entering the trigger has its list index read from its parent's
 * UIListItemContainer.Data, and fakeScrolling scrolls to that item over 1.5; it can also clear the
 * item's new icon.
 */
using UnityEngine;

public class JuiceCheckCollider : MonoBehaviour 
{
	public UIScrollList fakeScrolling;
	public bool IsNotiCheckCollider;
	
	void Start () 
	{
	
	}
	
    void OnTriggerEnter(Collider other) 
	{
		UIListItemContainer  UIIcon = other.transform.parent.GetComponent<UIListItemContainer>();
		// Data has to hold a boxed int, or this cast throws.
		int index = (int)UIIcon.Data;
		
		if(IsNotiCheckCollider)
		{
			JuiceParent script = other.GetComponent<JuiceParent>();
			if(script != null)
			{
				script.ClearNewIcon();
			}
		}
		
		fakeScrolling.ScrollToItem( index, 1.5f );
    }
	
    void OnTriggerExit(Collider other) 
	{
		
    }
}
