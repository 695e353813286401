using UnityEngine;
using UnityEngine.SocialPlatforms;
using GssAdSdk;

/// <summary>
/// Static state shared by all scenes for the whole run. None of it is saved to PlayerPrefs.
/// </summary>
public class GameConstants : MonoBehaviour
{
    public static string sceneToLoad = "MainMenu";
	public static bool wasInGamePlay = false;
    public static int AdShowTime = 1;
	public static bool isGameOver = false;
	public static int numOfBoxes;
	public static int numOfTotalBoxes;
	public static int numOfDestroyedBoxes;
    public static bool isDestinationReached = false;
    public static int passengersSpawnCount = 0;
    public static int totalPassengers = 4;
    public static bool level4 = true;
    /// <summary>
    /// Gates Level5's plane sequence. Cleared on first use and set back by GameCompleteScript.
    /// </summary>
    public static bool level5 = true;
    public static bool level10 = true;
    public static bool canLookAt = false;

}
