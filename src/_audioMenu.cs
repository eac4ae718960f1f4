/*
 * Holds the menu's sound sources and plays one on request from UI events; Start stores the
 * instance in a static field so other scripts can reach it without a reference.
 */
using UnityEngine;

public class _audioMenu : MonoBehaviour
{

    public AudioSource selectAudio;
    public AudioSource backAudio;
    public AudioSource loginAudio;
    public AudioSource switchAudio;
    public AudioSource armorySelectAudio;
    public AudioSource gazeBeep;


    /// <summary>
    /// Stays null until the first instance has run Start, and a later instance overwrites it.
    /// </summary>
    public static _audioMenu myAudiomenu = null;
    void Start()
    {
        myAudiomenu = this;
    }
	
    public void SelectPlay()
    {
        selectAudio.Play();
    }

    public void backPlay()
    {
        backAudio.Play();
    }

    public void loginPlay()
    {
        loginAudio.Play();
    }

    public void switchPlay()
    {
        switchAudio.Play();
    }

    public void inventoryPlay()
    {
        switchAudio.Play();		
    }
    public void armorySelect()
    {
        switchAudio.Play();
    }
    public void DAFAULT()
    {
        backAudio.Play();
    }

	public void PlayGazeBeep()
	{
		if(gazeBeep)
		{
			gazeBeep.Play ();
		}
	}
}
