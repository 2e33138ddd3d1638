// Plain stand-in for the analytics, more-games and feedback helper; the addresses are placeholders.
using UnityEngine;

public static class AGameUtils {
	public static void initAnalytics () {
		Debug.Log ("Analytics started");
	}

	public static void moreAppsLink () {
		Application.OpenURL ("https://store.example.com/more-games");
	}

	public static void SendFeedbackMail () {
		Application.OpenURL ("mailto:feedback@example.com");
	}
}
