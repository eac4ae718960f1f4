using UnityEngine;

/// <summary>
/// Route marker of the joystick modes: PointWalker places it at the next waypoint; the player
/// walking into it ends the leg. While check is set, WaveManager holds the wave's spawning.
/// </summary>
public class checkpoint : MonoBehaviour {
	public static bool check = false;
	public PointWalker _pointwalkerComponent;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			check = false;
			_pointwalkerComponent.joysticCheckPoint();
			Destroy(gameObject);
		}
	}
}
