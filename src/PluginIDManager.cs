/*
 * Maps the running platform and publisher, read from Mng_Server.Instance.osType and
 * Mng_Server.Instance.company, to the identifiers that the Adbrix and AdColony plugins, the
 * achievement services, in-app billing, app invites and push registration need. Every getter is a
 * nested switch, platform first, then publisher, then the requested enum value for per-item
 * lookups. A local starts as string.Empty, so any combination without a case, including an
 * unlisted platform or publisher, returns an empty string. Nothing is cached, so a change to
 * osType or company shows on the next call. GetStoreItemID reverses GetProductId by calling it
 * once per item. The component is a lazily created singleton that survives scene loads.
 */
using UnityEngine;

/// <summary>
/// The class keeps no per-instance state; its only field is the static instance reference, and
/// every getter depends only on Mng_Server.Instance at the moment of the call.
/// </summary>
public class PluginIDManager : MonoBehaviour
{
	/// <summary>
	/// Written only by the Instance getter; Awake does not touch it, so a PluginIDManager already
	/// placed in a scene is adopted through the scene search the first time Instance is read.
	/// </summary>
	private static PluginIDManager _instance;
	/// <summary>
	/// Resolution order in play mode: return the cached reference, else search the loaded objects
	/// for an existing component, else build a new GameObject and add one.
	/// </summary>
	public static PluginIDManager Instance
	{
		get
		{
			// The isPlaying guard keeps the getter from adding GameObjects to the open scene in
			// the editor outside play mode; there it returns whatever _instance already holds,
			// which may be null, so edit-mode callers must check the result.
			if(Application.isPlaying == true && _instance == null)
			{
				// FindObjectOfType returns the first active loaded PluginIDManager it finds, or
				// null when none is active; an inactive one in the scene is not found and a second
				// object gets created.
				_instance = FindObjectOfType(typeof(PluginIDManager)) as PluginIDManager;
				if(_instance == null)
				{
					GameObject newObj = new GameObject("PluginIDManager");
					// The new GameObject is active, so AddComponent runs Awake on the component at
					// once and it is marked to persist before the getter returns it.
					_instance = newObj.AddComponent(typeof(PluginIDManager)) as PluginIDManager;
				}
			}
            
			// Once set, the cached reference is returned without further checks.
			return _instance;
		}
	}

	/// <summary>
	/// Keeps the owning GameObject alive across scene loads so the cached _instance stays valid;
	/// without it a scene change would destroy the object and the next Instance read would search
	/// or create again.
	/// </summary>
	void Awake()
	{
		// DontDestroyOnLoad only takes effect for root GameObjects or components on them, so this
		// component must sit on a root object.
		DontDestroyOnLoad(this);
	}
    //-----------------------------------------------------------
	#region - Plugin ID
    //-----------------------------------------------------------
	#region Adbrix
    public string GetAdbrixAppKey()
    {
        // Adbrix app key for the current platform and publisher. On Android both
        // CompanyType.Fenrevio and CompanyType.Baidu have a key; on iOS and Amazon only
        // CompanyType.Fenrevio does. Example: osType Amazon with company Baidu enters the Baidu
        // case, which assigns nothing, and returns the initial empty string.
        string sRet = string.Empty;
        // The outer switch picks the platform and the inner one the publisher; Mng_Server.Instance
        // is read anew in each switch, so the result reflects the values at call time.
        switch(Mng_Server.Instance.osType)
        {
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_APP_KEY_ANDROID";
                        break;
                    
                    // CompanyType.Baidu gets its own Android key, separate from the
                    // CompanyType.Fenrevio one.
                    case CompanyType.Baidu:
                        sRet = "ADBRIX_APP_KEY_ANDROID_2";
                        break;
                }
                break;
            
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_APP_KEY_IOS";
                        break;
                    
                    // This case is present but assigns nothing, so the result stays string.Empty;
                    // the other empty Baidu cases in this file behave the same way.
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            // The Amazon branch is a separate platform from Android here, with its own key, even
            // though both builds are Android-based.
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_APP_KEY_AMAZON";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
        }
        
        return sRet;
    }
    
    public string GetAdbrixAppHashKey()
    {
        // Adbrix hash key, paired with GetAdbrixAppKey. Its table has exactly the same shape, so
        // for any platform and publisher the two getters are either both empty or both set; keep
        // them in step when adding a platform or publisher.
        string sRet = string.Empty;
        switch(Mng_Server.Instance.osType)
        {
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_HASH_KEY_ANDROID";
                        break;
                    
                    case CompanyType.Baidu:
                        sRet = "ADBRIX_HASH_KEY_ANDROID_2";
                        break;
                }
                break;
            
            // As with the app key, iOS has a hash key only for CompanyType.Fenrevio.
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_HASH_KEY_IOS";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADBRIX_HASH_KEY_AMAZON";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
        }
        
        return sRet;
    }
    #endregion Adbrix
	#region Adcolony
    /// <summary>
    /// Same platform-then-publisher switch as the Adbrix getters; under CompanyType.Fenrevio each
    /// of the three platforms gets its own app id.
    /// </summary>
    public string GetAdcolonyID()
    {
        // Only Fenrevio has an AdColony app id; every other publisher gets string.Empty, which
        // means the zone lookups return empty too.
        string sRet = string.Empty;
        switch(Mng_Server.Instance.osType)
        {
            // On Android neither publisher shares a value with the Adbrix tables;
            // CompanyType.Baidu here has no AdColony entry even though it has Adbrix keys.
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADCOLONY_APP_ID_ANDROID";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADCOLONY_APP_ID_IOS";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "ADCOLONY_APP_ID_AMAZON";
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
        }
        
        return sRet;
    }
    
    /// <summary>
    /// Returns the AdColony zone for a rewarded ad of the given kind. Only the Fenrevio publisher
    /// has zones; the Baidu branches list Battery and Gem with no value, so every kind there
    /// returns string.Empty, as does any AdcolonyItemID without a case.
    /// </summary>
    public string GetAdcolonyV4VCID(AdcolonyItemID adId)
    {
        // Three switches deep: platform, publisher, then ad kind. Under CompanyType.Fenrevio all
        // four kinds, Battery, Gem, RandomItem and Revival, have a zone on every platform.
        // Example: iOS with Fenrevio and AdcolonyItemID.Gem returns the iOS gem zone, while the
        // same call with company Baidu runs through the empty Gem case and returns string.Empty.
        string sRet = string.Empty;
        switch(Mng_Server.Instance.osType)
        {
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                    // This inner switch sits at case-label indentation but still belongs to the
                    // Fenrevio case; the break after it ends that case.
                    switch(adId)
                    {
                        case AdcolonyItemID.Battery:
                            sRet = "ADCOLONY_ZONE_ANDROID_BATTERY";
                            break;
                        
                        case AdcolonyItemID.Gem:
                            sRet = "ADCOLONY_ZONE_ANDROID_GEM";
                            break;
                        
                        case AdcolonyItemID.RandomItem:
                            sRet = "ADCOLONY_ZONE_ANDROID_RANDOMITEM";
                            break;
                        
                        case AdcolonyItemID.Revival:
                            sRet = "ADCOLONY_ZONE_ANDROID_REVIVAL";
                            break;
                    }
                    
                    break;
                    
                    // RandomItem and Revival have no case under Baidu, so they fall through to the
                    // same empty result as the listed Battery and Gem.
                    case CompanyType.Baidu:
                        switch(adId)
                        {
                            case AdcolonyItemID.Battery:
                                break;
                            
                            case AdcolonyItemID.Gem:
                                break;
                        }
                        
                        break;
                }
                break;
            
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    // The iOS Fenrevio table lists the same four kinds as Android, each with its
                    // own iOS zone.
                    case CompanyType.Fenrevio:
                        switch(adId)
                        {
                            case AdcolonyItemID.Battery:
                                sRet = "ADCOLONY_ZONE_IOS_BATTERY";
                                break;
                            
                            case AdcolonyItemID.Gem:
                                sRet = "ADCOLONY_ZONE_IOS_GEM";
                                break;
                            
                            case AdcolonyItemID.RandomItem:
                                sRet = "ADCOLONY_ZONE_IOS_RANDOMITEM";
                                break;
                            
                            case AdcolonyItemID.Revival:
                                sRet = "ADCOLONY_ZONE_IOS_REVIVAL";
                                break;
                        }
                        
                        break;
                    
                    case CompanyType.Baidu:
                        switch(adId)
                        {
                            case AdcolonyItemID.Battery:
                                break;
                            
                            case AdcolonyItemID.Gem:
                                break;
                        }
                        
                        break;
                }
                break;
            
            // Amazon gets its own zone per kind rather than reusing the Android zones.
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        switch(adId)
                        {
                            case AdcolonyItemID.Battery:
                                sRet = "ADCOLONY_ZONE_AMAZON_BATTERY";
                                break;
                            
                            case AdcolonyItemID.Gem:
                                sRet = "ADCOLONY_ZONE_AMAZON_GEM";
                                break;
                            
                            case AdcolonyItemID.RandomItem:
                                sRet = "ADCOLONY_ZONE_AMAZON_RANDOMITEM";
                                break;
                            
                            case AdcolonyItemID.Revival:
                                sRet = "ADCOLONY_ZONE_AMAZON_REVIVAL";
                                break;
                        }
                        
                        break;
                    
                    case CompanyType.Baidu:
                        switch(adId)
                        {
                            case AdcolonyItemID.Battery:
                                break;
                            
                            case AdcolonyItemID.Gem:
                                break;
                        }
                        
                        break;
                }
                break;
        }
        
        // Any adId value outside the four listed kinds returns string.Empty on every platform.
        return sRet;
    }
    #endregion Adcolony
	#region GameCenter
    /// <summary>
    /// Returns the achievement identifier for the running platform's achievement service: Google
    /// Play Games names on Android, Game Center style names on iOS and the same names on Amazon.
    /// Only the Fenrevio publisher has entries; any other publisher or unlisted achievement returns
    /// string.Empty, and callers should treat that as "no achievement to report".
    /// </summary>
    public string GetGameCenterProductID(GameCenterProductID gcId)
    {
        // Nineteen achievements are listed per platform. The Android table returns Play Games ids
        // whose suffixes run 01 to 19 in case order. The iOS and Amazon tables are identical to
        // each other, so an edit to one must be copied to the other.
        string sRet = string.Empty;
        switch(Mng_Server.Instance.osType)
        {
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                    // Like the AdColony zones, this inner switch sits at case-label indentation
                    // but belongs to the Fenrevio case.
                    switch(gcId)
                    {
                        case GameCenterProductID.Island_Escape:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_01";
                            break;
                        
                        case GameCenterProductID.Go_with_the_Floe:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_02";
                            break;
                            
                        case GameCenterProductID.Work_of_Art:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_03";
                            break;
                            
                        case GameCenterProductID.Iced:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_04";
                            break;
                            
                        case GameCenterProductID.Combination_Lock:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_05";
                            break;
                            
                        case GameCenterProductID.Combination_Circuit:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_06";
                            break;
                            
                        case GameCenterProductID.Starry_Night:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_07";
                            break;
                            
                        case GameCenterProductID.Bossy:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_08";
                            break;
                            
                        case GameCenterProductID.Medal_of_Service:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_09";
                            break;
                            
                        case GameCenterProductID.Medal_of_Valor:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_10";
                            break;
                            
                        case GameCenterProductID.Medal_of_Honor:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_11";
                            break;
                            
                        case GameCenterProductID.Antique_Collector:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_12";
                            break;
                            
                        case GameCenterProductID.Bonjour:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_13";
                            break;
                            
                        case GameCenterProductID.Mod_Squad:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_14";
                            break;
                            
                        case GameCenterProductID.Cat_Crazy:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_15";
                            break;
                            
                        case GameCenterProductID.Juice_Box_Hero:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_16";
                            break;
                            
                        case GameCenterProductID.Mini_Master :
                            sRet = "PLAY_GAMES_ACHIEVEMENT_17";
                            break;
                            
                        case GameCenterProductID.Spotter:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_18";
                            break;
                            
                        case GameCenterProductID.Cubist:
                            sRet = "PLAY_GAMES_ACHIEVEMENT_19";
                            break;

                    }
                    
                    break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            // iOS and Amazon use the short achievementNN form rather than the Play Games ids.
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        switch(gcId)
                        {
                            case GameCenterProductID.Island_Escape:
                                sRet = "achievement01";
                                break;
                            
                            case GameCenterProductID.Go_with_the_Floe:
                                sRet = "achievement02";
                                break;
                                
                            case GameCenterProductID.Work_of_Art:
                                sRet = "achievement03";
                                break;
                                
                            case GameCenterProductID.Iced:
                                sRet = "achievement04";
                                break;
                                
                            case GameCenterProductID.Combination_Lock:
                                sRet = "achievement05";
                                break;
                                
                            case GameCenterProductID.Combination_Circuit:
                                sRet = "achievement06";
                                break;
                                
                            case GameCenterProductID.Starry_Night:
                                sRet = "achievement07";
                                break;
                                
                            case GameCenterProductID.Bossy:
                                sRet = "achievement08";
                                break;
                                
                            case GameCenterProductID.Medal_of_Service:
                                sRet = "achievement09";
                                break;
                                
                            case GameCenterProductID.Medal_of_Valor:
                                sRet = "achievement11";
                                break;
                                
                            case GameCenterProductID.Medal_of_Honor:
                                sRet = "achievement10";
                                break;
                                
                            case GameCenterProductID.Antique_Collector:
                                sRet = "achievement12";
                                break;
                                
                            case GameCenterProductID.Bonjour:
                                sRet = "achievement13";
                                break;
                                
                            case GameCenterProductID.Mod_Squad:
                                sRet = "achievement14";
                                break;
                                
                            case GameCenterProductID.Cat_Crazy:
                                sRet = "achievement15";
                                break;
                                
                            case GameCenterProductID.Juice_Box_Hero:
                                sRet = "achievement16";
                                break;
                                
                            case GameCenterProductID.Mini_Master :
                                sRet = "achievement17";
                                break;
                                
                            case GameCenterProductID.Spotter:
                                sRet = "achievement18";
                                break;
                                
                            case GameCenterProductID.Cubist:
                                sRet = "achievement19";
                                break;
                                 
                        }
                        
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
            
            // Amazon reuses the iOS strings exactly, not the Android ones.
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        switch(gcId)
                        {
                            case GameCenterProductID.Island_Escape:
                                sRet = "achievement01";
                                break;
                            
                            case GameCenterProductID.Go_with_the_Floe:
                                sRet = "achievement02";
                                break;
                                
                            case GameCenterProductID.Work_of_Art:
                                sRet = "achievement03";
                                break;
                                
                            case GameCenterProductID.Iced:
                                sRet = "achievement04";
                                break;
                                
                            case GameCenterProductID.Combination_Lock:
                                sRet = "achievement05";
                                break;
                                
                            case GameCenterProductID.Combination_Circuit:
                                sRet = "achievement06";
                                break;
                                
                            case GameCenterProductID.Starry_Night:
                                sRet = "achievement07";
                                break;
                                
                            case GameCenterProductID.Bossy:
                                sRet = "achievement08";
                                break;
                                
                            case GameCenterProductID.Medal_of_Service:
                                sRet = "achievement09";
                                break;
                                
                            case GameCenterProductID.Medal_of_Valor:
                                sRet = "achievement11";
                                break;
                                
                            case GameCenterProductID.Medal_of_Honor:
                                sRet = "achievement10";
                                break;
                                
                            case GameCenterProductID.Antique_Collector:
                                sRet = "achievement12";
                                break;
                                
                            case GameCenterProductID.Bonjour:
                                sRet = "achievement13";
                                break;
                                
                            case GameCenterProductID.Mod_Squad:
                                sRet = "achievement14";
                                break;
                                
                            case GameCenterProductID.Cat_Crazy:
                                sRet = "achievement15";
                                break;
                                
                            case GameCenterProductID.Juice_Box_Hero:
                                sRet = "achievement16";
                                break;
                                
                            case GameCenterProductID.Mini_Master :
                                sRet = "achievement17";
                                break;
                                
                            case GameCenterProductID.Spotter:
                                sRet = "achievement18";
                                break;
                                
                            case GameCenterProductID.Cubist:
                                sRet = "achievement19";
                                break;
                                 
                        }
                        
                        break;
                    
                    case CompanyType.Baidu:
                        break;
                }
                break;
        }
        
        // A gcId without a case under the active publisher and platform returns string.Empty.
        return sRet;
    }
    #endregion GameCenter
    #region BillingSystem
    /// <summary>
    /// Store product id for a StoreItemID on the current platform and publisher. Under
    /// CompanyType.Fenrevio the same ids are used on Android, iOS and Amazon. CompanyType.Baidu has
    /// real ids only on iOS; its Android and Amazon cases assign string.Empty to every item.
    /// StoreItemID.None maps to the literal "none" where a None case exists (Fenrevio on all
    /// platforms and Baidu on iOS); elsewhere None returns string.Empty.
    /// </summary>
    public string GetProductId(StoreItemID sID)
	{
		string sRet = string.Empty;
		// Same platform, publisher and item nesting as the other getters.
		switch(Mng_Server.Instance.osType)
		{
			case OSType.Android:
				switch(Mng_Server.Instance.company)
				{
					case CompanyType.Fenrevio:
						// Adding a StoreItemID needs a case in each publisher table that should
						// sell it and a matching branch in GetStoreItemID, which does not walk the
						// enum itself.
						switch(sID)
						{
							// Returns a fixed non-empty marker for None instead of string.Empty.
							case StoreItemID.None :
								sRet = "none";
								break;
							
							case StoreItemID.TestGem10:
								sRet = "com.fenrevio.fruitattacks.gemseedhandful";
								break;
								
							case StoreItemID.TestGem60:
								sRet = "com.fenrevio.fruitattacks.gemseedjar";
								break;
								
							case StoreItemID.TestGem120:
								sRet = "com.fenrevio.fruitattacks.gemseedbox";
								break;
								
							case StoreItemID.TestGem240:
								sRet = "com.fenrevio.fruitattacks.gemseedcache";
								break;
								
							case StoreItemID.TestGem600:
								sRet = "com.fenrevio.fruitattacks.gemseedhoard";
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								// The jampack suffixes do not follow enum order: SATI4 has no
								// suffix, SATI5 and SATI6 take 2 and 3, and Gold takes 6, so look
								// ids up by case, not by position.
								sRet = "com.fenrevio.fruitattacks.jampack";
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = "com.fenrevio.fruitattacks.jampack6";
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = "com.fenrevio.fruitattacks.jampack2";
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = "com.fenrevio.fruitattacks.jampack3";
								break;
								
							// SpecialPurchase is the last item listed here and the last one
							// GetStoreItemID tests.
							case StoreItemID.SpecialPurchase:
								sRet = "com.fenrevio.fruitattacks.flashsale";
								break;
						}
						
						break;
						
					// Each case assigns string.Empty, so the result is the same as if these cases
					// were missing.
					case CompanyType.Baidu:
						switch(sID)
						{
							case StoreItemID.TestGem10:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem60:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem120:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem240:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem600:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								sRet = string.Empty;
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = string.Empty;
								break;
								
							case StoreItemID.SpecialPurchase:
								sRet = string.Empty;
								break;
						}
						
						break;
				}
				break;
				
			// The iOS Fenrevio table is identical to the Android one; only the Baidu table differs
			// between these platforms.
			case OSType.iOS:
				switch(Mng_Server.Instance.company)
				{
					case CompanyType.Fenrevio:
						switch(sID)
						{
							case StoreItemID.None :
								sRet = "none";
								break;
							
							case StoreItemID.TestGem10:
								sRet = "com.fenrevio.fruitattacks.gemseedhandful";
								break;
								
							case StoreItemID.TestGem60:
								sRet = "com.fenrevio.fruitattacks.gemseedjar";
								break;
								
							case StoreItemID.TestGem120:
								sRet = "com.fenrevio.fruitattacks.gemseedbox";
								break;
								
							case StoreItemID.TestGem240:
								sRet = "com.fenrevio.fruitattacks.gemseedcache";
								break;
								
							case StoreItemID.TestGem600:
								sRet = "com.fenrevio.fruitattacks.gemseedhoard";
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								sRet = "com.fenrevio.fruitattacks.jampack";
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = "com.fenrevio.fruitattacks.jampack6";
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = "com.fenrevio.fruitattacks.jampack2";
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = "com.fenrevio.fruitattacks.jampack3";
								break;
								
							case StoreItemID.SpecialPurchase:
								sRet = "com.fenrevio.fruitattacks.flashsale";
								break;
						}
						
						break;
						
					// The only place where CompanyType.Baidu has real product ids; they mirror the
					// Fenrevio ids with a different prefix.
					case CompanyType.Baidu:
						switch(sID)
						{
							case StoreItemID.None :
								sRet = "none";
								break;
							
							case StoreItemID.TestGem10:
								sRet = "com.baidu.fruitattacks.gemseedhandful";
								break;
								
							case StoreItemID.TestGem60:
								sRet = "com.baidu.fruitattacks.gemseedjar";
								break;
								
							case StoreItemID.TestGem120:
								sRet = "com.baidu.fruitattacks.gemseedbox";
								break;
								
							case StoreItemID.TestGem240:
								sRet = "com.baidu.fruitattacks.gemseedcache";
								break;
								
							case StoreItemID.TestGem600:
								sRet = "com.baidu.fruitattacks.gemseedhoard";
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								sRet = "com.baidu.fruitattacks.jampack";
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = "com.baidu.fruitattacks.jampack6";
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = "com.baidu.fruitattacks.jampack2";
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = "com.baidu.fruitattacks.jampack3";
								break;
								
							case StoreItemID.SpecialPurchase:
								sRet = "com.baidu.fruitattacks.flashsale";
								break;
						}
						
						break;
				}
				break;
				
			// Amazon's Fenrevio table again matches Android and iOS exactly.
			case OSType.Amazon:
			    switch(Mng_Server.Instance.company)
				{
					case CompanyType.Fenrevio:
						switch(sID)
						{
							case StoreItemID.None :
								sRet = "none";
								break;
							
							case StoreItemID.TestGem10:
								sRet = "com.fenrevio.fruitattacks.gemseedhandful";
								break;
								
							case StoreItemID.TestGem60:
								sRet = "com.fenrevio.fruitattacks.gemseedjar";
								break;
								
							case StoreItemID.TestGem120:
								sRet = "com.fenrevio.fruitattacks.gemseedbox";
								break;
								
							case StoreItemID.TestGem240:
								sRet = "com.fenrevio.fruitattacks.gemseedcache";
								break;
								
							case StoreItemID.TestGem600:
								sRet = "com.fenrevio.fruitattacks.gemseedhoard";
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								sRet = "com.fenrevio.fruitattacks.jampack";
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = "com.fenrevio.fruitattacks.jampack6";
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = "com.fenrevio.fruitattacks.jampack2";
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = "com.fenrevio.fruitattacks.jampack3";
								break;
								
							case StoreItemID.SpecialPurchase:
								sRet = "com.fenrevio.fruitattacks.flashsale";
								break;
						}
						
						break;
						
					// Like Baidu on Android, every item here yields string.Empty, and None has no
					// case.
					case CompanyType.Baidu:
						switch(sID)
						{
							case StoreItemID.TestGem10:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem60:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem120:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem240:
								sRet = string.Empty;
								break;
								
							case StoreItemID.TestGem600:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI4:
								sRet = string.Empty;
							    break;
								
							case StoreItemID.LimitedPackage_Gold:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI5:
								sRet = string.Empty;
								break;
								
							case StoreItemID.LimitedPackage_SATI6:
								sRet = string.Empty;
								break;
								
							case StoreItemID.SpecialPurchase:
								sRet = string.Empty;
								break;
						}
						
						break;
				}
				break;
		}
		
		// An item or platform with no case returns the initial string.Empty.
		return sRet;
	}
	
	/// <summary>
	/// Reverse of GetProductId: tests ProductId against the id of each sellable item in a fixed
	/// order, recomputing each id with the current platform and publisher, and returns the first
	/// match. Matching is exact, case-sensitive string equality. A value that matches no item,
	/// including null or the "none" id, returns StoreItemID.None. Example: on Android with
	/// Fenrevio, the gem-jar id fails the test against TestGem10's id and matches TestGem60's.
	/// </summary>
	public StoreItemID GetStoreItemID(string ProductId)
	{
		// None is the default and is not tested, so it is returned both for the none id and for
		// anything unrecognised.
		StoreItemID sRet = StoreItemID.None;
		// Each branch calls GetProductId again, so a product id that matches nothing costs ten
		// GetProductId calls.
		if(ProductId == GetProductId(StoreItemID.TestGem10))
		{
			sRet = StoreItemID.TestGem10;
		}
		else if(ProductId == GetProductId(StoreItemID.TestGem60))
		{
			sRet = StoreItemID.TestGem60;
		}
		else if(ProductId == GetProductId(StoreItemID.TestGem120))
		{
			sRet = StoreItemID.TestGem120;
		}
		else if(ProductId == GetProductId(StoreItemID.TestGem240))
		{
			sRet = StoreItemID.TestGem240;
		}
		else if(ProductId == GetProductId(StoreItemID.TestGem600))
		{
			sRet = StoreItemID.TestGem600;
		}
		else if(ProductId == GetProductId(StoreItemID.LimitedPackage_SATI4))
		{
			sRet = StoreItemID.LimitedPackage_SATI4;
		}
		else if(ProductId == GetProductId(StoreItemID.LimitedPackage_Gold))
		{
			sRet = StoreItemID.LimitedPackage_Gold;
		}
		else if(ProductId == GetProductId(StoreItemID.LimitedPackage_SATI5))
		{
			sRet = StoreItemID.LimitedPackage_SATI5;
		}
		else if(ProductId == GetProductId(StoreItemID.LimitedPackage_SATI6))
		{
			sRet = StoreItemID.LimitedPackage_SATI6;
		}
		else if(ProductId == GetProductId(StoreItemID.SpecialPurchase))
		{
			// SpecialPurchase is tested last, so it is reached only after the nine other ids have
			// failed.
			sRet = StoreItemID.SpecialPurchase;
		}
		
		// The result depends on the publisher and platform at call time, so an id from one
		// publisher's store does not match while another publisher is active.
		return sRet;
	}
    #endregion BillingSystem
	#region AppInvite
    public string GetAppStoreLink()
    {
        // Store page link for the current platform, set only for CompanyType.Fenrevio: web links
        // on Android and iOS, and an Amazon app-store scheme link on Amazon. The Baidu cases
        // assign string.Empty explicitly, the same result as having no case, so callers should
        // treat an empty string as no link.
        string sRet = string.Empty;
        // The platform switch decides the link form, since the Amazon link uses a scheme the
        // Amazon store app handles rather than a web address.
        switch(Mng_Server.Instance.osType)
        {
            case OSType.Android:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "https://fruitattacks.example/android";
                        break;
                    
                    case CompanyType.Baidu:
                        sRet = string.Empty;
                        break;
                }
                break;
            
            case OSType.iOS:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "https://fruitattacks.example/ios";
                        break;
                    
                    case CompanyType.Baidu:
                        sRet = string.Empty;
                        break;
                }
                break;
            
            // Amazon uses its own app package rather than the Android link.
            case OSType.Amazon:
                switch(Mng_Server.Instance.company)
                {
                    case CompanyType.Fenrevio:
                        sRet = "amzn://apps/android?p=com.fenrevio.fruitattacks.amazon";
                        break;
                    
                    case CompanyType.Baidu:
                        sRet = string.Empty;
                        break;
                }
                break;
        }
        
        return sRet;
    }
    #endregion AppInvite
	#region Push Notification
    /// <summary>
    /// Push sender id for the current publisher only; the running platform is not consulted, so
    /// every platform gets the same value. Any publisher but Fenrevio returns string.Empty.
    /// </summary>
    public string GetSenderID()
    {
		// This getter uses one level of switch, on company only; to vary the sender id by platform
		// it would need an osType switch like the other getters.
		string sRet = string.Empty;
		// Only one company case is listed, so the switch returns a value for CompanyType.Fenrevio
		// alone.
		switch(Mng_Server.Instance.company)
		{
			case CompanyType.Fenrevio:
				sRet = "PUSH_SENDER_ID";
				break;
		}
		
		return sRet;
    }
	#endregion Push Notification
    #endregion Plugin ID
    //-----------------------------------------------------------
}
