/// <summary>
/// Holds the PlayerPrefs key strings shared across the game for weapon purchases, sound levels,
/// per-mode level unlock counters, purchased extras, coins and settings. Callers read and write
/// through these names instead of repeating literals. The fields are static and not readonly, so
/// reassigning one changes the key for every caller.
/// </summary>
public class MyPlayerPrefs
{
//	constructor
	public MyPlayerPrefs ()
	{
	}

	// weapons parameters
	public static string shotGunPurchased = "shotGunPurchased";
	public static string m4Purchased = "m4Purchased";

	// Sound Fx
	public static string musicValue = "musicValue";
	public static string fxValue = "fxValue";

	// levels
	public static string LevelsUnlocked = "LevelsUnlocked";
	public static string EasyModeLevelsUnlocked = "EasyModeLevelsUnlocked";
	public static string HellModeLevelsUnlocked = "HellModeLevelsUnlocked";

	// In-App Purchases    
	public static string removeAds = "removeAds";
	public static string noReload = "noReload";
	public static string coins = "coins";
	public static string isAutoShoot = "isAutoShoot";
	public static string healthPacks = "healthPacks";
	public static string doubleHealth = "doubleHealth";
	public static string unlimitedHealth = "unlimitedHealth";
	public static string unlimitedGrenades = "unlimitedGrenades";
	public static string infiniteTime = "infiniteTime";
	public static string startTutorial = "startTutorial";
}
