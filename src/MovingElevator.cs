/*
 * Moves the object up and down forever, between its starting height and pointB's height.
 */
using UnityEngine; 
using System.Collections;
  
public class MovingElevator : MonoBehaviour
{	
	public float speed = 1.0f;
	private float direction = 1.0f;
	public Transform pointB;
	
	private Vector3 pointA;
	private Transform myTransform;
  
	IEnumerator Start(){
		myTransform = transform;		
		pointA = transform.position;

		while(true){
			if(myTransform.position.y > pointA.y){
				// The start height is the upper limit, so after first rising past it the elevator
				// turns downward.
				direction = -1.0f;
			}else if(myTransform.position.y < pointB.position.y){
				direction = 1.0f;
			}
			
			// Frame time times 60, so speed is distance per 1/60 second: at 30 fps delta is 2.
			float delta = Time.deltaTime * 60.0f;
			myTransform.Translate(0 , direction * speed * delta , 0);
						
			yield return null;
		}
	}
}
