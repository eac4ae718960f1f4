/*
 * Pauses the game for a save-me offer: enabling stores and then zeroes Time.timeScale and runs a
 * 360-step slider countdown. Watching the reward video revives the player through
 * FPSPlayer.saveMe, while a finished countdown calls Close and diefromsave. Both paths restore the
 * stored time scale and destroy the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SaveMe : MonoBehaviour {

	/// <summary>
	/// Static, so other scripts can test it; it is true only between OnEnable and OnDisable.
	/// </summary>
	public static bool saveMeActive;
	float initialTime;
	FPSPlayer _fpsPlayer;
	public Slider Sliderbar;

	void OnEnable(){
		saveMeActive = true;
		initialTime = Time.timeScale;
		Time.timeScale = 0;
		_fpsPlayer = GameObject.Find("FPS Player").GetComponent<FPSPlayer>();
		this.StartCoroutine("StartCountdown");
	}

	void OnDisable(){
		saveMeActive = false;
		Time.timeScale = initialTime;
	}
		
	public void _ShowRewardVideo(){
		StopCoroutine("StartCountdown");
		_fpsPlayer.saveMe();
		GameObject.Find("Ads").GetComponent<androidCall>().showVideoForBroji(false,"SaveMe");
		CloseReward();
		HUDControl.UPDT = true;
	}
	public void Close(){
		Time.timeScale = initialTime;
		_fpsPlayer.diefromsave();
		Destroy (gameObject);
	}

	public void CloseReward(){
		{
			Time.timeScale = initialTime;
			Destroy (gameObject);
		}
	}

	private IEnumerator StartCountdown() {
		
		int time = 360;
		Sliderbar.maxValue = time;
		while( time > 0 ) {
			--time;
			Sliderbar.value = time;
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
		}
		Close (); 
	}




}
