// Stand-in for the engine's physics components (no physics here): they keep their state; a Rigidbody's velocity and CharacterController.Move move the transform.
namespace UnityEngine
{
	[System.Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }
	public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.fixedDeltaTime;
			velocity += force;
		}

		// One physics step: a non-kinematic body travels by its velocity (no gravity or collisions here).
		void FixedUpdate()
		{
			if (isKinematic) return;
			Vector3 step = velocity * Time.fixedDeltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0f;
			transform.position += step;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public class CharacterController : Collider
	{
		// There is no ground to stop on, so the whole motion is applied.
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Collider2D : Behaviour { }

	// Old engine versions kept this in UnityEngine, where PointWalker looks for it.
	public class NavMeshObstacle : Behaviour { }

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		// No colliders take part in a physics scene here, so nothing blocks a line.
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
	}
}

namespace UnityEngine.AI
{
	// The namespace the scripts import; no script reaches into the agent itself.
	public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.VR
{
	public static class InputTracking
	{
		// No headset is tracked here, so there is no pose to re-centre.
		public static void Recenter() { }
	}
}
