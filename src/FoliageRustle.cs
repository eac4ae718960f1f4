/*
 * Plays a random foliage rustle sound when an object on layer 11 or 13 enters this trigger. At
 * Start it finds the player through the main camera's CameraKick and takes the clip list and
 * volume from the player's Footsteps. The 3D AudioSource it adds fades linearly to silence at 10
 * units.
 */
using UnityEngine;
 
public class FoliageRustle : MonoBehaviour
{
	AudioSource rustleFx;
	Footsteps FootstepsComponent;
	
	void Start(){
		
		GameObject CameraMain = Camera.main.GetComponent<CameraKick>().playerObj;
		FootstepsComponent = CameraMain.GetComponent<Footsteps>() as Footsteps;
		
		// assure les sons
		rustleFx = transform.gameObject.AddComponent<AudioSource>() as AudioSource;
		rustleFx.spatialBlend = 1.0f;
		// Volume is read once here, so later changes to foliageRustleVol do not reach this source.
		rustleFx.volume = FootstepsComponent.foliageRustleVol;
		rustleFx.pitch = 1.0f;
		rustleFx.dopplerLevel = 0.0f;
		rustleFx.maxDistance = 10.0f;
		rustleFx.rolloffMode = AudioRolloffMode.Linear;
	}
	
	void OnTriggerEnter(Collider col){
		if(FootstepsComponent.foliageRustles.Length > 0){
			if(col.gameObject.layer == 11 || col.gameObject.layer == 13){
				// The integer Random.Range excludes its upper bound, so the index stays within the
				// array.
				rustleFx.clip = FootstepsComponent.foliageRustles[Random.Range(0 , FootstepsComponent.foliageRustles.Length)];
				rustleFx.PlayOneShot(rustleFx.clip);
			}
		}
	}

}
