using System.Linq;
using UnityEngine;

/// <summary>
/// Values shared by the scripts: the per-mode level tables, the play state that GameManager resets at each level
/// start, and what AdsManager downloads for the cross-promotion.
/// </summary>
public class Constants {

	// This game's package, the one AdsManager posts to the promotion server.
	public static string PakageName = "com.example.gtracing.bike";
	public static string CrossPromotionGameUrl;
	public static Sprite MenuAdsSprite;
	public static Sprite SubmenuSprite;
	public static Sprite QuitAdsSprite;

	// Seconds each level allows: 30 levels in mode 0, 15 in the other modes.
	public static int[] timePerLevelGM0 = Enumerable.Repeat(90, 30).ToArray();
	public static int[] timePerLevelGM1 = Enumerable.Repeat(90, 15).ToArray();
	public static int[] timePerLevelGM2 = Enumerable.Repeat(90, 15).ToArray();
	public static int[] timePerLevelGM3 = Enumerable.Repeat(90, 15).ToArray();

	// The index into GameManager.Players of each level's starting vehicle: modes 0, 1 and 3.
	public static int[] startingCarPerLevel = new int[30];
	public static int[] startingCarPerLevel3 = new int[15];
	public static int[] startingCarPerLevelboat = new int[15];

	public static int[] starsPerLevelGM0 = new int[30];
	public static int[] starsPerLevelGM1 = new int[15];
	public static int[] starsPerLevelGM2 = new int[15];
	public static int[] starsPerLevelGM3 = new int[15];

	public static int activePlayer;
	public static float speed;
	public static float GameStartTime;
	public static int gameOverReason;
	public static int scenetoload;
	public static int[] healthStatus = new int[4] { 3, 4, 6, 7 };

	public static bool isParkingComplete;
	public static bool isGameOver;
	public static bool isGamePause;
	public static bool isCameraAnimation;
	public static float steeringInput;
	public static float reverseInput;
	public static bool accelerate;
	public static bool brake;
	public static bool left;
	public static bool right;
	public static bool leftORright;
	public static bool leftSteer;
	public static bool rightSteer;
	public static bool accelPress;
	public static bool brakePress;
	public static float accelInput;
	public static int gearInput;
}
