/*
 * Moves the object on the world X/Z plane with the arrow keys at Speed units per second. Opposite
 * keys cancel each other, and diagonals move about 1.41 times faster.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour {
	
	public float Speed = 3.0f;
	
	void Start () {
	
	}
	
	void Update () {		
		// Arrow keys
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, 1.0f) * Speed* Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.DownArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, -1.0f) * Speed* Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position += new Vector3(-1.0f, 0.0f, 0.0f) * Speed* Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.position += new Vector3(1.0f, 0.0f, 0.0f) * Speed* Time.deltaTime;
		}
	}
}
