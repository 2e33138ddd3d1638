using UnityEngine;

/// <summary>
/// Flags and values that the scripts share across scenes.
/// </summary>
public static class GameConstants {
	public static bool isGamePaused;
	public static bool isGameOver;
	public static bool isFireEnabled;
	public static bool isShowingObjective;
	public static bool isSlowMotionBullet;
	public static bool islastBUllet;
	public static bool wasHeadShot;
	public static bool OnReturnFromReStart;
	// The name of the player's object.
	public static string SelectedWeaponName = "Sniper";
	// One-based, while newLevelSelection.current_level is zero-based.
	public static int levelNo = 1;
	public static int totalKills = PlayerPrefs.GetInt ("TotalKills");
	public static int totalCash;
	public static float SelectedWeaponKillPower = 3;
}
