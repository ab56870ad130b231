/*
 * Toggles the door on each interaction, sets the animator's isOpen flag, plays the open or close
 * clip, and shows the matching prompt message.
 */
using TMPro;
using UnityEngine;

public class Door : Interactable
{
    public Animator animator;
    bool isOpen;

    public AudioSource audioSource;
    public AudioClip doorOpen;
    public AudioClip doorClose;

    private void Start()
    {
        // Replaces any source assigned in the Inspector with the AudioSource on the object tagged
        // AnimalContainer.
        audioSource = GameObject.FindGameObjectWithTag("AnimalContainer").GetComponent<AudioSource>();
    }

    public override void Interact()
    {
        isOpen = !isOpen;

        animator.SetBool("isOpen", isOpen);
        Debug.Log("goop");

        if (isOpen)
        {
            audioSource.PlayOneShot(doorOpen);
            displayMessage = promptMessage2;
        }

        if (!isOpen)
        {
            audioSource.PlayOneShot(doorClose);
            displayMessage = promptMessage;
        }
    }
}
