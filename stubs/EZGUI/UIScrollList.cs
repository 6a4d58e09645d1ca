// Stand-in for the EZ GUI asset: UIScrollList, a scrolling list of UIListItemContainer items (the list, scroll position and snapping; nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	// Items placed under the list in the scene; they join the list when it starts.
	public GameObject[] sceneItems = new GameObject[0];
	// Width and height of the visible window.
	public Vector2 viewableArea;
	public bool clipContents = true;
	public bool clipWhenMoving = true;
	// A disabled list does not scroll under the player's finger.
	public bool controlIsEnabled = true;

	private List<UIListItemContainer> items = new List<UIListItemContainer>();
	// 0 shows the first item, 1 the last.
	private float scrollPosition;
	private UIListItemContainer snappedItem;

	// A scroll under way (ScrollToItem with a time).
	private UIListItemContainer scrollTarget;
	private float scrollFrom;
	private float scrollTo;
	private float scrollTime;
	private float scrollStart;

	void Start()
	{
		foreach (GameObject go in sceneItems)
		{
			if (go != null)
			{
				AddItem(go);
			}
		}
	}

	void Update()
	{
		if (scrollTarget == null)
		{
			return;
		}
		// Real time, so a list still scrolls while the game is paused.
		float elapsed = Time.realtimeSinceStartup - scrollStart;
		if (elapsed >= scrollTime)
		{
			scrollPosition = scrollTo;
			snappedItem = scrollTarget;
			scrollTarget = null;
			return;
		}
		float t = elapsed / scrollTime;
		// Eases out: fast at first, slowing into the item.
		t = 1f - (1f - t) * (1f - t);
		scrollPosition = scrollFrom + (scrollTo - scrollFrom) * t;
	}

	public int Count
	{
		get
		{
			Prune();
			return items.Count;
		}
	}

	// 0 to 1 across the list; setting it stops a scroll under way.
	public float ScrollPosition
	{
		get { return scrollPosition; }
		set
		{
			scrollTarget = null;
			snappedItem = null;
			scrollPosition = Mathf.Clamp01(value);
		}
	}

	// The item the list last came to rest on: the target of the last finished ScrollToItem, else the item
	// nearest the scroll position (null for an empty list).
	public UIListItemContainer SnappedItem
	{
		get
		{
			Prune();
			if (snappedItem != null && items.Contains(snappedItem))
			{
				return snappedItem;
			}
			if (items.Count == 0)
			{
				return null;
			}
			int nearest = Mathf.RoundToInt(scrollPosition * (items.Count - 1));
			return items[Math.Max(0, Math.Min(nearest, items.Count - 1))];
		}
	}

	public void AddItem(UIListItemContainer item)
	{
		InsertItem(item, Count);
	}

	// An object without a UIListItemContainer is given one.
	public void AddItem(GameObject itemGO)
	{
		if (itemGO == null)
		{
			return;
		}
		UIListItemContainer item = itemGO.GetComponent<UIListItemContainer>();
		if (item == null)
		{
			item = itemGO.AddComponent<UIListItemContainer>();
		}
		AddItem(item);
	}

	// Puts the item at position index (at the end when index is past it) under the list.
	public void InsertItem(UIListItemContainer item, int index)
	{
		if (item == null)
		{
			return;
		}
		Prune();
		if (items.Contains(item))
		{
			items.Remove(item);
		}
		index = Math.Max(0, Math.Min(index, items.Count));
		if (item.transform.parent != transform)
		{
			item.transform.parent = transform;
		}
		items.Insert(index, item);
		Reindex();
	}

	public UIListItemContainer GetItem(int index)
	{
		Prune();
		if (index < 0 || index >= items.Count)
		{
			return null;
		}
		return items[index];
	}

	// Empties the list; with destroy the items' objects are destroyed, else they stay where they are.
	public void ClearList(bool destroy)
	{
		foreach (UIListItemContainer item in items)
		{
			if (item == null)
			{
				continue;
			}
			item.Index = -1;
			if (destroy)
			{
				Destroy(item.gameObject);
			}
		}
		items.Clear();
		snappedItem = null;
		scrollTarget = null;
		scrollPosition = 0f;
	}

	// Scrolls to the item over scrollTime seconds (at once for 0); it becomes SnappedItem when the list stops there.
	public void ScrollToItem(int index, float scrollTime)
	{
		UIListItemContainer item = GetItem(index);
		if (item == null)
		{
			return;
		}
		float target = items.Count > 1 ? (float)index / (items.Count - 1) : 0f;
		if (scrollTime <= 0f)
		{
			scrollTarget = null;
			scrollPosition = target;
			snappedItem = item;
			return;
		}
		scrollTarget = item;
		scrollFrom = scrollPosition;
		scrollTo = target;
		this.scrollTime = scrollTime;
		scrollStart = Time.realtimeSinceStartup;
	}

	// Fits the clipping to the camera; nothing is drawn here.
	public void UpdateCamera()
	{
	}

	// Destroyed items leave the list.
	private void Prune()
	{
		if (items.RemoveAll(i => i == null) > 0)
		{
			Reindex();
		}
	}

	private void Reindex()
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].Index = i;
		}
	}
}
