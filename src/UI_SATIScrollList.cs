/*
 * Fills a scroll list with six LIC_SATI items built from a prefab in Awake, scaled for screen
 * height. Init scrolls to the selected type, Refresh refills every item, and GetTutoItem returns
 * the item at index 1.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_SATIScrollList : MonoBehaviour
{
    public UIScrollList ScList_SATI;
    private List<LIC_SATI> lic_Items = new List<LIC_SATI>();

    void Awake()
    {
        Object SATILicPrefab = Resources.Load("Prefabs/ListItem/LIC_SATI", typeof(LIC_SATI));
        MB_Select_SATI script = GameObject.FindObjectOfType(typeof(MB_Select_SATI)) as MB_Select_SATI;

        // Items get indexes 0 to 5. A failed cast skips that index, so the list can hold fewer
        // than six items.
        for (int i = 0; i < 6; i++)
        {
            LIC_SATI obj = Instantiate(SATILicPrefab) as LIC_SATI;
            if (obj != null)
            {
                obj.InfoBoxRefresh(script, i);
                // Only x and y are scaled by the height factor; z keeps the prefab value.
                obj.transform.localScale = new Vector3(obj.transform.localScale.x * ResolutionController.heightRevision, obj.transform.localScale.y * ResolutionController.heightRevision, obj.transform.localScale.z);
				obj.transform.parent = ScList_SATI.transform;
                UIListItemContainer licContainer = obj.GetComponent<UIListItemContainer>();
                ScList_SATI.AddItem(licContainer);
                lic_Items.Add(obj);
            }
        }
    }

    public void Init()
    {
        int selectedType = GameData.GetSelectedSATIType();

		int movePosition = selectedType;
		
		movePosition = selectedType;
		// Types 2 or less scroll to item 1, and higher types scroll to the item of the same
		// number; for example, type 4 scrolls to item 4 and type 0 to item 1.
		if (movePosition <= 2) movePosition = 1;
        if (ScList_SATI.Count > 0)
        {
            ScList_SATI.ScrollToItem(movePosition, 0.0f);
        }
    }

    /// <summary>
    /// Each item is refreshed with a null script and the flag true, whatever script is passed in.
    /// </summary>
    public void Refresh(MonoBehaviour script)
    {
        for (int i = 0; i < lic_Items.Count; i++)
        {
            lic_Items[i].InfoBoxRefresh(null, i, true);
        }
    }

    public GameObject GetTutoItem()
    {
        GameObject muBackGround = null;
        
        // Returns the second item, or null when fewer than two items exist.
        for (int i = 0; i < lic_Items.Count; i++)
        {
            if (i == 1)
            {
                muBackGround = lic_Items[i].gameObject;
                break;
            }
        }

        return muBackGround;
    }

}
