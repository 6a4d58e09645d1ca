/*
 * Grants ad rewards (battery, gems), keeps reward expiry times in PlayerPrefs, shows clear and cat
 * reward popups, and credits limited package contents. An ad reward call writes an expiry
 * timestamp through SaveTimePlayerprefs, credits the wallet or fatigability, reports to
 * KochavaManager, saves GameData and then opens a message box. Timestamps are server time in
 * yyyyMMddHHmmss form, stored as a one-entry JSON object under the same key, and
 * LoadTimePlayerprefs reads them back. The static _instance and the RewardBoxFlag field are the
 * state shared between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class Mng_Reward : MonoBehaviour
    {
        #region FIELDS

        /// <summary>
        /// Lazily resolved with FindObjectOfType on first access; stays null if no Mng_Reward
        /// exists in the scene.
        /// </summary>
        public static Mng_Reward Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(Mng_Reward)) as Mng_Reward;
                }
 
                return _instance;
            }
        }
        private static Mng_Reward _instance;

        /// <summary>
        /// While true, GetActClearReward does nothing; only SetRewardBoxFlag resets it.
        /// </summary>
        bool RewardBoxFlag = false;

        #endregion FIELDS

        #region METHODS

        // Use this for initialization
		void Start ()
		{
			ResolutionController resolCon = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
			if(resolCon != null)
			{
				transform.parent = resolCon.transform;
				transform.localScale = Vector3.one;	
			}

			// Keeps whichever object Instance resolves to and destroys every other one, so this
			// object can destroy itself if another was found first.
			Mng_Reward[] Tutorial = FindObjectsOfType(typeof(Mng_Reward)) as Mng_Reward[];
			if(Tutorial != null && Tutorial.Length > 1)
			{
				for(int i = 0; i < Tutorial.Length; i++)
				{
					if(Tutorial[i] != Instance)
					{
						// 이미 보상 매니저가 하나 있어서 복제된 보상 매니저는 파괴
						Destroy(Tutorial[i].gameObject);
					}
				}
			}
		}
        
        #region FREE_BATTERY

        public void AdcolonyFreeBattery ()
        {
            // Stores an expiry 1800 seconds (30 minutes) after the current server time.
            SaveTimePlayerprefs("AdcolonyOpenTime1", 1800.0f);
            if(Mng_Fatigability.Instance != null)  Mng_Fatigability.Instance.ChargedFatigability(1);
            KochavaManager.CheckKochava_GetBattery("Ads", 1);
            GameData.SaveGameData();
            // 팝업 알림
            if(Mng_MessageBox.instance != null)  Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0.0f, 0.0f, -115.0f), string.Format(Localization.instance.Get("GetFreeBatteryMsg"), 1));
        }

        #endregion FREE_BATTERY

        #region FREE_GEM

        public void ShowFreeGemDelay(bool IsShowGetMessage)
        {
            // Runs as a coroutine on this MonoBehaviour, so it is dropped if this object is
            // destroyed or disabled before the half second ends.
            StartCoroutine(DelayShow(IsShowGetMessage));
        }

        private IEnumerator DelayShow(bool IsShowGetMessage)
        {
            yield return new WaitForSeconds(0.5f);
            AdcolonyFreeGem(IsShowGetMessage);
        }
        
        public void AdcolonyFreeGem(bool IsShowGetMessage)
        {
			// 3600 * 24 = 86400 seconds, so the expiry is one day from now.
			SaveTimePlayerprefs("AdcolonyOpenTime", 3600.0f*24.0f);
			if(Mng_Wallet.Instance != null)  Mng_Wallet.Instance.GetCash(1, true);
            KochavaManager.CheckKochava_GetCash("Ads", 1);
            // Refreshes an open purchase dialog if there is one; otherwise it only refreshes the
            // wallet's cash display.
            MessageBox_Select box_select = FindObjectOfType(typeof(MessageBox_Select)) as MessageBox_Select;
            if(box_select != null) box_select.PurchaseRefresh();
            else if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.RenewCash(null);
            GameData.SaveGameData();
            // 팝업 알림
            if(IsShowGetMessage && Mng_MessageBox.instance != null)  Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0.0f, 0.0f, -115.0f), string.Format(Localization.instance.Get("GetFreeGemMsg"), 1));
        }
        
        /// <summary>
        /// Does nothing when the key is missing or empty. Once at least one day has passed since
        /// the stored time, it stores a new time 60 * 24 = 1440 seconds after now.
        /// </summary>
        public void ConnectionReward_12H()
        {
            if(!string.IsNullOrEmpty(PlayerPrefs.GetString("ConnectionReward_12", string.Empty)))
            {
                DateTime nowTime = GameData.GetCurrentServerTime();
                DateTime prefsTime = LoadTimePlayerprefs("ConnectionReward_12");
                double passedTime = (nowTime - prefsTime).TotalDays;
                if(passedTime >= 1.0f)
                {
                    SaveTimePlayerprefs("ConnectionReward_12", 1.0f*60.0f*24.0f);
                }
            }
        }
        
        /// <summary>
        /// Same steps as ConnectionReward_12H, under its own key.
        /// </summary>
        public void ConnectionReward_18H()
        {
            if(!string.IsNullOrEmpty(PlayerPrefs.GetString("ConnectionReward_18", string.Empty)))
            {
                DateTime nowTime = GameData.GetCurrentServerTime();
                DateTime prefsTime = LoadTimePlayerprefs("ConnectionReward_18");
                double passedTime = (nowTime - prefsTime).TotalDays;
                if(passedTime >= 1.0f)
                {
					SaveTimePlayerprefs("ConnectionReward_18", 1.0f*60.0f*24.0f);
                }
            }
        }
        
        #endregion FREE_GEM

        #region OTHER_FUNCTION

        public void SaveTimePlayerprefs (string key, float addSecond)
        {
            // GetCurrentServerTime is called separately for the log and the stored value, so the
            // two can differ slightly.
            FADebug.Log(GameData.GetCurrentServerTime().AddSeconds(addSecond).ToString("yyyyMMddHHmmss"));
            Hashtable Param = new Hashtable();  // 보낼 인자값을 담을 해시테이블 머시기. 
            // For example, key "AdcolonyOpenTime" with 86400 stores {"AdcolonyOpenTime":"<now plus
            // one day as yyyyMMddHHmmss>"}.
            Param[key] = GameData.GetCurrentServerTime().AddSeconds(addSecond).ToString("yyyyMMddHHmmss");
            string JsonString = Procurios.Public.JSON.JsonEncode(Param);  // Hashtable을 Json Serialize
            FADebug.Log(JsonString);
            PlayerPrefs.SetString(key, JsonString);
        }

        public System.DateTime LoadTimePlayerprefs (string key)
        {
			// A missing key decodes from an empty string; if that or malformed JSON does not yield
			// a Hashtable, the method falls back to the current server time.
			Hashtable Param = Procurios.Public.JSON.JsonDecode(PlayerPrefs.GetString(key, string.Empty)) as Hashtable; // Json to Hashtable
            if(Param != null && Param[key] != null)
			{
	        	// ParseExact throws if the stored string does not match yyyyMMddHHmmss exactly;
	        	// the null provider means the current culture.
	        	return System.DateTime.ParseExact(Param[key].ToString(), "yyyyMMddHHmmss", null);
			}
			return GameData.GetCurrentServerTime();
        }

        public void SetRewardBoxFlag(bool state)
        {
            RewardBoxFlag = state;
        }

        public void GetActClearReward()
        {
            // Makes the clear reward box appear once until SetRewardBoxFlag(false) is called.
            if(RewardBoxFlag)return;
            RewardBoxFlag = true;
            if(Mng_MessageBox.instance != null)
                Mng_MessageBox.instance.CreateMiniBox_ClearReward(new Vector3(0.0f, 0.0f, -100.0f));
        }
        
        public void GetCatReward()
        {
            if(GameData.tutorial.GetCat <= 0)return;
            // Mng_MainTutorial.Instance is dereferenced without a null check.
            if(Mng_MainTutorial.Instance.IsTutorial) return;
            // Defaults to cat index 0 when no value is saved.
            int catIndex = PlayerPrefs.GetInt(CV.furniture.CAT.ToString(), 0);
            // The integer Random.Range excludes its maximum, so downNum is 1 to 99. With
            // CatRewardInfo[catIndex, 3] = 30, the true branch fires for 30 of 99 outcomes.
            int downNum = UnityEngine.Random.Range(1, 100);
            if(Setting.CatRewardFlag && catIndex >=0)
            {
                if(downNum <= CV.CatRewardInfo[catIndex, 3])
                {
                    if(Mng_MessageBox.instance != null)
                        Mng_MessageBox.instance.CreateMessageBox_CatReward(new Vector3(0.0f, 0.0f, -100.0f), catIndex, true);
                }
                else
                {
                    if(Mng_MessageBox.instance != null)
                        Mng_MessageBox.instance.CreateMessageBox_CatReward(new Vector3(0.0f, 0.0f, -100.0f), catIndex, false);
                }
            }
        }

        /// <summary>
        /// Maps satiType 0, 3, 4, 5 to package rows 0 to 3. Any other satiType credits nothing but
        /// still saves, shows the message and refreshes the wallet.
        /// </summary>
        public void GetJamPack(int packageIndex, int satiType)
        {
            int indexNum = -1;
            switch(satiType)
            {
                case 0: indexNum = 0; break;
                case 3: indexNum = 1; break;
                case 4: indexNum = 2; break;
                case 5: indexNum = 3; break;
            }

            if(indexNum >= 0)
            {
                // For example, satiType 4 gives indexNum 2 and the name "Limited Package3".
                string productName = string.Format("Limited Package{0}",(indexNum+1));
                // A positive packageIndex uses variant 0 of the row; otherwise variant 1, which
                // also grants the SATI item when satiType is nonzero.
                if(packageIndex > 0)
                {
                    // In the last dimension, column 0 is cash, column 1 is gold and column 2 is
                    // added to RareCapsuleCupon. The false arguments are passed through to the
                    // wallet as they stand.
                    Mng_Wallet.Instance.GetCash(CV.LimitedPackageItem[indexNum,0,0], false);
                    Mng_Wallet.Instance.GetGold(CV.LimitedPackageItem[indexNum,0,1], 0, false);
                    GameData.items.RareCapsuleCupon.Add(CV.LimitedPackageItem[indexNum,0,2]);
                    KochavaManager.CheckKochava_GetCash(productName, CV.LimitedPackageItem[indexNum,0,0]);
                    KochavaManager.CheckKochava_GetGold(productName, CV.LimitedPackageItem[indexNum,0,1]);
                }
                else
                {
                    Mng_Wallet.Instance.GetCash(CV.LimitedPackageItem[indexNum,1,0], false);
                    Mng_Wallet.Instance.GetGold(CV.LimitedPackageItem[indexNum,1,1], 0, false);
                    GameData.items.RareCapsuleCupon.Add(CV.LimitedPackageItem[indexNum,1,2]);
                    if(satiType != 0)
                    {
                        GameData.GetSATI(satiType);
                        KochavaManager.CheckKochava_GetSATI(productName, satiType);
                        // Main view settings are refreshed only when a SATI item was granted.
                        if(Mng_Main.Instance != null)Mng_Main.Instance.ViewSetting();
                    }
                    KochavaManager.CheckKochava_GetCash(productName, CV.LimitedPackageItem[indexNum,1,0]);
                    KochavaManager.CheckKochava_GetGold(productName, CV.LimitedPackageItem[indexNum,1,1]);
                }
            }

            GameData.SaveGameData();
            // Runs for every satiType, including unmapped ones, after the save.
            if(Mng_BtnFunction.Instance != null)Mng_BtnFunction.Instance.DelayOkayBtn(Localization.instance.Get("UIGetLimitedPackageMsg"), 0.5f);
            if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.RenewGoldCash(null, null);
            
            if(Mng_LoaduserInfo.Instance != null)
                Mng_LoaduserInfo.Instance.CheckMiniSATIOpen();
        }

        #endregion OTHER_FUNCTION

        #endregion Methods
    }
