// Stand-in for the phone's ads and analytics bridge (object "Ads"): events go to the log; a reward video plays only when one is available.
using UnityEngine;

public class androidCall : MonoBehaviour {
	public static bool testversion;
	// Whether a reward video is loaded and can be shown (none is, unless a test sets it).
	public static bool imaRewardVideo;

	public static void flurryMap (string eventMap) {
		Debug.Log("Analytics event: " + eventMap);
	}

	public static void callAdvertismentString (string eventName) {
		Debug.Log("Ad event: " + eventName);
	}

	// Plays the available video, then rewards as the ad SDK's callback does: from the home screen
	// through the "Canvas" levelHolder (the save-me offer revives before it asks for the video).
	public void showVideoForBroji (bool home, string place) {
		if (!imaRewardVideo) return;
		Debug.Log("Reward video watched: " + place);
		if (home) GameObject.Find("Canvas").GetComponent<levelHolder>().rewardForVideo();
	}
}
