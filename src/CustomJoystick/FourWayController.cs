using UnityEngine;

namespace CustomJoystick
{
	public class FourWayController : MonoBehaviour
	{
		// cached transform
		private Transform _mainCameraTransform;

		// holder of the input direction so we don't need to allocate new Vector3
		private Vector3[] directionalVectors = new Vector3[] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

		private void Awake()
		{
			// Needs a camera tagged MainCamera to exist at Awake.
			_mainCameraTransform = Camera.main.transform;
		}

		private void Update()
		{
			// get the input. It's either a joystick or two-axis input.
            Vector3 input = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"),0, CnControls.CnInputManager.GetAxis("Vertical"));

			// don't do anything if there is no input
			if (input.sqrMagnitude < 0.00001f)
				return;

			// determine the closest direction relative to camera
			Vector3 closestDirection = directionalVectors[0];
			// Snaps input to the axis with the largest dot product. Ties keep the earlier entry,
			// e.g. (1,0,1) picks forward.
			float closestDot = Vector3.Dot(input, closestDirection);
			for (int i = 1; i < directionalVectors.Length; i++)
			{
				float dot = Vector3.Dot(input, directionalVectors[i]);
				if (dot > closestDot)
				{
					closestDirection = directionalVectors[i];
					closestDot = dot;
				}
			}

			// figure out the direction relative to the camera transform
			Vector3 finalDirection = _mainCameraTransform.TransformDirection(closestDirection);
			// Dropping y removes camera pitch. After Normalize the speed is one unit per second,
			// or zero if nothing is left.
			finalDirection.y = 0f;
			finalDirection.Normalize();

			// just translate the target in that direction
			transform.position += finalDirection * Time.deltaTime;
		}
	}
}
