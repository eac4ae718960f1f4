/*
 * Each enabled instance puts two copies of HUD image prefabs on the "HUD Control" canvas. Every
 * LateUpdate it projects its own position to the screen and shows the target image only in the
 * central half of the view. Off view, the edge image can be clamped 20 pixels inside the border.
 * Unused images are parked at (-100,-100).
 */
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour {
	public Canvas canvas;
	public GameObject TargetObj;
	public Image TargetSprite;
	public Image OffScreenSprite;
	public bool displayOffscreen;
	private Image targetSprite;
	private Image offSprite;
	private Rect centerRect;
	/// <summary>
	/// Read once at creation; 1920x1080 gives (960,540,0).
	/// </summary>
	private Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0) * .5f;
	private Vector3 offScreen = new Vector3(-100,-100,0);

	void OnEnable () {
		canvas = GameObject.Find("HUD Control").GetComponent<Canvas>();
		targetSprite = (Instantiate(TargetSprite, offScreen, Quaternion.Euler(new Vector3(0f ,0f, 0f))) as Image);
		offSprite = (Instantiate(OffScreenSprite, offScreen, Quaternion.Euler(new Vector3(0f ,0f, 0f))) as Image);
		// SetAsFirstSibling draws the copies beneath the canvas's other children.
		targetSprite.rectTransform.parent = canvas.transform;
		targetSprite.rectTransform.SetAsFirstSibling();
		offSprite.rectTransform.parent = canvas.transform;
		offSprite.rectTransform.SetAsFirstSibling();
		// Middle half of the screen: 1920x1080 gives a 960x540 rect at (480,270).
		centerRect.width = Screen.width / 2;
		centerRect.height = Screen.height / 2;
		centerRect.position = new Vector2(screenCenter.x - (centerRect.width / 2), screenCenter.y - (centerRect.height / 2));
	}

	void LateUpdate () {
		PlaceIndicators();
	}

	void PlaceIndicators () {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		// Visible means in front of the camera (z > 0) and strictly inside the screen bounds.
		if(screenPos.z > 0f && screenPos.x < Screen.width && screenPos.x > 0f &&
		   screenPos.y < Screen.height && screenPos.y > 0f) {
			offSprite.rectTransform.position = offScreen;
			if(centerRect.Contains(screenPos)) {
				targetSprite.rectTransform.position = screenPos;
			} else {
				targetSprite.rectTransform.position = offScreen;
			}
		} else {
			if(displayOffscreen) {
				PlaceOffscreen(screenPos);
			}
			targetSprite.rectTransform.position = offScreen;
		}
	}

	void PlaceOffscreen (Vector3 screenpos) {
		// Points behind the camera project mirrored, so negating flips them toward the object's
		// real side.
		if(screenpos.z < 0) {
			screenpos = -screenpos;
		}
		float x = screenpos.x;
		float y = screenpos.y;
		float border = 20;
		float angle = 0;
		// Axes clamp independently, so (2100,-50) on 1920x1080 becomes (1900,20).
		if(screenpos.x > Screen.width)
		{
			angle = 0;
			x = Screen.width - border;
		} 
		if(screenpos.x < 0)
		{
			angle = 0;
			x = border;
		}
		if(screenpos.y > Screen.height)
		{
			angle = 0;
			y = Screen.height - border;
		}
		if(screenpos.y < 0)
		{
			y = border;
		}
		Vector3	pos = new Vector3(x,y,0);
	  	offSprite.rectTransform.position = pos;
		offSprite.rectTransform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}

	/// <summary>
	/// Both sprites are parented to the shared canvas, so they must be destroyed here or they would
	/// remain on the HUD (unless the HUD went first); OnEnable makes new ones.
	/// </summary>
	void OnDisable () {
		if (targetSprite) DestroyImmediate(targetSprite.gameObject);
		if (offSprite) DestroyImmediate(offSprite.gameObject);
	}
}
