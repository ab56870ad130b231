using UnityEngine;
using TMPro;

/// <summary>
/// Displays the game version number
/// </summary>
public class Version : MonoBehaviour
{
    public TMP_Text versionText; // The UI object to display the text

    private void Start()
    {
        // Set this text to equal to the version in The Project Settings
        versionText.text = "Version " + Application.version;
    }

    void Update()
    {
        
    }
}
