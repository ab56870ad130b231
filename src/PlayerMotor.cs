/*
 * Moves a CharacterController from input at a set speed, with a separately integrated vertical
 * velocity. It handles jump and crouch toggles and copies movement state into Animator bools.
 * Update eases crouch height over about a second and holds vertical velocity slightly negative on
 * the ground. ProcessMove, Jump and Crouch are called from outside.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour
{
    private CharacterController controller;
    private Vector3 playerVelocity;
    public bool isGrounded;
    private bool crouching;
    private bool lerpCrouch;
    private float crouchTimer = 1;
    private bool isRunning;
    private bool isIdle = true;
    private Animator animator;
    

    [Header("Parameters for Player")]
    public float speed = 5f;
    public float gravity = -9.8f;
    public float jumpHeight = 3f;


    void Start()
    {

        controller = GetComponent<CharacterController>();
        animator = GetComponentInChildren<Animator>();
        
    }

    void Update()
    {
        isGrounded = controller.isGrounded;

        if (lerpCrouch)
        {
            crouchTimer += Time.deltaTime;
            // p is elapsed time squared; after 0.5 s it is 0.25. Because each frame lerps from the
            // current height, the height closes on the target faster than linearly, and the
            // transition ends once p passes 1.
            float p = crouchTimer / 1f;
            p *= p;
            if (crouching)
            {
                controller.height = Mathf.Lerp(controller.height, 0.5f, p);
                // Speed is overwritten every frame of the transition (3 when crouched, 5 when
                // standing), replacing any value set elsewhere.
                speed = 3;
            }
            else
            {
                controller.height = Mathf.Lerp(controller.height, 1f, p);
                speed = 5;
            }
            if (p > 1)
            {
                lerpCrouch = false;
                crouchTimer = 0f;
            }
        }


        if (isGrounded && playerVelocity.y < 0)
            playerVelocity.y = -2f;


        if (isRunning)
        {
            animator.SetBool("isRunning", true);
        }
        else
        {
            animator.SetBool("isRunning", false);
        }
        if (isIdle)
        {
            animator.SetBool("isIdle", true);
        }
        else
        {
            animator.SetBool("isIdle", false);

        }
    }

    // Function to process the player movement input
    public void ProcessMove(Vector2 input)
    {
        Vector3 moveDirection = Vector3.zero;
        moveDirection.x = input.x;
        moveDirection.z = input.y;
        // isIdle is true only for zero input; Update then passes it to the Animator.
        isIdle = moveDirection == Vector3.zero;

        if (moveDirection != Vector3.zero)
        {
            animator.SetBool("isWalking", true);
        }
        else
        {
            animator.SetBool("isWalking", false);
        }
        if (moveDirection == Vector3.zero)
        {
            animator.SetBool("isIdle", true);
        }

        // Input is turned from local to world space, so forward follows the player's facing.
        controller.Move(transform.TransformDirection(moveDirection) * speed * Time.deltaTime);
        // Gravity accumulates on every call, and the vertical move is a second Move call in the
        // same frame.
        playerVelocity.y += gravity * Time.deltaTime;
        controller.Move(playerVelocity * Time.deltaTime);
    }

    public void Jump()
    {
        if (isGrounded)
        {
            // Takeoff speed is sqrt(jumpHeight * -3 * gravity); with the defaults of 3 and -9.8,
            // that is sqrt(88.2), about 9.39.
            playerVelocity.y = Mathf.Sqrt(jumpHeight * -3.0f * gravity);
        }
    }

    public void Crouch()
    {
        // Each call flips the crouch state and restarts the height transition from zero.
        crouching = !crouching;
        crouchTimer = 0;
        lerpCrouch = true;
    }




}
