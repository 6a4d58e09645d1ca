// Stand-in for the game's Amazon wrapper (GameCircle, in-app purchase): there is no Amazon service here, so GameCircle stays disconnected and a purchase fails unpaid.
using UnityEngine;

public class Manager_Amazon : MonoBehaviour
{
	public static Manager_Amazon Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Manager_Amazon)) as Manager_Amazon;
				if (_instance == null)
				{
					GameObject newObj = new GameObject("Manager_Amazon");
					_instance = newObj.AddComponent(typeof(Manager_Amazon)) as Manager_Amazon;
				}
			}
			return _instance;
		}
	}
	private static Manager_Amazon _instance = null;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void InitializeAmazon()
	{
		Debug.Log("Manager_Amazon: GameCircle is not available");
	}

	public bool IsConnected()
	{
		return false;
	}

	public void Connect()
	{
		InitializeAmazon();
	}

	public void UpdateAchievementProgress(string achievementId, int count)
	{
	}

	public void ShowAchievementsOverlay()
	{
	}

	public void InitializeAmazonBilling()
	{
	}

	// 아마존 앱스토어가 없으므로 결제는 실패한다
	public void Purchase(string productId)
	{
		StoreKitXFruitAttacks tmpStore = FindObjectOfType(typeof(StoreKitXFruitAttacks)) as StoreKitXFruitAttacks;
		if (tmpStore != null)
		{
			tmpStore.OnErrorPurchase_ForNotIOS("Amazon Appstore is not available");
		}
	}
}
