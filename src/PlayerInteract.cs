/*
 * Each frame, clears the prompt, then casts a ray from the main camera along its view, up to
 * distance, on the masked layers. If the hit collider has an Interactable, its displayMessage is
 * shown and a right-click calls Interact.
 */
using UnityEngine;
using TMPro;


public class PlayerInteract : MonoBehaviour
{
    private Camera cam;
    [SerializeField]
    public float distance = 3f;
    [SerializeField]
    private LayerMask mask;
    private PlayerUI playerUI;
    private InputManager inputManager;
    public AudioClip clip;
    public AudioSource audioSource;

    
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        playerUI = GetComponent<PlayerUI>();
        inputManager = GetComponent<InputManager>();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing first empties the prompt on any frame where the ray finds no interactable.
        playerUI.UpdateText(string.Empty);
        Ray ray = new Ray(cam.transform.position, cam.transform.forward);
        Debug.DrawRay(ray.origin, ray.direction * distance);

        RaycastHit hitInfo;

        if (Physics.Raycast(ray, out hitInfo, distance, mask))
        {
            Interactable interactable= hitInfo.collider.GetComponent<Interactable>();
            if (interactable != null)
            {
                playerUI.UpdateText(interactable.displayMessage);
                
                if (Input.GetKeyDown(KeyCode.Mouse1))
                {
                    interactable.Interact();

                }
            }
        }
        // The click sound plays on every right-click, whether or not an interactable was hit.
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
