/// <summary>
/// State kept across reloads of the scene: what the next load opens, the chosen mode, level and gun,
/// and the flags of the rewarded video.
/// </summary>
public class GameConstants
{
	public static bool playerDied;
	public static bool nextClicked;
	public static bool PlayLevel;
	public static bool takeToMm;
	public static bool gameJustStarted;
	public static bool doubleCoins;
	public static bool isWatchVideoLevel;
	public static bool isJoystick = false;

	// 0 is the easy (facile) mode, 1 the hell mode.
	public static int modeType = 0;
	// Zero-based inside the mode.
	public static int currentLevel = 0;
	// One-based: 1 rifle, 2 shotgun, 3 M4.
	public static int currentGun = 1;
	// The page of the level list last viewed, from 1.
	public static int lastPageShown = 1;

	// Index of the last level of a mode: levels run 0..TotalLevels.
	public static int TotalLevels = 9;
}
