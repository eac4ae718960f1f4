using UnityEngine;

/// <summary>
/// This moves the camera rig each frame to follow the player with smoothing, lean, weapon bob, kick
/// angles and a short dip on landing.
/// </summary>
public class CameraKick : MonoBehaviour {
	[HideInInspector]public GameObject gun;
	[HideInInspector]public GameObject playerObj;
	[HideInInspector]public GameObject weaponObj;
	
	private Transform myTransform;

	public FPSRigidBodyWalker FPSWalkerComponent;
	private Ironsights IronsightsComponent;
	[HideInInspector]public FPSPlayer FPSPlayerComponent;

 
	
	private Animation AnimationComponent;


	// Camera difference via animation during fire, damage, landing... etc.
	[HideInInspector]
	public float CameraYawAmt;
	[HideInInspector]
	public float CameraPitchAmt;
	[HideInInspector]
	public float CameraRollAmt;
	
	
	// LAND VALUES
	private bool landState = false;						
	private float landStartTime = 0.0f;				
	private float landElapsedTime = 0.0f;				
	private float returnSpeed = 4.0f;					
	private float landTime = 0.35f;						
	private float landAmt = 20.0f;
	private float landValue = 0.0f;						
	private float gunDown = 0.0f;
	
	[HideInInspector]public float dampOriginX;
	[HideInInspector]public float dampOriginY;
	
	private Vector3 tempLerpPos;
	private Vector3 dampVel = Vector3.zero;
	private float camSmoothSpeed = 0.075f;			
	private float lerpSpeedAmt = 0.0f;
	
	private Transform playerObjTransform;
	private Transform mainCameraTransform;
	
	// LEANING VALUES
	private bool leanState;
	private Vector3 targetPos;
	
	[HideInInspector]public Vector3 bobAngles = new Vector3(0,0,0);
	
	private float strafeRollAmt = 0.0f;							
	public GameObject visibleBody;
 
	// Use this for initialization
	void Start () {
		myTransform = transform;
		
		playerObjTransform = playerObj.transform;
		mainCameraTransform = Camera.main.transform;
		FPSWalkerComponent = playerObj.GetComponent("FPSRigidBodyWalker") as FPSRigidBodyWalker;
		IronsightsComponent = playerObj.GetComponent("Ironsights") as Ironsights;
		FPSPlayerComponent = playerObj.GetComponent("FPSPlayer") as FPSPlayer;
		AnimationComponent = GetComponent<Animation>();
	}
	
	/// <summary>
	/// This runs in LateUpdate so it uses the player's position and state from this frame's Update.
	/// It does nothing while paused or when deltaTime is zero.
	/// </summary>
	void LateUpdate() {
		// If the game is playing (not paused)

		if (Time.timeScale > 0 && Time.deltaTime > 0) {
			// Kick angles are only kept while an animation is playing, so they cannot drift once
			// it ends.
			if (!AnimationComponent.isPlaying) {
				CameraPitchAmt = 0;
				CameraYawAmt = 0;
				CameraRollAmt = 0;	
			}
		
			// This updates how smooth the camera lerping is to the player position, for peeking out corners while inside and outside the walker
			if ((FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == null) || (!FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == FPSWalkerComponent.transform)) {
				lerpSpeedAmt = Mathf.MoveTowards(lerpSpeedAmt, camSmoothSpeed, Time.deltaTime);
			} else {
				lerpSpeedAmt = Mathf.MoveTowards(lerpSpeedAmt, 0.025f, Time.deltaTime);
			}

			// This is the main position to lerp to. If there is no input from the player, this will equal the same position every frame. If input is added, the z position will
			// vary somewhat to simulate walking or running.
			targetPos = playerObjTransform.position + (playerObjTransform.right * FPSWalkerComponent.leanPos);
			tempLerpPos = Vector3.SmoothDamp(tempLerpPos, targetPos, ref dampVel, lerpSpeedAmt);
			
			// This makes the lean and peek into corners possible
			Vector3 playerCamPos = tempLerpPos + (playerObjTransform.right * dampOriginX) + new Vector3(0, dampOriginY, 0); //light bob
			mainCameraTransform.parent.transform.position = playerCamPos;
			mainCameraTransform.position = playerCamPos;

			// The camera rotation which is used for the landing light bob. The faster the player is, the faster the camera returns to normal. Slower the player, the longer
			// the light bob takes to right itself. At the start of a level, the camera rights itself quickly.
			if (Time.timeSinceLevelLoad < 1) {
				returnSpeed = 32.0f;
			} else {
				returnSpeed = 4.0f;
			}
			
			if (FPSWalkerComponent.sprintActive) {
				strafeRollAmt = IronsightsComponent.sprintStrafeRoll;
			} else {
				strafeRollAmt = IronsightsComponent.walkStrafeRoll;
			}
			
			// This makes the camera follow any weapon movement, whether it is weapon bob or recoil.
			myTransform.localRotation = Quaternion.Slerp(myTransform.localRotation, Quaternion.identity, Time.deltaTime * returnSpeed);
			// Kick angles are scaled by deltaTime×75, which is about 1.25 per frame at 60 fps.
			// Lean and strafe roll are subtracted from the z angle and scaled by returnSpeed.
			Vector3 currentCamRot = new Vector3((mainCameraTransform.localEulerAngles.x) - bobAngles.x + (CameraPitchAmt*Time.deltaTime*75.0f), (mainCameraTransform.localEulerAngles.y) + bobAngles.y + (CameraYawAmt*Time.deltaTime*75.0f), (mainCameraTransform.localEulerAngles.z) - bobAngles.z + (CameraRollAmt*Time.deltaTime*75.0f) - (FPSWalkerComponent.leanAmt*3.0f*Time.deltaTime*returnSpeed) - (FPSWalkerComponent.inputX*strafeRollAmt*Time.deltaTime*returnSpeed));
			mainCameraTransform.localEulerAngles = currentCamRot;
			
			// Light bob when landing:
			landElapsedTime = Time.time - (landStartTime);	
			
			// Being near the ground and not jumping starts one landing dip. The state clears only
			// after the dip has run its full time.
			if (FPSWalkerComponent.fallingDistance < 1.25f && !FPSWalkerComponent.jumping) {
				if (!landState) {
					landStartTime = Time.time;
					landState = true;
				} 
			} else if (landState && (landElapsedTime >= landTime)) {
				landState = false;
			}
			// For the first half of the 0.35 s, landValue falls by 20 per second, and for the
			// second half it rises by the same rate. For example, that is about -3.5 at the
			// midpoint, back to roughly 0, then reset to 0.
			if (landElapsedTime < landTime) {
				if (landElapsedTime > landTime/2) {
					landValue += landAmt * Time.deltaTime;
				} else {
					landValue -= landAmt * Time.deltaTime;
				}	
			} else {
				landValue = 0.0f;
			}

			if (!FPSPlayerComponent.zoomed) {
				// The gun drop is landValue/96, or half of that while zoomed.
				gunDown = landValue/96.0f;
			} else {
				gunDown = (landValue/192.0f);
			}

			IronsightsComponent.jumpAmt = gunDown;
			if(GamePrefs._gameState == GamePrefs.GameState.world4){
				// The body is only shown within a pitch window, read as a 0 to 360 Euler angle:
				// 230 to 238 in world4 and 45 to 95 elsewhere.
				if ((mainCameraTransform.eulerAngles.x > 230) & (mainCameraTransform.eulerAngles.x < 238) )
				{	
					visibleBody.SetActive(true);
				} else {
					visibleBody.SetActive(false);
				}
			} else {
				if ((mainCameraTransform.eulerAngles.x < 95) & (mainCameraTransform.eulerAngles.x > 45) )
				{	
					visibleBody.SetActive(true);
				} else {
					visibleBody.SetActive(false);
				}
			}
		}
	}
}
