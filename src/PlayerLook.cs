/*
 * Turns look input into pitch on the camera and yaw on this object, both scaled by frame time and
 * sensitivity.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerLook : MonoBehaviour
{
    public Camera cam;
    public float xSensitivity = 30f;
    private float ySensitivity = 30f;
    public float xLookLimit = 80f;
    private float xRotation = 0f;

    public void ProcessLook(Vector2 input)
    {
        float mouseX = input.x;
        float mouseY = input.y;

        // Calculate camera rotation for looking up and down
        xRotation -= mouseY * Time.deltaTime * ySensitivity;
        // Pitch is clamped to plus or minus xLookLimit (80 degrees by default), so the view cannot
        // flip over.
        xRotation = Mathf.Clamp(xRotation, -xLookLimit, xLookLimit);
        cam.transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        // Rotate the player body for side-to-side movement
        cam.transform.Rotate(Vector3.right * (mouseY * Time.deltaTime)* ySensitivity);
        // Yaw turns this object around its own up axis, by mouseX times frame time times
        // xSensitivity.
        transform.Rotate(Vector3.up * (mouseX * Time.deltaTime) * xSensitivity);



    }

    
    }
