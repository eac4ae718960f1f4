/*
 * Backs the options screen. Toggle and button callbacks copy UI state into GameSettings or
 * GamePrefs, apply it through the object named musicManager, and persist it through PlayerPrefs or
 * PlayerPrefsX. OnEnable goes the other way and sets the toggles from the stored values each time
 * the panel opens. Other callbacks flip debug and test flags, unlock missions or wipe saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOptions : MonoBehaviour {

    
    public Toggle autoFireButton;
    public Toggle soundButt,musicbutt;
    public Toggle[] graphicsT;
    public Toggle debugOb;
    public Text versionTxt;
    public Text optionsd;
    int debugc=0;
	/// <summary>
	/// Unlike the music, graphics and autofire setters, this one does not call PlayerPrefs.Save
	/// itself.
	/// </summary>
	public void isSound()
    {
        if (soundButt.isOn)
        {
            GameSettings.inGameSound=true;
        }
        else
        {
            GameSettings.inGameSound = false;
        }
        GameObject.Find("musicManager").GetComponent<musicManager>().UnMuteSound(GameSettings.inGameSound);
        PlayerPrefsX.SetBool("inGameSound", GameSettings.inGameSound);
    }
    public void isMusic()
    {
        if (musicbutt.isOn)
        {
            GameSettings.inGameMusic = true;
            GameObject.Find("musicManager").GetComponent<musicManager>().StartMusic();
        }
        else
        {
            GameSettings.inGameMusic = false;
            GameObject.Find("musicManager").GetComponent<musicManager>().StopMusic();
        }
        PlayerPrefsX.SetBool("s_musicIsOn", GameSettings.inGameMusic);
		Debug.Log(GameSettings.inGameMusic);
		PlayerPrefs.Save ();
    }
    /// <summary>
    /// Saved under the key graphicsQq; OnEnable uses the value as an index into graphicsT.
    /// </summary>
    public void _graphicsT(int level)
    {

        GameSettings.graphicsQ = level;
		PlayerPrefs.SetInt ("graphicsQq",GameSettings.graphicsQ);
		PlayerPrefs.Save ();

    }
    
    public void _unlock()
    {
		Debug.Log ("<b>UNLOCKING ALL MISSIONS</b>");
        // Sets progress to the last mission index, then reloads the scene at build index 0.
        GamePrefs.missionProgress=GamePrefs.MissionsMax-1;
		Application.LoadLevel(0);
    }
    public void _DELETEPREFS()
    {

		// Erases every saved key and then quits the app.
		PlayerPrefs.DeleteAll ();
		Application.Quit ();
    }
    public void _debug()
    {
        DebugConsole.show = !DebugConsole.show;

        
    }

    /// <summary>
    /// Runs each time the panel is enabled, so the toggles show values that were changed elsewhere.
    /// Setting isOn fires a toggle's change callback when the value changes, which can save the
    /// same value again.
    /// </summary>
    void OnEnable()
    {
        if (GameSettings.inGameMusic)
        {
            musicbutt.isOn = true;
        }
        else
        {
            musicbutt.isOn = false;
        } 
        if (GameSettings.inGameSound)
        {
                soundButt.isOn = true;
        }
        else
        {
            soundButt.isOn = false;
        }

        // graphicsQ indexes graphicsT directly, so a stored level outside the array throws here.
        graphicsT[GameSettings.graphicsQ].isOn = true;
            versionTxt.text = "bv 10.1115";
			if (GamePrefs._autofire) {
				autoFireButton.isOn = true;
			} else {
				autoFireButton.isOn = false;
			}
    }
    public void test()
    {
        GamePrefs.test = !GamePrefs.test;
    }
    public void LoadScene()
    {
        GameObject.Find("_GamePrefs").GetComponent<SmokeTest.MainGui>().showUI = !GameObject.Find("_GamePrefs").GetComponent<SmokeTest.MainGui>().showUI;

    }
    public void _debugButt()
    {
        // Taps only count when androidCall.testversion is false. The sixth tap pushes debugc above
        // 5, which turns on GameSettings.debuger, adds 100 gold and 1000 money, and resets the
        // counter.
        if (!androidCall.testversion)
        {
            debugc++;
            if (debugc > 5)
            {
                GameSettings.debuger = true;
                GamePrefs.gold += 100;
                GamePrefs.money += 1000;
                debugc = 0;
                optionsd.text="Debug mode active!";
            }
        }
    }
	/// <summary>
	/// Copies the toggle into GamePrefs._autofire and saves it at once.
	/// </summary>
	public void AUTOFIRE(){
		if (autoFireButton.isOn) {
			GamePrefs._autofire = true;
		} else{ 
			GamePrefs._autofire = false;
		}
		PlayerPrefsX.SetBool ("s_autofire", GamePrefs._autofire);
		PlayerPrefs.Save();
	}
}
