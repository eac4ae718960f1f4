// Stand-in for the cloud save and sign-in bridge (object "GPGinit"): signs in and out through Social; saves go to PlayerPrefs, there is no cloud.
using UnityEngine;

public class CloudSaver : MonoBehaviour {
	public static CloudSaver cloudsaverinstance;
	public Texture signedInPicture;
	public Texture signedOutPicture;
	public Texture statusPicture;
	public string statusText;

	void Awake () {
		cloudsaverinstance = this;
		ShowStatus();
	}

	public void LoginLogout () {
		if (Social.localUser.authenticated) {
			Social.localUser.SetAuthenticated(false);
			ShowStatus();
		} else {
			Social.localUser.Authenticate(success => ShowStatus());
		}
	}

	void ShowStatus () {
		bool signedIn = Social.localUser.authenticated;
		statusPicture = signedIn ? signedInPicture : signedOutPicture;
		statusText = signedIn ? "Signed in" : "Signed out";
	}

	public static void AutoSaveForAll () {
		GamePrefs.savePrefs();
	}
}
