/*
 * Moves the player, found through its PlayerMotor even when inactive, to this object's position at
 * start, then locks and hides the cursor.
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    GameObject player;
    CharacterController controller;
    // Start is called before the first frame update
    void Start()
    {
        DelayedStart();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void DelayedStart()
    {
        player = FindObjectOfType<PlayerMotor>(true).gameObject;
        controller = player.GetComponent<CharacterController>();
        // The CharacterController is switched off while the position is set, because an enabled
        // controller can override a direct transform change.
        controller.enabled = false;
        player.transform.position = transform.position;
        controller.enabled = true;
    }


}
