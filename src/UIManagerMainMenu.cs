/*
 * Switches the main menu between its button view and a controls view. Awake wires Quit to
 * Application.Quit and the controls and back buttons to their handlers, then hides the back
 * button, its shadow and the controls panel. OnControls hides the start, quit and controls
 * buttons, their shadow images and the title text, and shows the panel and back button. OnBack
 * reverses those exact changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ScenesManager;

public class UIManagerMainMenu : MonoBehaviour
{
    public GameObject mainText;
    public Button quitButton;
    public Button startButton;
    public Button controlsButton;
    public GameObject controlsPanel;
    public Button backButton;
    public Image quitShadow;
    public Image startShadow;
    public Image backShadow;
    public Image controlsShadow;


    private void Awake()
    {
        // Application.Quit has no effect inside the editor; it only closes a built player.
        quitButton.onClick.AddListener(Application.Quit);
        controlsButton.onClick.AddListener(OnControls);
        backButton.onClick.AddListener(OnBack);
        // The starting state matches OnBack's result, so the two handlers can alternate
        // indefinitely.
        backButton.gameObject.SetActive(false);
        controlsPanel.SetActive(false);
        backShadow.gameObject.SetActive(false);
    }

    public void OnControls()
    {
        controlsPanel.SetActive(true);
        quitButton.gameObject.SetActive(false);
        startButton.gameObject.SetActive(false);
        controlsButton.gameObject.SetActive(false);
        controlsShadow.gameObject.SetActive(false);
        quitShadow.gameObject.SetActive(false);
        startShadow.gameObject.SetActive(false);
        backButton.gameObject.SetActive(true);
        backShadow.gameObject.SetActive(true);
        mainText.SetActive(false);

    }

    public void OnBack()
    {
        quitButton.gameObject.SetActive(true);
        startButton.gameObject.SetActive(true);
        controlsButton.gameObject.SetActive(true);
        controlsShadow.gameObject.SetActive(true);
        quitShadow.gameObject.SetActive(true);
        startShadow.gameObject.SetActive(true);
        controlsPanel.SetActive(false);
        backButton.gameObject.SetActive(false);
        backShadow.gameObject.SetActive(false);
        mainText.SetActive(true);
    }
}
