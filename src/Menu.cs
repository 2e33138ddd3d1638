/*
 * Main menu controller. Awake loads three interstitial ads. Start shows the banner and either the
 * return-from-restart ad or the start ad, sets up analytics and, on Android, prepares a native
 * exit dialog. Escape shows the exit ad and that dialog. MenuEvents routes button names to scene
 * loading or helpers.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;
    // Use this for initialization
    void Awake () {
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        MoPubAds.loadAd(MoPubAds._interstitialReturnFromPause, MoPubAds._locReturnFromPause);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
        MoPubAds.showLogs(true);
    }
	// Use this for initialization
	void Start () {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.BOTTOM_CENTER);

        // The flag is cleared after use, so the return ad shows only once per restart.
        if (GameConstants.OnReturnFromReStart)
        {
            MoPubAds.showAd(MoPubAds._interstitialReturnFromPause, MoPubAds._locReturnFromPause);
            GameConstants.OnReturnFromReStart = false;
        }
        else
            MoPubAds.showAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        AGameUtils.initAnalytics();
        if (Application.platform == RuntimePlatform.Android)
        {
            // exitClassObject exists only on Android, which is why Update checks the platform
            // before using it.
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape))
        {
            MoPubAds.showAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);

            if (Application.platform == RuntimePlatform.Android)
            {
                exitClassObject.Call("ShowExitDialog");
            }
        }
	}

    /// <summary>
    /// Matching uses exact, case-sensitive names, and unknown names are ignored.
    /// </summary>
    public void MenuEvents(string event_name) {
        if (event_name == "Play"){
            Debug.Log("Play");
            Application.LoadLevel("LevelSelectionScene");
        }
        else if (event_name == "MoreGames")
        {
            Debug.Log("MoreGames");
            AGameUtils.moreAppsLink();
        }
        else if(event_name == "FeedBack")
        {
            AGameUtils.SendFeedbackMail();
        }


    }
}
