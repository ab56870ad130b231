/*
 * Enables the note image when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteAppear : MonoBehaviour
{
    [SerializeField]
    private Image noteImage;


    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            noteImage.enabled = true;
        }
    }

}
