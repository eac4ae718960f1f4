/*
 * Drives an options menu. OnEnable switches to music track 2 and copies stored settings into the
 * toggles and slider. The public handlers write each change back to GameSettings or GamePrefs and
 * persist it with PlayerPrefs. ResumeGame picks track 3 or 0 from the music setting and destroys
 * this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsControl : MonoBehaviour {
	public bool inGameMenu;
	public Toggle autoFireButton;
	public Toggle soundButton;
	public Toggle music;
	public GameObject musicSrc;
	public Toggle aliasing;
	public Toggle gore;
	public Toggle Tonemapping;
	public GameObject cameraObj;
	public Slider slider;
	public Text SensitivitText;

	public Toggle debugOb;

	void OnEnable()
	{
		GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(2);
		// Autofire is reloaded from saved prefs, while music, gore and sensitivity come from the
		// in-memory settings.
		GamePrefs._autofire = PlayerPrefsX.GetBool("s_autofire");

		if(GameSettings.inGameMusic == true) {
			// Changing isOn fires the toggle's onValueChanged listeners, so any handler wired to
			// it runs too.
			music.isOn = true;
		} else {
			music.isOn = false;
		}
		slider.value = GamePrefs.Tsensitivity;

		// Gore is only switched on here, never off.
		if(GameSettings.isAdult == true) {
			gore.isOn = true;
		}

		if(GamePrefs._autofire == true) {
			autoFireButton.isOn = true;
		}else {
			autoFireButton.isOn = false;
		}
	}

	public void _DELETEPREFS()
	{
		// Erases every saved preference, including the ones the handlers below write, then quits.
		PlayerPrefs.DeleteAll();
		Application.Quit();
	}
	public void goreF()
	{
		if(gore.isOn == true) { GameSettings.isAdult = true; 
		} else { GameSettings.isAdult = false; } 
		PlayerPrefsX.SetBool("isAdult", GameSettings.isAdult);
	}

	public void _music()
	{
		if(music.isOn == true) { GameSettings.inGameMusic = true; GameObject.Find("musicManager").GetComponent<musicManager>().StartMusic();
		} else { GameSettings.inGameMusic = false; GameObject.Find("musicManager").GetComponent<musicManager>().StopMusic();
		}
		PlayerPrefsX.SetBool("s_musicIsOn", GameSettings.inGameMusic);
	}

	public void changeSensitivity(Slider slider)
	{
		GamePrefs.Tsensitivity = slider.value;
		PlayerPrefs.SetFloat("Tsensitivity", GamePrefs.Tsensitivity);
		GameObject p = GameObject.Find("FPS Camera");
		if(p != null) {
			// The camera's look sensitivity changes immediately only when an "FPS Camera" object
			// exists.
			p.GetComponent<SmoothMouseLook>().sensitivity = slider.value;
		}
		
		Debug.Log("Sensitivity: "+slider.value);
	}
	public void _debug()
	{
		if(debugOb.isOn == true)
		{
			DebugConsole.show = true;
		}else { 
			DebugConsole.show = false;
		}
	}
	
	public void _unlock()
	{
		Debug.Log("<b>UNLOCKING ALL MISSIONS</b>");
		// Progress set to the maximum, then scene 0 reloads with every mission counted as done.
		GamePrefs.missionProgress = GamePrefs.MissionsMax;
		Application.LoadLevel(0);
	}

	public void ResumeGame() {
		if(GameSettings.inGameMusic)
			GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(3);
		else
			GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(0);
		
		Destroy(this.gameObject);
	}
	void OnApplicationPause (bool pauseState) {
		// Fullscreen is requested again on every pause and resume.
		Screen.fullScreen = true;
	}

	public void AUTOFIRE() {
		if(autoFireButton.isOn == true) { GamePrefs._autofire = true; 
		} else { GamePrefs._autofire = false; } 
		PlayerPrefsX.SetBool("s_autofire", GamePrefs._autofire);
		// Only autofire forces an immediate save to disk.
		PlayerPrefs.Save();
	}
}
