/*
 * Kills the player the first time it enters this trigger, playing a squish sound at the player's
 * position, and sets itself up as a trigger box when first added.
 */
using UnityEngine;

public class ElevatorCrushCollider : MonoBehaviour
{
	public AudioClip squishSnd;
	/// <summary>
	/// Set after the first kill, so the damage and sound happen only once for the life of this
	/// component.
	/// </summary>
	bool fxPlayed = false;
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			FPSPlayer fpsplay = col.GetComponent<FPSPlayer>() as FPSPlayer;
			if(fpsplay && !fxPlayed){
				// One more than the player's maximum hit points, so the hit is lethal even at full
				// health.
				fpsplay.ApplyDamage(fpsplay.maximumHitPoints + 1);
				PlayAudioAtPos.instance.PlayClipAt(squishSnd , fpsplay.transform.position , 0.75f , 1.0f, 1.0f);
				fxPlayed = true;
			}
		}
	}
	
    void Reset () {
    	// Adds a trigger BoxCollider only when the object has no collider.
    	if (GetComponent(typeof(Collider)) == null) {
    		this.gameObject.AddComponent(typeof(BoxCollider));
    		GetComponent<Collider>().isTrigger = true;
    	}
    }
}
