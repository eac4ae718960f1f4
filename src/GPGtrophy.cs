using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement list. Tapping a row whose reward is not yet collected marks it
/// collected and opens its reward.
/// </summary>
public class GPGtrophy : MonoBehaviour {
	public string AchId;
	public int achNum;
	public RawImage AchImg;

	// Row button handler.
	public void collectReward(){
		if(GamePrefs.collectedAchivements[achNum] == 1) return;
		GamePrefs.collectedAchivements[achNum] = 1;
		PlayerPrefsX.SetIntArray("collectedAchivements", GamePrefs.collectedAchivements);
		PlayerPrefs.Save();
		FindObjectOfType<LoadGPGachivements>().PrepareRewardPanel(AchId);
	}
}
