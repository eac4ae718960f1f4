// Stand-in for the first-person character package's FPSPlayer (health, zoom, bullet time) and InputControl (input state).
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
	public bool zoomed;
	public bool bulletTimeActive;
	public float bulletTimeSpeed = 0.35f;
	public bool removePrefabRoot = true;
	bool saveMeOffered;
	bool bulletTimeOn;

	// Bullet time starts or ends on the next frame that is not paused (a pause keeps its time scale).
	void Update () {
		if (Time.timeScale > 0 && bulletTimeActive != bulletTimeOn) {
			bulletTimeOn = bulletTimeActive;
			Time.timeScale = bulletTimeOn ? bulletTimeSpeed : 1f;
		}
	}

	// At 0 the player dies: the first death opens the HUD's save-me offer, a later one fails the mission.
	public void ApplyDamage (float damage) {
		if (hitPoints <= 0) return;
		hitPoints = Mathf.Max(0f, hitPoints - damage);
		HUDControl.UPDT = true;
		if (hitPoints > 0) return;
		if (!saveMeOffered) {
			saveMeOffered = true;
			FindObjectOfType<HUDControl>().ShowSaveMePanel();
		} else {
			diefromsave();
		}
	}

	public void saveMe () {
		hitPoints = maximumHitPoints;
		HUDControl.UPDT = true;
	}

	public void diefromsave () {
		HUDControl.missionFailed = true;
		HUDControl.UPDT = true;
	}
}

// The player's input state: on the phone the HUD buttons and the route walker set it.
public class InputControl : MonoBehaviour {
	public bool fireHold;
	public bool reloadPress;
	public bool crouchHold;
	public bool sprintHold;
	public bool forwardHold;
}
