/*
 * Spends gold to raise the level of a SATI, a pet or the earth, and each method returns true only
 * when the upgrade went through. Every path checks a level cap, parses a price string from
 * Mng_Price and compares it with the stored gold. On success it plays a sound, deducts gold
 * through Mng_Wallet, reports the spend to Kochava, raises the level and saves. Too little gold
 * opens a yes/no box wired to OpenGoldChargingPage on curObject; a capped level opens an OK box.
 */
using UnityEngine;

/// <summary>
/// Mng_Upgrade
/// </summary>
public class Mng_Upgrade : MonoBehaviour
{
    static Mng_Upgrade _instance;
    /// <summary>
    /// Found lazily and cached; null when no Mng_Upgrade is in the scene.
    /// </summary>
    public static Mng_Upgrade Instance { get{
            if (_instance == null) {
                _instance =  FindObjectOfType(typeof(Mng_Upgrade)) as Mng_Upgrade;
            }
            return _instance;
        } }

	// Function

	/// <summary>
	/// Upgrade to SATI.
	/// </summary>
	/// <param name="type">SATIのType。</param>
    public bool SATIUpgrade(GameObject curObject, int type)
    {
        bool answer = false;

        // Only the first SATI whose Type matches is handled; if none matches, no sound or box
        // appears and false is returned.
        for (int i = 0; i < GameData.satis.Count; i++) {
            SATI theSati = GameData.satis[i];

            if (theSati.Type.get() == type) {
                // A level below 29 can still rise, so 29 is the highest level reached here.
                if (theSati.Level.get() < 29) {
                    // The price is looked up by list position i, not by type.
                    int price = int.Parse(Mng_Price.SATIPrice(i));
                    if (price <= GameData.userinfo.Gold.get()) {

                        FrequencyFunction.OneShotAudio("Sounds/UI/Main/UpgradeSound");

                        if (Mng_Wallet.Instance != null) {
                            Mng_Wallet.Instance.ConsumeGold(price);
                        }

                        KochavaManager.CheckKochava_SpendGold("SATI Upgrade", price);

                        theSati.Level.Add(1);
                        // Skill level is recomputed with integer division from the new level, e.g.
                        // going from 4 to 5 gives (5+1)/6 = 1, and from 10 to 11 gives 2.
                        theSati.BaseSkillLevel.set((theSati.Level.get() + 1) / 6);
                        GameData.SaveGameData();

                        answer = true;
                    } else {
                        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

                        Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -95f), Localization.instance.Get("noGold"), curObject, "OpenGoldChargingPage", 1);
                    }
                } else {
                    FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
                    Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -95f), Localization.instance.Get("maxLevel"));
                }
                
                // Stops at the first match whatever the outcome.
                break;
            }
        }

        return answer;
    }
	
	/// <summary>
	/// Upgrade to Pet.
	/// </summary>
	/// <returns>The upgrade.</returns>
	/// <param name="index">Index.</param>
	public bool PetUpgrade(GameObject curObject, int index)
	{
		bool answer = false;
		
		Pet pet = GameData.pets[index];
		// Pets stop at level 4; the price depends on both the pet's index and its class.
		if( pet.Level.get() < 4 )
		{
            int theClass = pet.GetClass();
			int price  = int.Parse(Mng_Price.MiniSATIPrice(index, theClass));
			
			if( GameData.userinfo.Gold.get() >= price )
			{
                FrequencyFunction.OneShotAudio("Sounds/UI/Main/UpgradeSound");

                if (Mng_Wallet.Instance != null) {
                    Mng_Wallet.Instance.ConsumeGold(price);
                }

                KochavaManager.CheckKochava_SpendGold("MiniSATI Upgrade", price);

				pet.Level.Add(1);
				GameData.SaveGameData();

				answer = true;
			}
			else
			{
                FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

                Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -105f), Localization.instance.Get("noGold"), curObject, "OpenGoldChargingPage", 1);
			}
		}
		else
		{
            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -105f), Localization.instance.Get("maxLevel"));
		}
		
		return answer;
	}

	/// <summary>
	/// Upgrade to Earth.
	/// </summary>
	/// <returns>The upgrade.</returns>
	public bool EarthUpgrade(GameObject curObject)
	{
		bool answer = false;
		
		int earthLevel = GameData.userinfo.EarthLevel.get();
		if( earthLevel < 29 )
		{
			// The price is read for the current level before the level is raised; the earth stops
			// at 29.
			int price  = int.Parse(Mng_Price.EarthPrice( earthLevel ));
			
			if( price <= GameData.userinfo.Gold.get() )
			{
                FrequencyFunction.OneShotAudio("Sounds/UI/Main/UpgradeSound");

                if (Mng_Wallet.Instance != null) {
                    Mng_Wallet.Instance.ConsumeGold(price);
                }

                KochavaManager.CheckKochava_SpendGold("Earth Upgrade", price);

                GameData.userinfo.EarthLevel.Add(1);
                GameData.SaveGameData();

				answer = true;
			}
			else
			{
                FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

                Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -125f), Localization.instance.Get("noGold"), curObject, "OpenGoldChargingPage", 1);
			}
		}
		else
		{
            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -125f), Localization.instance.Get("maxLevel"));
		}
		
		return answer;
	}
}
