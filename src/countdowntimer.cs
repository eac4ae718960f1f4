using UnityEngine;

/// <summary>
/// The wait between weapon trials, beside weaponTest. SetTimer stores the end time under
/// "timerCountdown"; once it has passed, the key is removed and "timerSetCount" goes up, which
/// moves weaponTest on to the next weapon.
/// </summary>
public class countdowntimer : MonoBehaviour {
	const double waitHours = 24;

	public void SetTimer(){
		PlayerPrefs.SetString("timerCountdown", System.DateTime.Now.AddHours(waitHours).Ticks.ToString());
		PlayerPrefs.Save();
	}

	void OnEnable () {
		CheckTimer();
	}

	void Update () {
		CheckTimer();
	}

	void CheckTimer(){
		if(!PlayerPrefs.HasKey("timerCountdown")) return;
		if(System.DateTime.Now.Ticks < long.Parse(PlayerPrefs.GetString("timerCountdown"))) return;
		PlayerPrefs.DeleteKey("timerCountdown");
		PlayerPrefs.SetInt("timerSetCount", PlayerPrefs.GetInt("timerSetCount", 0) + 1);
		PlayerPrefs.Save();
		GetComponent<weaponTest>().ChoseWeaponForTesting();
	}
}
