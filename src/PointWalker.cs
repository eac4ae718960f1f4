/*
 * Moves the player along a chain of scene waypoints one leg at a time, and hands control back
 * between legs. Start collects the children of the "WayPoints" object and, after a one-second
 * wait, either sets the static startMoving switch or, in world4, only turns head tracking back on.
 * LateUpdate reads startMoving each frame and picks a path by game state and control scheme.
 * Movement turns the camera toward the target and holds forward and sprint input until the target
 * is reached; MovementJoystick spawns a checkpoint at the target; noMovement ends the leg at once.
 * Each ending restores FOV, HUD, zoom and look control, sets finished and calls GetNextWayPoint,
 * which picks the next target in a back-and-forth order.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class PointWalker : MonoBehaviour
{
    public GvrHead _gvrHead;
    /// <summary>
    /// Turn speed factor for the camera Slerp; Start overwrites the Inspector value with 11.
    /// </summary>
    public float rotationDamping = 6.0f;
    public float speed = 10.0f;
    /// <summary>
    /// These statics persist across scene loads. Start resets waypointIndex and startMoving but not
    /// finished.
    /// </summary>
    public static int waySize;

    /// <summary>
    /// Children of the "WayPoints" object are appended in Start after any entries set in the
    /// Inspector. At least one entry is needed, since index 0 is read.
    /// </summary>
    [SerializeField]
    private List<Transform> wayPoints;
    /// <summary>
    /// Waypoint of the current leg; the movement methods turn toward it and measure arrival against
    /// it.
    /// </summary>
    Transform target;

    /// <summary>
    /// False while a leg is under way and true once it has ended, so other code can poll progress.
    /// </summary>
    public static bool finished = false;
    /// <summary>
    /// Position in wayPoints of the current target; GetNextWayPoint steps it forward and back.
    /// </summary>
    public static int waypointIndex;
    /// <summary>
    /// The switch LateUpdate checks each frame; setting it true starts a leg and every ending path
    /// clears it.
    /// </summary>
    public static bool startMoving;
    public Transform cameraLook;
    public bool DebugWay;
    public GameObject HUD;
    public GameObject film;
    GameObject map;
    public static bool balance;
    Transform allChildren;
    public Transform currentWaypointTransform;
    public Ironsights _ironsight;
    public InputControl _inputcontrol;
    public FPSPlayer _fpsplayer;
    public GameObject CheckPointObj;

    Rigidbody body;
    /// <summary>
    /// Rigidbody constraints saved in Start, restored by GetNextWayPoint when the player is
    /// grounded.
    /// </summary>
    RigidbodyConstraints bodyconst;
    bool startLooking;

    /// <summary>
    /// Zero means not yet captured. The first leg copies _ironsight.defaultFov here so it can be
    /// put back on arrival.
    /// </summary>
    float defaultFov;

    /// <summary>
    /// False until the first frame of a leg has done its setup; GetNextWayPoint clears it so the
    /// next leg sets up again.
    /// </summary>
    bool startOnce;
    /// <summary>
    /// Counts the legs started; each setup block adds one.
    /// </summary>
    int once;

    float distance;

    /// <summary>
    /// Zoom state of _fpsplayer captured when a leg starts and put back when it ends.
    /// </summary>
    bool zoomed;

    bool firstrun;
    public CameraKick ckikc;
    public Reaktion.JitterMotion jmotion;

    public void debugw()
    {
        DebugWay = true;
    }

    /// <summary>
    /// Runs as a coroutine, so the yield below delays the rest of the setup by one second.
    /// </summary>
    IEnumerator Start()
    {
       

        _gvrHead.trackRotation = false;
        startMoving = false;
        faderPanel._faderpanel.fadeIn();
        body = GetComponent<Rigidbody>();
        bodyconst = body.constraints;
        body.constraints = RigidbodyConstraints.None;

        // Overrides whatever rotationDamping the Inspector supplied.
        rotationDamping = 11.0f;

        if (GameObject.Find("WayPoints"))
        {
            allChildren = GameObject.Find("WayPoints").GetComponent<Transform>();
        }
        else
        {
            // Without a "WayPoints" object the component removes itself; allChildren stays null,
            // so the block below is skipped.
            Debug.LogError("PointwalkerDestroy");
            Destroy(GetComponent<PointWalker>());
        }

        if (allChildren != null)
        {
            foreach (Transform child in allChildren)
            {
                wayPoints.Add(child);
            }

            // Early missions use only the first few waypoints: mission 0 gives 1 and mission 1
            // gives 2; from mission 2 on, every waypoint counts.
            if (GamePrefs.currentMission < 2)
            {
                waySize = GamePrefs.currentMission + 1;
            }
            else
            {
                waySize = wayPoints.Count;
            }



            target = wayPoints[0];
            waypointIndex = 0;
            reverse = false;

            yield return new WaitForSeconds(1);
            currentWaypointTransform = wayPoints[0];

            // In world4 the walk is not started here; only tracking and the fade change, and
            // startMoving stays false until something else sets it.
            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                GetComponent<NavMeshObstacle>().enabled = false;


                _gvrHead.trackRotation = true;



                faderPanel._faderpanel.fadeOut();
            }
            else
            {
                startMoving = true;
            }

            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                _gvrHead.trackRotation = true;
            }
        }
        _gvrHead.trackRotation = true;
    }

    /// <summary>
    /// Runs after the frame's Update calls, so the camera rotation set by the movement methods is
    /// the one left for the frame.
    /// </summary>
    void LateUpdate()
    {
        // A one-shot trigger set by debugw: it starts a leg without waiting for other code.
        if (DebugWay)
        {
            DebugWay = false;
            if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
            {
                _inputcontrol.crouchHold = false;
            }
            startMoving = true;
        }

        if (startMoving)
        {
            // While a leg is active, head tracking and rigidbody constraints are forced off every
            // frame; GetNextWayPoint turns them back on.
            _gvrHead.trackRotation = false;
            body.constraints = RigidbodyConstraints.None;
            if (GamePrefs._gameState != GamePrefs.GameState.SniperMission & droneMissionControl.playerStatic == false)
            {


                // Because & binds tighter than ||, this reads (joystickMobile and StandardMission)
                // or joystickPC.
                if (GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile & GamePrefs._gameState == GamePrefs.GameState.StandardMission || GameSettings._GameControlls == GameSettings.GameControlls.joystickPC)
                {

                    MovementJoystick();
                }
                else if (GamePrefs.useJoystick == true)
                {
                    MovementJoystick();
                }
                else
                {
                    Movement();
                }

            }
            else
            {
                // Sniper missions and static-drone states never walk: the leg ends at once and the
                // target advances.
                if (!firstrun)
                {
                    noMovement();
                }
                else
                {
                    noMovement();
                }
            }


        }
    }

    /// <summary>
    /// Same walk-to-target flow as Movement but with FOV 55, the map border hidden, and a lookup of
    /// the "DefendProtect" transform.
    /// </summary>
    void goMovement()
    {
        if (!startOnce)
        {
            body.constraints = RigidbodyConstraints.None;
            startOnce = true;
            currentWaypointTransform = target;
            finished = false;
            startLooking = false;
            zombie = GameObject.Find("DefendProtect").GetComponent<Transform>();
            if (_fpsplayer.zoomed)
            {
                zoomed = true;
            }
            else
            {
                zoomed = false;
            }

            distance = 1.5f;

            once++;

            HUD.SetActive(false);


            if (defaultFov == 0)
            {
                defaultFov = _ironsight.defaultFov;
            }

            // GameObject.Find returns active objects only; the arrival branch reactivates the map,
            // so the next leg's lookup can find it.
            map = GameObject.Find("MapBorder");
            map.SetActive(false);

            _ironsight.defaultFov = 55;

            _inputcontrol.enabled = true;
            cameraLook.GetComponent<SmoothMouseLook>().enabled = false;
            _inputcontrol.reloadPress = false;
            _inputcontrol.fireHold = false;
            _inputcontrol.sprintHold = true;
            _inputcontrol.crouchHold = false;
            _inputcontrol.forwardHold = true;
        }



        // rotate towards the target
        Vector3 currentPosition = transform.position;

        // Putting the player's height on the target's level keeps the look rotation level and
        // makes the arrival test below horizontal only.
        currentPosition.y = target.position.y;

        Quaternion rotation_ = Quaternion.LookRotation(target.position - currentPosition);
        // Each frame the camera closes a fraction deltaTime × rotationDamping of the remaining
        // angle; at 60 fps with damping 11 that is about 0.18.
        cameraLook.transform.rotation = Quaternion.Slerp(cameraLook.transform.rotation, rotation_, Time.deltaTime * rotationDamping);

        // Arrival radius: 0.25 when the player stays put, 1.5 when walking back, 1.25 when walking
        // forward.
        if (GamePrefs._gameState == GamePrefs.GameState.SniperMission || droneMissionControl.playerStatic == true)
        {
            distance = 0.25f;

        }
        else if (reverse)
        {
            distance = 1.5f;

        }
        else
        {
            distance = 1.25f;

        }

        if (Vector3.Distance(currentPosition, target.position) <= distance)
        {
            startMoving = false;

            _inputcontrol.forwardHold = false;
            _inputcontrol.sprintHold = false;


            if (defaultFov != 0)
            {
                _ironsight.defaultFov = defaultFov;
            }

            map.SetActive(true);
            HUD.SetActive(true);
            breakIt = false;

            if (zoomed)
            {
                _fpsplayer.zoomed = true;
            }
            else
            {
                _fpsplayer.zoomed = false;
            }

            breakIt = true;

            startLooking = false;
            finished = true;
            Debug.Log("Fix breakIt");
            map.SetActive(true);
            HUD.SetActive(true);
            HUDControl.startInstantiate = true;

            cameraLook.GetComponent<SmoothMouseLook>().enabled = true;

            if (balance)
            {
                balance = false;
            }

            GetNextWayPoint();
        }
    }

    /// <summary>
    /// Ends a leg without moving the player: gives control back, restores FOV and zoom, marks the
    /// leg finished and advances the target. LateUpdate calls it while startMoving is set, and
    /// clearing startMoving here stops it after one call.
    /// </summary>
    public void noMovement()
    {
        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            if (GameSettings._GameControlls == GameSettings.GameControlls.joystickPC)
            {
                _inputcontrol.enabled = true;
                cameraLook.GetComponent<SmoothMouseLook>().enabled = true;
            }
            jmotion.enabled = false;
            ckikc.enabled = true;

        }
        else
        {
            _inputcontrol.enabled = true;
            cameraLook.GetComponent<SmoothMouseLook>().enabled = true;
        }



        startMoving = false;
        Debug.LogWarning("noMovement");
        _inputcontrol.forwardHold = false;
        _inputcontrol.sprintHold = false;

        if (defaultFov != 0)
        {
            _ironsight.defaultFov = defaultFov;
        }

        breakIt = false;

        if (zoomed)
        {
            _fpsplayer.zoomed = true;
        }
        else
        {
            _fpsplayer.zoomed = false;
        }

        breakIt = true;

        startLooking = false;
        finished = true;
        Debug.Log("Fix breakIt");

        HUDControl.startInstantiate = true;

        if (balance)
        {
            balance = false;
        }

        GetNextWayPoint();
    }

    /// <summary>
    /// The first frame of a leg hides the HUD, fades in, saves zoom and FOV, and drives the walk by
    /// holding forward and sprint in InputControl with mouse look off. Every later frame turns the
    /// camera toward the target until the arrival radius is reached.
    /// </summary>
    void Movement()
    {
        if (!startOnce)
        {
            HUD.SetActive(false);
            faderPanel._faderpanel.fadeIn();

            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {

                jmotion.enabled = false;
                ckikc.enabled = true;
            }

            startOnce = true;

            finished = false;
            startLooking = false;
            currentWaypointTransform = target;
            if (_fpsplayer.zoomed)
            {
                zoomed = true;
            }
            else
            {
                zoomed = false;
            }

            distance = 1.5f;

            once++;

            if (defaultFov == 0)
            {
                defaultFov = _ironsight.defaultFov;
            }

            if (GamePrefs._gameState != GamePrefs.GameState.world4)
            {
                _ironsight.defaultFov = 50;
            }

            _inputcontrol.enabled = true;

            _inputcontrol.reloadPress = false;
            _inputcontrol.fireHold = false;

            if (GamePrefs._gameState != GamePrefs.GameState.world4)
            {
                _inputcontrol.sprintHold = true;
            }

            _inputcontrol.crouchHold = false;
            _inputcontrol.forwardHold = true;

            cameraLook.GetComponent<SmoothMouseLook>().enabled = false;
        }



        // rotate towards the target
        currentPosition = transform.position;

        currentPosition.y = target.position.y;

        rotation = Quaternion.LookRotation(target.position - currentPosition);
        cameraLook.transform.rotation = Quaternion.Slerp(cameraLook.transform.rotation, rotation, Time.deltaTime * rotationDamping);

        // Unlike goMovement, the short 0.25 radius needs both the sniper mission and the static
        // drone state.
        if (GamePrefs._gameState == GamePrefs.GameState.SniperMission & droneMissionControl.playerStatic == true)
        {
            distance = 0.25f;

        }
        else if (reverse)
        {
            distance = 1.5f;

        }
        else
        {
            distance = 1.25f;

        }

        if (Vector3.Distance(currentPosition, target.position) <= distance)
        {
            startMoving = false;

            _inputcontrol.forwardHold = false;
            _inputcontrol.sprintHold = false;


            if (defaultFov != 0)
            {
                _ironsight.defaultFov = defaultFov;
            }


            HUD.SetActive(true);
            breakIt = false;

            if (zoomed)
            {
                _fpsplayer.zoomed = true;
            }
            else
            {
                _fpsplayer.zoomed = false;
            }

            breakIt = true;

            startLooking = false;
            finished = true;
            Debug.Log("Fix breakIt");

            HUD.SetActive(true);
            HUDControl.startInstantiate = true;

            // Recentering both the Gvr viewer and VR tracking makes the player's current heading
            // the new forward before head tracking is turned back on.
            GvrViewer.Instance.Recenter();
            UnityEngine.VR.InputTracking.Recenter();
            cameraLook.GetComponent<SmoothMouseLook>().enabled = true;

            _gvrHead.trackRotation = true;

            faderPanel._faderpanel.fadeOut();
            Debug.Log("Fix SmoothMouseLook");
            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                ckikc.enabled = false;
                jmotion.enabled = true;
            }

            if (balance)
            {
                balance = false;
            }

            GetNextWayPoint();
        }

    }

    /// <summary>
    /// Picks the next target and restores the player's physics and view after a leg. The index
    /// bounces between the ends: with three waypoints it visits 0, 1, 2, 1, 0, 1, 2, and so on.
    /// </summary>
    void GetNextWayPoint()
    {
        // Saved constraints are restored only when grounded; joystick schemes keep the body
        // unconstrained so the player can move it.
        if (GetComponent<FPSRigidBodyWalker>().grounded)
        {


            if (GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile || GameSettings._GameControlls == GameSettings.GameControlls.joystickPC)
            {
                body.constraints = RigidbodyConstraints.None;
            }
            else
            {
                body.constraints = bodyconst;
            }
        }

        Debug.Log("Fix grounded");

        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            ckikc.enabled = false;
            jmotion.enabled = true;
        }

        startOnce = false;

        // At the last waypoint the walk turns back. With a single waypoint this makes the index
        // -1, so the target lookup below needs at least two waypoints outside the sniper and
        // static cases.
        if (waypointIndex >= wayPoints.Count - 1)
        {
            reverse = true;
            Debug.Log("1");
            waypointIndex--;
        }
        else
        {
            if (!reverse)
            {
                reverseIsOn = false;
                waypointIndex++;
                Debug.Log("2");
            }
            else if (waypointIndex < 1)
            {
                reverse = false;
                reverseIsOn = true;
                Debug.Log("3");
                waypointIndex++;
            }
            else
            {
                reverseIsOn = true;
                waypointIndex--;
                Debug.Log("4");
            }
        }
        firstrun = true;

        // In sniper and static-drone states the target stays on the first waypoint, though the
        // index still moves.
        if (GamePrefs._gameState != GamePrefs.GameState.SniperMission & droneMissionControl.playerStatic == false)
        {
            target = wayPoints[waypointIndex];
        }
        else
        {
            target = wayPoints[0];
        }


        UnityEngine.VR.InputTracking.Recenter();
        _gvrHead.trackRotation = true;

        faderPanel._faderpanel.fadeOut();
        Debug.Log("Fix _gvrHead");
    }

    /// <summary>
    /// Public ending for a joystick leg: the same restore steps as the Movement arrival branch,
    /// followed by GetNextWayPoint.
    /// </summary>
    public void joysticCheckPoint()
    {
        startMoving = false;

        _inputcontrol.forwardHold = false;
        _inputcontrol.sprintHold = false;


        if (defaultFov != 0)
        {
            _ironsight.defaultFov = defaultFov;
        }


        HUD.SetActive(true);
        breakIt = false;

        if (zoomed)
        {
            _fpsplayer.zoomed = true;
        }
        else
        {
            _fpsplayer.zoomed = false;
        }

        breakIt = true;

        startLooking = false;
        finished = true;


        HUD.SetActive(true);
        HUDControl.startInstantiate = true;

        cameraLook.GetComponent<SmoothMouseLook>().enabled = true;

        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            ckikc.enabled = false;
            jmotion.enabled = true;
        }

        if (balance)
        {
            balance = false;
        }

        GetNextWayPoint();
    }

    /// <summary>
    /// Only sets up the leg: the player walks with their own input while a checkpoint object is
    /// spawned at the target. Later calls in the same leg do nothing, since startOnce stays true.
    /// </summary>
    void MovementJoystick()
    {
        if (!startOnce)
        {
            startMoving = true;
            HUDControl.startInstantiate = false;
            _inputcontrol.enabled = true;
            startOnce = true;

            finished = false;
            startLooking = false;
            currentWaypointTransform = target;

            once++;
            // The reference to this walker is set on CheckPointObj just before it is cloned at the
            // target's position and rotation.
            CheckPointObj.GetComponent<checkpoint>()._pointwalkerComponent = GetComponent<PointWalker>();
            Instantiate(CheckPointObj, target.position, target.rotation);
        }
    }

    /// <summary>
    /// Per-frame working values for Movement; goMovement uses locals of its own instead.
    /// </summary>
    Vector3 currentPosition;
    Quaternion rotation;

    /// <summary>
    /// True while stepping back toward index 0; GetNextWayPoint sets it at the last waypoint and
    /// clears it at index 0.
    /// </summary>
    bool reverse;
    /// <summary>
    /// Set false on forward steps and true in both reversing branches of GetNextWayPoint, including
    /// the turn at index 0.
    /// </summary>
    bool reverseIsOn;
    /// <summary>
    /// Every ending path leaves this set to true.
    /// </summary>
    public static bool breakIt;

    Transform zombie;

}
