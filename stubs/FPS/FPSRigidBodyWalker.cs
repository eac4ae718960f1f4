// Stand-in for the first-person character package's FPSRigidBodyWalker, Ironsights, SmoothMouseLook, Footsteps and PlayAudioAtPos (no physics or sound).
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public float leanPos;
	public float leanAmt;
	public float inputX;
	public float fallingDistance;
	public bool sprintActive;
	public bool jumping;
	public bool grounded = true;
	InputControl input;

	void Start () {
		input = GetComponent<InputControl>();
	}

	// While forward is held the player walks along the main camera's view, flattened to the ground:
	// 4 units a second, 8 when sprinting.
	void Update () {
		sprintActive = input.forwardHold && input.sprintHold;
		if (!input.forwardHold) return;
		Vector3 look = Camera.main.transform.forward;
		look.y = 0f;
		transform.position += look.normalized * (sprintActive ? 8f : 4f) * Time.deltaTime;
	}
}

public class Ironsights : MonoBehaviour {
	public float defaultFov = 75f;
	public float sprintStrafeRoll = 2f;
	public float walkStrafeRoll = 1f;
	public float jumpAmt;

	// The main camera's field of view follows defaultFov (the route walk narrows it).
	void LateUpdate () {
		Camera.main.fieldOfView = defaultFov;
	}
}

public class SmoothMouseLook : MonoBehaviour {
	public float sensitivity = 4f;

	// The mouse axes turn the view: X about the world's up, Y about the view's own right.
	void Update () {
		float yaw = Input.GetAxis("Mouse X") * sensitivity;
		float pitch = Input.GetAxis("Mouse Y") * sensitivity;
		transform.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-pitch, Vector3.right);
	}
}

// Footstep sounds: only the foliage settings that FoliageRustle reads.
public class Footsteps : MonoBehaviour {
	public float foliageRustleVol = 1f;
	public AudioClip[] foliageRustles = new AudioClip[0];
}

public class PlayAudioAtPos : MonoBehaviour {
	public static PlayAudioAtPos instance;

	void Awake () {
		instance = this;
	}

	// Plays the clip from a temporary source at pos, removed when the clip has ended.
	public AudioSource PlayClipAt (AudioClip clip, Vector3 pos, float vol, float blend, float pitch) {
		GameObject tempGO = new GameObject("OneShotAudio");
		tempGO.transform.position = pos;
		AudioSource source = tempGO.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.spatialBlend = blend;
		source.pitch = pitch;
		source.Play();
		Destroy(tempGO, clip.length);
		return source;
	}
}
