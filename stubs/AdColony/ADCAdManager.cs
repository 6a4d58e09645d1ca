// Stand-in for the AdColony plug-in (ADCAdManager): no ad network here, so a zone has a video only when a test makes one available; watching it calls that zone's reward in the game.
using System.Collections.Generic;
using UnityEngine;

public static class ADCAdManager
{
	private static readonly HashSet<string> zonesWithVideo = new HashSet<string>();

	// Test hook: true puts one video in the zone (it is used up when watched), false takes it away.
	public static void SetVideoAvailable(string zoneKey, bool available)
	{
		if (available)
		{
			zonesWithVideo.Add(zoneKey);
		}
		else
		{
			zonesWithVideo.Remove(zoneKey);
		}
	}

	public static bool IsVideoAvailableByZoneKey(string zoneKey)
	{
		return zonesWithVideo.Contains(zoneKey);
	}

	public static void ShowVideoAdByZoneKey(string zoneKey, bool showPrePopup, bool showPostPopup)
	{
		if (!zonesWithVideo.Remove(zoneKey))
		{
			Debug.Log("ADCAdManager: no video in zone " + zoneKey);
			return;
		}

		Debug.Log("ADCAdManager: video watched in zone " + zoneKey);
		switch (zoneKey)
		{
			case "FreeGem":
				if (Mng_Reward.Instance != null)
				{
					Mng_Reward.Instance.AdcolonyFreeGem(true);
				}
				break;
			case "FreeBattery":
				if (Mng_Reward.Instance != null)
				{
					Mng_Reward.Instance.AdcolonyFreeBattery();
				}
				break;
			case "FreeRevival":
				Popup_Revival revival = Object.FindObjectOfType(typeof(Popup_Revival)) as Popup_Revival;
				if (revival != null)
				{
					revival.RevivalByFree();
				}
				break;
			case "FreeRandomItem":
				MessageBox_Advertise advertise = Object.FindObjectOfType(typeof(MessageBox_Advertise)) as MessageBox_Advertise;
				if (advertise != null)
				{
					advertise.Callback_EndMotion();
				}
				break;
		}
	}
}
