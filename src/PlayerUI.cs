/*
 * Finds the TextMeshPro text tagged promptText, on Start or when Setup is called, and writes
 * prompt messages to it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{

    private TextMeshProUGUI promptText;
    private void Start()
    {
        promptText= GameObject.FindGameObjectWithTag("promptText").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Repeats the Start lookup, so another component can bind the text on demand.
    /// </summary>
    public void Setup()
    {
        promptText = GameObject.FindGameObjectWithTag("promptText").GetComponent<TextMeshProUGUI>();
    }

   


    // Update the prompt message on the UI
    public void UpdateText(string promptMessage)
    {
        promptText.text = promptMessage;
    }

}
