/*
 * Toggles a note on each interaction. Opening shows the note image, fills its label from noteTxt
 * and hides the note object in the world; closing restores both. The page-turn clip plays either
 * way.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Note : Interactable
{
    public TextAsset noteTxt;
    public Image note;
    public TMP_Text noteText;
    public GameObject noteObj;

    public VillageManager villageManager;

    private AudioSource audioSource;
    public AudioClip pageTurn;

    bool isOpen;

    private void Start()
    {
        // The audio source comes from the AnimalContainer-tagged object, which must exist before
        // Interact is called.
        audioSource = GameObject.FindGameObjectWithTag("AnimalContainer").GetComponent<AudioSource>();
    }

    public override void Interact()
    {
        isOpen = !isOpen;

        if (isOpen)
        {
            note.gameObject.SetActive(true);
            noteText.text = noteTxt.text;
            noteObj.gameObject.SetActive(false);
            audioSource.PlayOneShot(pageTurn);
        }

        if (!isOpen)
        {
            note.gameObject.SetActive(false);
            noteObj.gameObject.SetActive(true);
            audioSource.PlayOneShot(pageTurn);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
