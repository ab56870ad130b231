/*
 * Base for objects the player can interact with; on Awake, displayMessage is set from
 * promptMessage.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public abstract class Interactable : MonoBehaviour
{
    public string promptMessage;
    public string promptMessage2;
    public string displayMessage;
    public abstract void Interact();

    private void Awake()
    {
        displayMessage = promptMessage;
    }

}
