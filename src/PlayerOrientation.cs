/*
 * Copies the referenced player's position and rotation once at start.
 */
using UnityEngine;

public class PlayerOrientation : MonoBehaviour {
	public Transform fpsplayer;

	void Start () {
		transform.position = fpsplayer.position;
		transform.rotation = fpsplayer.rotation;
	}
	
	public void lookAtOrientation () {
	}
}
