/*
 * Connects the PlayerInput action asset to the player scripts. Awake creates the asset and routes
 * Jump and Crouch to PlayerMotor. Update passes the movement and look vectors each frame, but only
 * to components that are enabled. OnEnable and OnDisable switch the OnFoot map.
 */
using System.Runtime.ExceptionServices;
using UnityEngine;
using static PlayerInput;

public class InputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    public PlayerInput.OnFootActions onFoot;

    private PlayerMotor motor;
    private PlayerLook look;
    PlayerInteract playerInteract;


    private void Awake()
    {
        playerInput = new PlayerInput();
        onFoot = playerInput.OnFoot;

        // The true argument lets the search also return a motor on an inactive object.
        motor = FindObjectOfType<PlayerMotor>(true);
        look = GetComponent<PlayerLook>();

        onFoot.Jump.performed += ctx => motor.Jump();
        onFoot.Crouch.performed += ctx => motor.Crouch();
    }

    private void Update()
    {
        if (motor.enabled) motor.ProcessMove(onFoot.Movement.ReadValue<Vector2>());
        if (look.enabled) look.ProcessLook(onFoot.Look.ReadValue<Vector2>());

    }

    private void OnEnable()
    {
        onFoot.Enable();
    }

    private void OnDisable()
    {
        onFoot.Disable();
    }
}
