using UnityEngine;

/// <summary>
/// Achievement reports (on the object "GPGinit"), all through Social. Running counts are kept in
/// PlayerPrefs under "ach_" + id.
/// </summary>
public class GPGinit : MonoBehaviour {

	public static void ReportAchivement(float percent, string id){
		Social.ReportProgress(id, percent, delegate(bool success) {
			Debug.Log("Achievement " + id + " " + percent + "% reported: " + success);
		});
	}

	// Adds steps to the achievement's running count, 100 steps completing it.
	public static void incrementQuest(string id, int steps){
		ReportAndCalcAchivementPercent(steps, 100, 0, id);
	}

	// Adds to the running count and reports (count - start) / (target - start) as a percent, 0 to 100.
	public static void ReportAndCalcAchivementPercent(int add, int target, int start, string id){
		int count = PlayerPrefs.GetInt("ach_" + id, 0) + add;
		PlayerPrefs.SetInt("ach_" + id, count);
		float percent = Mathf.Clamp(100f * (count - start) / (target - start), 0f, 100f);
		ReportAchivement(percent, id);
	}
}
