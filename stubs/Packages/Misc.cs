// Stand-ins for small package classes the scripts name: Reaktion.JitterMotion, CnControls.CnInputManager, the Standard Assets' AbstractTargetFollower and PlatformerCharacter2D, SmokeTest.MainGui, DebugConsole, CompleteProject.ShopController.
using UnityEngine;

namespace Reaktion {
	// Noise-driven camera shake: render-only, so the stand-in is only switched on and off.
	public class JitterMotion : MonoBehaviour {
	}
}

namespace CnControls {
	// The virtual joystick's input: the values the host sets on the engine's Input.
	public static class CnInputManager {
		public static float GetAxis (string axisName) {
			return Input.GetAxis(axisName);
		}

		public static bool GetButtonDown (string buttonName) {
			return Input.GetButtonDown(buttonName);
		}
	}
}

namespace UnityStandardAssets.Cameras {
	// Base of the camera rigs that follow a target.
	public abstract class AbstractTargetFollower : MonoBehaviour {
	}
}

namespace UnityStandardAssets.Copy._2D {
	// Runs sideways at 10 units a second. Its ground is the height it stands at when it first moves; a
	// jump starts only from there, leaving at 10 units a second upward, and gravity (9.81) brings it
	// back down to that ground, where it stops.
	public class PlatformerCharacter2D : MonoBehaviour {
		float? ground;
		float climb;
		bool airborne;

		public void Move (float move, bool jump) {
			Vector3 p = transform.position;
			if (ground == null) ground = p.y;
			if (jump && !airborne) { airborne = true; climb = 10f; }
			if (airborne) {
				climb -= 9.81f * Time.deltaTime;
				p.y += climb * Time.deltaTime;
				if (p.y <= ground.Value) { p.y = ground.Value; airborne = false; climb = 0f; }
			}
			p.x += move * 10f * Time.deltaTime;
			transform.position = p;
		}
	}
}

namespace SmokeTest {
	// Test menu drawn with the immediate-mode GUI while showUI is on (render-only).
	public class MainGui : MonoBehaviour {
		public bool showUI;
	}
}

// On-screen log console, drawn while show is on (render-only).
public class DebugConsole : MonoBehaviour {
	public static bool show;
}

namespace CompleteProject {
	// The shop sample's controller; DisplayWeapon only holds a reference to it.
	public class ShopController : MonoBehaviour {
	}
}
