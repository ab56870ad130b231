/*
 * Toggles the chest between open and closed on each interaction, mirrors that state into two
 * animators, and shows promptMessage2 while open.
 */
using UnityEngine;
using TMPro;


public class Chest : Interactable
{

    public Animator animator;
    public Animator FTanimator;
    bool isOpen, chestOpen;

    public override void Interact()
    {
        isOpen = !isOpen;
        chestOpen = !chestOpen;

        animator.SetBool("isOpen", isOpen);
        FTanimator.SetBool("chestOpen", chestOpen);
        Debug.Log("goop");

        if (isOpen)
            displayMessage = promptMessage2;
        else
            displayMessage = promptMessage;
    }
}
