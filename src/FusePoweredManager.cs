// Stand-in for the game's Fuse Powered wrapper: there is no Fuse SDK here, so no ad is shown and no purchase is tracked.
using UnityEngine;

public class FusePoweredManager : MonoBehaviour
{
	public static FusePoweredManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FusePoweredManager)) as FusePoweredManager;
			}
			return _instance;
		}
	}
	private static FusePoweredManager _instance = null;

	public void InitializeAd(string zoneId)
	{
	}

	public void TrackingInAppPurchase_IOS(string productId, string transactionId, string receipt)
	{
	}
}
