/*
 * Kills or removes whatever enters this trigger. By default, a player takes lethal damage and
 * other objects are destroyed, and Flesh-tagged characters are also killed and reduce the HUD's
 * protected value. With overrideY set, only Flesh reacts, and the defended object also takes 25
 * damage.
 */
using UnityEngine;

public class InstantDeathCollider : MonoBehaviour
{
	public bool overrideY;
	public float damage;
	public CharacterDamage defendedbj;
	
	void Start () {
		// Stretches the trigger one unit taller along local Y at start.
		transform.localScale += new Vector3(0 ,1, 0);
	}
	void OnTriggerEnter(Collider col){
		if(!overrideY){
			// if player die
			if(col.gameObject.tag == "Player"){
				FPSPlayer fpsplay = col.GetComponent<FPSPlayer>() as FPSPlayer;
				// One more than the maximum hit points, so the player always dies.
				fpsplay.ApplyDamage(fpsplay.maximumHitPoints + 1);
			}
			// if ennemy die
			else if(col.GetComponent<Rigidbody>()) Destroy(col.GetComponent<Rigidbody>().gameObject);
			else Destroy(col.gameObject);
			
			// if flesh 
			if(col.gameObject.tag == "Flesh"){
				// Destroy is deferred until the end of the frame, so the collider's components are
				// still readable here.
				CharacterDamage chdam = col.GetComponent<CharacterDamage>() as CharacterDamage;
				// Multiplies the remaining hit points by five before Die is called.
				chdam.hitPoints = chdam.hitPoints * 5.0f;
				chdam.Die();
				HUDControl.ProtectedObjectValue -= 25;
			}
		}
		else if(col.gameObject.tag == "Flesh"){
			// if flesh 
			CharacterDamage chdam = col.GetComponent<CharacterDamage>() as CharacterDamage;
			chdam.SendDieDestroy();
			HUDControl.ProtectedObjectValue -= 25;
			// Passes a zero force vector and this trigger's position and transform as the damage
			// source.
			defendedbj.GetComponent<CharacterDamage>().ApplyDamage(25, new Vector3(0, 0, 0), this.transform.position, this.transform, false, false);
		}
	}
	    
    void Reset () {
    	if (GetComponent(typeof(Collider)) == null) {
    		this.gameObject.AddComponent(typeof(BoxCollider));
    		GetComponent<Collider>().isTrigger = true;
    	}
    }
}
