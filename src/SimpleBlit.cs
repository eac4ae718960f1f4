/*
 * Draws the camera image through TransitionMaterial and, once a Film method has run, animates the
 * material's _Cutoff from minimum to maximum. It uses unscaled time, so the transition keeps
 * running when Time.timeScale is changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleBlit : MonoBehaviour {
	public Material TransitionMaterial;
    public float minimum = 2;
    public float maximum;

    public float duration = 1.25f;
    private float startTime;
    bool start;
	
	void OnRenderImage (RenderTexture src, RenderTexture dst) {
		if(TransitionMaterial != null)
			Graphics.Blit (src, dst, TransitionMaterial);
	}

	void Update () {
		if(TransitionMaterial && start)
		{
			// Doubling lerper makes _Cutoff reach maximum at half the duration, and Lerp clamps it
			// after that; with FilmStart's duration of 3, the value goes 1 to 0.25 in 1.5 seconds
			// and then holds.
			float lerper = (Time.unscaledTime - startTime) / duration;
			
			TransitionMaterial.SetFloat ("_Cutoff", Mathf.Lerp(minimum, maximum, lerper*2) );
		}
	}

    public void FilmStart()
    {
        duration = 3;
        startTime = Time.unscaledTime;
        minimum = 1;
        maximum = 0.25f;
        // Each Film method needs a "_GamePrefs" object in the scene that has a ScreenManager.
        TransitionMaterial = GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().screenBlit;
        TransitionMaterial.SetFloat("_Cutoff", 1);
        start = true;
    }

    public void FilmStop()
    {
        startTime = Time.unscaledTime;
        minimum = 0;
        maximum = 1;
        duration = 8f;
        TransitionMaterial = GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().dieTransition;
        TransitionMaterial.SetFloat("_Cutoff", 0);
        start = true;
    }

    public void FilmWin()
    {
        startTime = Time.unscaledTime;
        minimum = 0;
        maximum = 1;
        duration = 8f;
        TransitionMaterial = GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().winTransition;
        TransitionMaterial.SetFloat("_Cutoff", 0);
        start = true;
    }
}
