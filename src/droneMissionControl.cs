using UnityEngine;

/// <summary>
/// On a drone or sniper mission, beside WaveManager: the player stays in place while the mission
/// runs, killedZombies is the number of enemies its waves share out, and protectedfriends counts
/// the friends protected this mission.
/// </summary>
public class droneMissionControl : MonoBehaviour {
	public static int protectedfriends = 0;
	public static bool playerStatic = false;
	public int killedZombies;

	void Awake () {
		protectedfriends = 0;
		playerStatic = true;
	}

	void OnDestroy () {
		playerStatic = false;
	}
}
