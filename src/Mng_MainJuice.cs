/*
 * Keeps a pool of juice icon and bottle list items for the main screen under a single surviving
 * instance. Start parents the instance under the ResolutionController and destroys duplicate
 * copies. Discover adds an icon and bottle pair for each fruit once it is unlocked. Get activates
 * a pooled item by name, ReturnObject reparents and hides every item, and ClameAnimation drains
 * two progress bars. The Setting.CreateJuice flags keep a fruit from being added twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_MainJuice : MonoBehaviour {
	/// <summary>
	/// Get clears this flag and ReturnObject sets it, so it shows whether the items have been
	/// handed back since the last Get.
	/// </summary>
	[HideInInspector] public bool returnFlag = false;
	/// <summary>
	/// True from the call to ClameAnimation until the drain reaches zero.
	/// </summary>
	[HideInInspector] public bool AnimFlag = false;

	static Mng_MainJuice s_Instance = null;
	public static Mng_MainJuice Instance 
	{
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Mng_MainJuice)) as Mng_MainJuice;
			}
			
			return s_Instance;
		}
	}

	/// <summary>
	/// Holds items in pairs, icon then bottle, in the order Discover adds them. Their GameObject
	/// names are the lookup keys for Get.
	/// </summary>
	List<UIListItemContainer> Fruits = new List<UIListItemContainer>();

	void Start () 
	{
		// Moves under the ResolutionController, if present, and resets the scale to 1 so the
		// parent's scale is not inherited twice.
		ResolutionController ob = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if(ob != null)
		{
			transform.parent = ob.transform;
			transform.localScale = Vector3.one;
		}

		Mng_MainJuice[] Objs = FindObjectsOfType(typeof(Mng_MainJuice)) as Mng_MainJuice[];
		
		if(Objs != null)
		{
			// When a reloaded scene brings a second copy, a copy that already holds entries is kept
			// and this one is destroyed; otherwise every copy except this one is destroyed.
			if(Objs.Length > 1)
			{
				// Copies are handled in array order, so an empty copy ahead of a populated one is
				// destroyed before this one also goes. For example, [this, empty C, populated B]
				// ends with only B left, and B becomes the instance.
				for(int i = 0; i < Objs.Length; i++)
				{
					if(Objs[i] != this)
					{
						if(Objs[i].Fruits.Count > 0)
						{
							s_Instance = Objs[i];
							Destroy(gameObject);
							return;
						}
						Destroy(Objs[i].gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Creates one icon and one bottle from Resources and points both at the fruit type. It parents
	/// and renames them, adds them to the pool, and leaves them inactive until Get.
	/// </summary>
	void CommonAction (JuiceType type, string name1, string name2)
	{
		UIListItemContainer Og_Juice = Instantiate(Resources.Load("Prefabs/ListItem/Juice/Icon", typeof(UIListItemContainer))) as UIListItemContainer;
		UIListItemContainer Og_Cup = Instantiate(Resources.Load("Prefabs/ListItem/Juice/Bottle", typeof(UIListItemContainer))) as UIListItemContainer;
		
		PackedSprite ps = Og_Juice.GetComponentInChildren<PackedSprite>();
		if(ps != null)
		{
			// The icon's animation index is the JuiceType's integer value.
			ps.PlayAnim((int)type);
		}
		
		MB_Refrigerator Rg = Og_Cup.GetComponentInChildren<MB_Refrigerator>();
		if(Rg != null)
		{
			Rg.SetMyType(type);
			Rg.BottleSetting();
		}
		
		Og_Juice.transform.parent = transform;
		Og_Cup.transform.parent = transform;
		Og_Juice.name = name1;
		Og_Cup.name = name2;
		
		Fruits.Add(Og_Juice);
		Fruits.Add(Og_Cup);
		
		Og_Juice.gameObject.SetActive(false);
		Og_Cup.gameObject.SetActive(false);
	}

    /// <summary>
    /// <para>주스 만들수 있는 조건</para>
    /// <para>일반 도감에서 해당과일을 조우했거나, 적을 처치했을 경우 담을 수 있다.</para>
    /// </summary>
	public void Discover ()
	{
		// A fruit unlocks when its collection entry exists or its kill count is above 0. For
		// example, Apple needs entry 10 or KillAppleCount > 0, and it yields "Apple" and
		// "BigApple". Each flag is set before its items are created, so later calls skip fruits
		// that are already pooled.
		if(Setting.CreateJuice_Apple == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 10) || GameData.userinfo.KillAppleCount.get() > 0)
			{
                Setting.CreateJuice_Apple = true;
                CommonAction(JuiceType.Apple, "Apple", "BigApple");
			}
		}

		if(Setting.CreateJuice_BigApple == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 20) || GameData.userinfo.KillBigAppleCount.get() > 0)
			{
                Setting.CreateJuice_BigApple = true;
                CommonAction(JuiceType.BigApple, "BApple", "BigBApple");
			}
		}

		if(Setting.CreateJuice_Pear == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 30) || GameData.userinfo.KillPearCount.get() > 0)
			{
                Setting.CreateJuice_Pear = true;
                CommonAction(JuiceType.Pear, "Pear", "BigPear");
			}
		}

		if(Setting.CreateJuice_Orange == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 40) || GameData.userinfo.KillOrangeCount.get() > 0)
			{
                Setting.CreateJuice_Orange = true;
                CommonAction(JuiceType.Orange, "Orange", "BigOrange");
			}
		}

		if(Setting.CreateJuice_Banana == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 80) || GameData.userinfo.KillBananaCount.get() > 0)
			{
                Setting.CreateJuice_Banana = true;
                CommonAction(JuiceType.Banana, "Banana", "BigBanana");
			}
		}

		if(Setting.CreateJuice_Strawberry == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 50) || GameData.userinfo.KillStrawberryCount.get() > 0)
			{
                Setting.CreateJuice_Strawberry = true;
                CommonAction(JuiceType.Strawberry, "Strawberry", "BigStrawberry");
			}
		}

		if(Setting.CreateJuice_Pineapple == false)
		{
			if(BookManager.IsExistPetInCollect("Enemies", 60) || GameData.userinfo.KillPineappleCount.get() > 0)
			{
                Setting.CreateJuice_Pineapple = true;
                CommonAction(JuiceType.Pineapple, "Pineapple", "BigPineapple");
			}
		}

		if(Setting.CreateJuice_Watermelon == false)
		{
            if (BookManager.IsExistPetInCollect("Enemies", 70) || GameData.userinfo.KillWatermelonCount.get() > 0)
			{
                Setting.CreateJuice_Watermelon = true;
                CommonAction(JuiceType.Watermelon, "Watermelon", "BigWatermelon");
			}
		}
	}

	/// <summary>
	/// Linear search for the first item with that exact name. It returns null and activates nothing
	/// when no item matches. Each call clears returnFlag.
	/// </summary>
	public UIListItemContainer Get (string name)
	{
		returnFlag = false;

		UIListItemContainer Go = null;
		for(int i=0; i<Fruits.Count; ++i)
		{
			if(Fruits[i].name.Equals(name))
			{
				Go = Fruits[i];
				break;
			}
		}
		
		if(Go != null)
		{
			Go.gameObject.SetActive(true);
		}

		return Go;
	}

	/// <summary>
	/// Every item is moved back under this object because Get callers may have reparented them.
	/// </summary>
	public void ReturnObject ()
	{
		for(int i=0; i<Fruits.Count; ++i)
		{
			Fruits[i].transform.parent = transform;
			Fruits[i].gameObject.SetActive(false);
		}
		returnFlag = true;
	}

	public void ClameAnimation (UIProgressBar Pg_Bar1, UIProgressBar Pg_Bar2)
	{
		AnimFlag = true;
		StartCoroutine(ClameAnimCoroutine(Pg_Bar1, Pg_Bar2));
	}

	/// <summary>
	/// Starts from the first bar's value and sets both bars to it, subtracting 0.05 every 0.02 s. A
	/// start of 1.0 takes about 20 steps, or roughly 0.4 s. The last value written is 0 or slightly
	/// below, and a start of 0 ends after a single step at -0.05.
	/// </summary>
	IEnumerator ClameAnimCoroutine (UIProgressBar Pg_Bar1, UIProgressBar Pg_Bar2) 
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/FruitJuice_sell");
		float startValue = Pg_Bar1.Value;
		while(true)
		{
			startValue -= 0.05f;
			Pg_Bar1.Value = startValue;
			Pg_Bar2.Value = startValue;
			if(startValue <= 0.0f)
			{
				AnimFlag = false;
				break;
			}
			yield return new WaitForSeconds(0.02f);
		}
	}
}
