/*
 * When another collider enters this trigger, the entering object's UIButton name is read as an
 * integer and passed to Refresh on the MB_Furniture_Setting found two parents up.
 */
using UnityEngine;
using System;

public class FurnitureCheckCollider : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		int iParentCount = -1;
		
		MB_Furniture_Setting tmpMFS = transform.parent.parent.GetComponent<MB_Furniture_Setting>();
		UIButton tmpUIButton = other.GetComponent<UIButton>();
		
		if(tmpUIButton != null)
		{
			// The -1 left otherwise marks "no UIButton", so only button colliders lead to a
			// refresh.
			iParentCount = Int32.Parse(tmpUIButton.name);
		}
		
		if(tmpMFS != null && iParentCount != -1)
		{
			tmpMFS.Refresh(iParentCount);
		}
	}
}
