/*
 * Moves the CharacterController relative to the main camera using the CnInputManager axes. It
 * turns the object to face the way it moves and adds gravity every frame to keep it on the ground.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;

    public float MovementSpeed = 10f;

    void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        // Vertical input goes into y, not z: after TransformDirection the camera's up axis, once
        // flattened, points forward along the ground for a camera tilted downward.
        Vector3 input = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        Vector3 movement = Vector3.zero;

        // if player pressed something
        if (input.sqrMagnitude > 0.001f)
        {
            movement = _mainCameraTransform.TransformDirection(input);
            movement.y = 0f;
            movement.Normalize();

            // Facing changes only while there is input, so the character keeps its last heading
            // when it stops.
            _transform.forward = movement;
            movement *= MovementSpeed;
        }

        // I need something that makes object to stick to the ground
        movement += Physics.gravity;

        // move our character
        _characterController.Move(movement*Time.deltaTime);
    }
}
