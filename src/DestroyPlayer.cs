/*
 * On start, destroys the tagged player object and the Canvas component on the tagged inventory
 * object. After that, Escape toggles the cursor between locked-hidden and free-visible.
 */
using UnityEngine;

public class DestroyPlayer : MonoBehaviour
{
    private GameObject player;
    private Canvas inventoryCanvas;
    private bool cursorState;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        inventoryCanvas = GameObject.FindGameObjectWithTag("inventory").GetComponent<Canvas>();
        Destroy(player);
        Destroy(inventoryCanvas);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // cursorState starts false, so the first Escape press shows and frees the cursor.
            cursorState = !cursorState;

            if (!cursorState)
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;

            }
            if (cursorState)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;

            }
        }
    }
}
