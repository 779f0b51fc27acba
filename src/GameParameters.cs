using UnityEngine;

/// <summary>
/// Parameters for game can be passed from menu scene to game scene
/// </summary>
public class GameParameters {
	
	public static bool useLevels;
	public static bool useStarsSystem;
	public static bool useScores;


	/// <summary>
	/// Static fields survive scene loads but not an app restart; only PlayerPrefs values persist.
	/// </summary>
	public static int currentLevel;
	public static int scoreCurrent;
	public static int scoreHigh;
}
