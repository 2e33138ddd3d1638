// Plain stand-in for the ad service (MoPubAds, MoPubAdPosition): the ids and locations are
// placeholders, and each call prints what it does.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { BOTTOM_CENTER }

/// <summary>
/// Every call here only prints a line; no ad is requested or shown, unlike the real ad service.
/// </summary>
public static class MoPubAds {
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnStartId = "interstitial-start";
	public const string _interstitialReturnFromPause = "interstitial-return";
	public const string _interstitialOnExit = "interstitial-exit";
	public const string _interstitialOnSelectionId = "interstitial-selection";
	public const string _locMainMenuScene = "MainMenu";
	public const string _locReturnFromPause = "ReturnFromPause";
	public const string _locGameExit = "GameExit";
	public const string _locSelectionScene = "LevelSelection";
	static HashSet<string> loaded = new HashSet<string> ();

	public static void loadAd (string adUnitId, string location) {
		loaded.Add (adUnitId);
		Debug.Log ("Ad " + adUnitId + " loaded for " + location);
	}

	// A loaded interstitial shows once.
	public static void showAd (string adUnitId, string location) {
		Debug.Log ("Ad " + adUnitId + (loaded.Remove (adUnitId) ? " shown at " : " not loaded for ") + location);
	}

	public static void initBanner (string adUnitId, MoPubAdPosition position) {
		Debug.Log ("Banner " + adUnitId + " shown at " + position);
	}

	public static void hideBanner (bool hide) {
		Debug.Log (hide ? "Banner hidden" : "Banner shown");
	}

	public static void showLogs (bool show) {
		Debug.Log ("Ad logs " + (show ? "on" : "off"));
	}
}
