using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen overlay of the mission scene: fadeIn darkens the screen (while the route walks the
/// player), fadeOut clears it again.
/// </summary>
public class faderPanel : MonoBehaviour {
	public static faderPanel _faderpanel;
	public float fadeTime = 0.5f;
	Image overlay;
	float targetAlpha = 0f;

	void Awake () {
		_faderpanel = this;
		overlay = GetComponent<Image>();
	}

	public void fadeIn(){
		targetAlpha = 1f;
	}

	public void fadeOut(){
		targetAlpha = 0f;
	}

	void Update () {
		Color c = overlay.color;
		c.a = Mathf.MoveTowards(c.a, targetAlpha, Time.deltaTime / fadeTime);
		overlay.color = c;
	}
}
