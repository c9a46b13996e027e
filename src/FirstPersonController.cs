/*
 * Drives a first-person character through a CharacterController: each unpaused frame, Update reads
 * movement keys, turns the body and camera with the mouse, handles jump and crouch, then moves the
 * controller once. These steps share moveDirection, whose horizontal part is rebuilt every frame
 * while its vertical part carries jump speed and gravity from frame to frame. Awake caches
 * components before Start places the player at a spawn point read from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class FirstPersonController : MonoBehaviour
{

    [Header("Functional Options")]
    [SerializeField] private bool canJump = true;
    [SerializeField] private bool canCrouch = true;
    [SerializeField] private bool canInteract = true;

    [Header("Controls")]
    [SerializeField] private KeyCode jumpKey = KeyCode.Space;
    [SerializeField] private KeyCode crouchKey = KeyCode.LeftControl;
    [SerializeField] private KeyCode interactKey = KeyCode.Mouse0;

    [Header("Movement Parameters")]
    [SerializeField] private float MoveSpeed = 4.0f;
    [SerializeField] private float CrouchSpeed = 2.0f;

    [Header("Look Parameters")]
    [SerializeField, Range(1, 10)] private float lookSpeedX = 2.0f;
    [SerializeField, Range(1, 10)] private float lookSpeedY = 2.0f;
    [SerializeField, Range(1, 180)] private float upperLookLimit = 80.0f;
    [SerializeField, Range(1, 180)] private float lowerLookLimit = 80.0f;

    [Header("Jumping Parameters")]
    [SerializeField] private float jumpForce = 7.0f;
    [SerializeField] private float Gravity = 30.0f;

    [Header("Crouch Parameters")]
    [SerializeField] private float crouchHeight = .5f;
    [SerializeField] private float standingHeight = 1.7f;
    [SerializeField] private float timeToCrouch = 0.25f;
    [SerializeField] private Vector3 crouchingCenter = new Vector3(0, 0.5f, 0);
    [SerializeField] private Vector3 standingCenter = new Vector3(0, 0, 0);
    private bool isCrouching;
    private bool duringCrouchAnimation;

    public bool CanMove { get; private set; } = true;
    private bool ShouldJump => Input.GetKeyDown(jumpKey) && characterController.isGrounded;
    private bool ShouldCrouch => Input.GetKeyDown(crouchKey) && !duringCrouchAnimation && characterController.isGrounded;

    private Camera playerCamera;
    private CharacterController characterController;
    Transform CharacterTransform;
    private Vector3 moveDirection;
    private Vector2 currentInput;
    private float rotationX = 0;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = true;

        // Keys that were never saved read as 0, so a first run spawns at the world origin.
        Vector3 spawnPos = new Vector3(PlayerPrefs.GetFloat("x"), PlayerPrefs.GetFloat("y"), PlayerPrefs.GetFloat("z"));
        setPos(spawnPos);
    }

    void Awake()
    {
        playerCamera = GetComponentInChildren<Camera>();
        characterController = GetComponent<CharacterController>();
        CharacterTransform = this.gameObject.GetComponent<Transform>();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = true;
    }

    void Update()
    {
        if (CanMove && !PauseMenu.GameIsPaused)
        {
            HandleMovementInput();
            HandleMouseLook();

            if (canJump)
            {
                HandleJump();
            }

            if (canCrouch)
            {
                HandleCrouch();
            }

            // Move runs last so it uses the horizontal input, jump speed and gravity set earlier
            // in this frame.
            ApplyFinalMovements();
        }
    }

    public Vector3 position()
    {
        return CharacterTransform.position;
    }

    /// <summary>
    /// isGrounded reflects the last Move call, so this answers for the previous frame's movement.
    /// </summary>
    public bool grounded()
    {
        return characterController.isGrounded;
    }
    public void setPos(Vector3 position)
    {
        CharacterTransform.position = position;
    }

    void HandleCrouch()
    {
        if (ShouldCrouch)
            StartCoroutine(CrouchStand());
    }

    void HandleJump()
    {
        if (ShouldJump)
            moveDirection.y = jumpForce;
    }

    void ApplyFinalMovements()
    {
        // Gravity builds only while airborne: with Gravity 30 and a 0.02 s frame, y drops by 0.6
        // per frame, so a jump of 7 peaks after about 0.23 s.
        if (!characterController.isGrounded)
        {
            moveDirection.y -= Gravity * Time.deltaTime;
        }

        characterController.Move(moveDirection * Time.deltaTime);
    }

    void HandleMouseLook()
    {
        // Subtracting mouse Y makes an upward mouse move tilt the camera up; the clamp keeps pitch
        // between -upperLookLimit and lowerLookLimit, -80 to 80 by default. Pitch goes to the
        // camera only, yaw to the whole body.
        rotationX -= Input.GetAxis("Mouse Y") * lookSpeedY;
        rotationX = Mathf.Clamp(rotationX, -upperLookLimit, lowerLookLimit);
        playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
        transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeedX, 0);
    }

    void HandleMovementInput()
    {
        // x holds forward speed and y sideways speed, not normalised, so full forward and right
        // input at MoveSpeed 4 gives a diagonal speed of about 5.66.
        currentInput = new Vector2((isCrouching ? CrouchSpeed : MoveSpeed) * Input.GetAxis("Vertical"), (isCrouching ? CrouchSpeed : MoveSpeed) * Input.GetAxis("Horizontal"));

        // Vertical speed is saved and restored so rebuilding the horizontal direction does not
        // cancel a jump or fall.
        float moveDirectionY = moveDirection.y;
        moveDirection = (transform.TransformDirection(Vector3.forward) * currentInput.x) + (transform.TransformDirection(Vector3.right) * currentInput.y);
        moveDirection.y = moveDirectionY;
    }

    private IEnumerator CrouchStand()
    {
        // Standing up is refused when something lies within 1 unit above the camera, so the player
        // cannot stand into a ceiling.
        if (isCrouching && Physics.Raycast(playerCamera.transform.position, Vector3.up, 1f))
            yield break;

        // This flag blocks ShouldCrouch, so a second crouch cannot start until this change
        // finishes.
        duringCrouchAnimation = true;

        float timeElapsed = 0;
        float targetHeight = isCrouching ? standingHeight : crouchHeight;
        float currentHeight = characterController.height;
        Vector3 targetCenter = isCrouching ? standingCenter : crouchingCenter;

        Vector3 currentCenter = characterController.center;

        // Height and center are interpolated over timeToCrouch seconds; going from 1.7 to 0.5 over
        // 0.25 s gives about 1.1 at 0.125 s. The values are set exactly afterwards because the
        // loop stops before t reaches 1.
        while (timeElapsed < timeToCrouch)
        {
            characterController.height = Mathf.Lerp(currentHeight, targetHeight, timeElapsed / timeToCrouch);
            characterController.center = Vector3.Lerp(currentCenter, targetCenter, timeElapsed / timeToCrouch);
            timeElapsed += Time.deltaTime;
            yield return null;
        }

        characterController.height = targetHeight;
        characterController.center = targetCenter;

        isCrouching = !isCrouching;

        duringCrouchAnimation = false;
    }
}
