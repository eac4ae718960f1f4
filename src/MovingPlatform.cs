/*
 * Moves the object back and forth between pointA's and pointB's z positions every frame, forever.
 */
using UnityEngine; 
using System.Collections;
  
public class MovingPlatform : MonoBehaviour
{	
	public float speed = 1.0f;
	private float direction = 1.0f;
	public Transform pointA;
	public Transform pointB;
	private Transform myTransform;
  
	IEnumerator Start(){
		myTransform = transform;
		
		while(true){
			if(myTransform.position.z < pointA.position.z){
				direction = 1.0f;
			}
			else if(myTransform.position.z > pointB.position.z){
				direction = -1.0f;
			}
			
			float delta = Time.deltaTime * 60.0f;
			// X moves opposite to the z direction, so the path runs diagonally.
			myTransform.Translate(direction * -speed * delta , 0 , direction * speed * delta);
						
			yield return null;
		}
	}
}
