/*
 * Holds game-wide settings as scene-name constants and static fields. Menus and loaders read and
 * write them through the class, not through an instance.
 */
using UnityEngine;

public class XPSettings : MonoBehaviour {
	public const string sceneMenuMain		= "MenuChooseBike";
	public const string sceneAd			= "Ad";
	public const string sceneStore			=	"Store";
	public const string sceneGame			= "MenuChooseCourse";

	public const string sceneLoader			= "Loader";

	//ads settings
	public const string unityAdsBoughtID_IOS = "YOUR_UNITY_ADS_GAME_ID";
	public const string unityAdsBoughtFree_IOS = "YOUR_UNITY_ADS_GAME_ID";
		
	public static int PlayerBoostSpeed = 10000;

	public static int	BrakingTorqueMutiplier	=	1;
	
	public static string currentBike = "UVX";
		
	public static float	engineTorque=2200;
	public static float	topSpeed=1000;
	public static float	accelBoost=500;
	public static float NitroTime = 5;
	public static float PlayerNitroReduction = 1.5f;
	public static float PlayerNitroGrowth = 2.0f;


	public static int AISkillLevel = 3;
	
	public static int CurrentCash = 10000;
	
	//prize for levels
	public static int FirstPrize = 10000;
	public static int SecondPrize = 10000;
	public static int ThirdPrize = 10000;

	
	/// <summary>
	/// Menus set this before loading the Loader scene, which XPLoader then loads asynchronously. It
	/// starts as the bike menu.
	/// </summary>
	public static string CurrentLevelToLoad =  "MenuChooseBike";
	public static string LastLevelLoaded = "MenuChooseCourse";

		//UI SETTINGS
		public static bool showFPS = true;

		/// <summary>
		/// This is checked together with the Unlock pref, which XPLoader sets when isPaid, to raise
		/// the game-over payout from score/20 to score/5.
		/// </summary>
		public static bool isBoughtVersion = false;

}
