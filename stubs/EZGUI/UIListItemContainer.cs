// Stand-in for the EZ GUI asset: UIListItemContainer, an item of a UIScrollList that groups the objects shown in it.
using System.Collections.Generic;
using UnityEngine;

public class UIListItemContainer : MonoBehaviour
{
	// Whatever the game keeps with the item (not serialized).
	public object Data { get; set; }

	private int index = -1;
	private List<GameObject> children = new List<GameObject>();

	// The item's position in its list (-1 when in none).
	public int Index
	{
		get { return index; }
		set { index = value; }
	}

	// Makes the object part of this item: it goes under the item and moves and clips with it.
	public void MakeChild(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		go.transform.parent = transform;
		if (!children.Contains(go))
		{
			children.Add(go);
		}
	}

	// The object is no longer part of this item (it stays where it is).
	public void RemoveChild(GameObject go)
	{
		children.Remove(go);
	}
}
