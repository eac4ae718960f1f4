using UnityEngine;

/// <summary>
/// On the mission-select scroll view: moves the row of mission buttons ("Level" + index, built by
/// levelHolder) so the current mission's button sits at the view's centre.
/// </summary>
public class scrollRectScript : MonoBehaviour {
	public RectTransform content;

	public void SelectButton(){
		Transform button = content.Find("Level" + GamePrefs.currentMission);
		content.localPosition = new Vector3(-button.localPosition.x, content.localPosition.y, content.localPosition.z);
	}
}
