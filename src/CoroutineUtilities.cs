using UnityEngine;
using System.Collections;

public static class CoroutineUtilities {

	// Waits in real time, so it still runs while Time.timeScale is 0 or slowed.
	public static IEnumerator WaitForRealTime(float delay){
		float end = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}
}
