// Stand-in for the Google VR package's GvrHead and GvrViewer (no headset here: the head pose never moves).
using UnityEngine;

public class GvrHead : MonoBehaviour {
	public bool trackRotation = true;
}

public class GvrViewer : MonoBehaviour {
	static GvrViewer instance;

	// The scene's viewer, made on first use when the scene has none.
	public static GvrViewer Instance {
		get {
			if (instance == null) instance = FindObjectOfType<GvrViewer>();
			if (instance == null) instance = new GameObject("GvrViewerMain").AddComponent<GvrViewer>();
			return instance;
		}
	}

	// Recentering zeroes the headset's yaw; with no headset the pose is always centred.
	public void Recenter () {
	}
}
