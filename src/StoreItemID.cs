/// <summary>
/// Platform the build runs on (Mng_Server.osType). Android is 0, the default; Google is the same build.
/// </summary>
public enum OSType
{
	Android = 0,
	iOS,
	Amazon,
	Google = Android,
}

/// <summary>
/// Publisher of the build (Mng_Server.company); selects the plug-in ids.
/// </summary>
public enum CompanyType
{
	Fenrevio = 0,
	Baidu,
}

/// <summary>
/// In-app products.
/// </summary>
public enum StoreItemID
{
	None = 0,
	TestGem10,
	TestGem60,
	TestGem120,
	TestGem240,
	TestGem600,
	LimitedPackage_SATI4,
	LimitedPackage_Gold,
	LimitedPackage_SATI5,
	LimitedPackage_SATI6,
	SpecialPurchase,
}

/// <summary>
/// Achievements of the platform achievement service.
/// </summary>
public enum GameCenterProductID
{
	Island_Escape = 0,
	Go_with_the_Floe,
	Work_of_Art,
	Iced,
	Combination_Lock,
	Combination_Circuit,
	Starry_Night,
	Bossy,
	Medal_of_Service,
	Medal_of_Valor,
	Medal_of_Honor,
	Antique_Collector,
	Bonjour,
	Mod_Squad,
	Cat_Crazy,
	Juice_Box_Hero,
	Mini_Master,
	Spotter,
	Cubist,
}

/// <summary>
/// Rewarded video zones.
/// </summary>
public enum AdcolonyItemID
{
	None = 0,
	RandomItem,
	Battery,
	Gem,
	Revival,
}
