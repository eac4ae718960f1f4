/*
 * Every second, checks whether the local user is signed in, then sets the login button, its label
 * and a hint to match. When CloudSaver's status picture changes, it copies that picture and text
 * into the UI and switches the quest, Google and achievement panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;




public class loginButton :MonoBehaviour {
	
	public Text statusTxtSettings;
	public Text statusTxt;
	public RawImage statusImage;
	public GameObject logintAltText;
	public GameObject logintPanel;
	public GameObject achivemetsPanel;

	public Button butLog;
	
	void Start () 
	{
		// The coroutine is started by a name string, so renaming the method stops the polling
		// without an error.
		StartCoroutine("KeepCheckingStaus");
		}
	
	public void Singin()
	{
		// Finds the object by name on every press.
		GameObject.Find("GPGinit").GetComponent<CloudSaver>().LoginLogout ();
	}
	
	IEnumerator KeepCheckingStaus()
	{
		logintAltText.SetActive(false);
		yield return new WaitForSeconds(1);
		
		while (true)
		{
			
			if (Social.localUser.authenticated)
			{
				butLog.interactable = false;
				
				
				logintAltText.SetActive(false);
				
				statusTxtSettings.text="Logout";
				
			}
			else
			{
				butLog.interactable = true;
				
				logintAltText.SetActive(true);
				statusTxtSettings.text="Login";
				
			}
			
			// The texture comparison detects a status change, so the panels switch once per change
			// rather than on every poll.
			if (statusImage.texture!=CloudSaver.cloudsaverinstance.statusPicture)
			{
				statusImage.texture =CloudSaver.cloudsaverinstance.statusPicture;
				statusTxt.text=CloudSaver.cloudsaverinstance.statusText;
				if (Social.localUser.authenticated)
				{
					logintAltText.SetActive(false);
					
					GetComponent<levelHolder>().questsGO.SetActive(true);
					GetComponent<levelHolder>().GooglePanel.SetActive(true);
					achivemetsPanel.GetComponent<LoadGPGachivements>().oneTime();
				}
				else
				{
					logintAltText.SetActive(true);
					GetComponent<levelHolder>().questsGO.SetActive(false);
					GetComponent<levelHolder>().GooglePanel.SetActive(false);
				}
			}
			else
			{
				// Together with the wait below, an unchanged status is rechecked every two
				// seconds.
				yield return new WaitForSeconds(1);
			}
			yield return new WaitForSeconds(1);
			
		}
	}
	
}
