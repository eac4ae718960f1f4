/*
 * Spins OriginTransform around its own up axis, at RotationSpeed degrees per second times the
 * horizontal input.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
	public class RotateCamera : MonoBehaviour 
	{
		public Transform OriginTransform;
		public float RotationSpeed = 15f;

		public void Update()
		{
			float h = CnControls.CnInputManager.GetAxis("Horizontal");
			OriginTransform.Rotate(Vector3.up, h * Time.deltaTime * RotationSpeed);
		}
	}
}
