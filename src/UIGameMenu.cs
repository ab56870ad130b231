/*
 * Wires the new-game button on Awake, so a click asks the shared ScenesManager instance to start a
 * new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameMenu : MonoBehaviour
{
    [SerializeField]
    private Button m_NewGameButton;     // Button to load the level 1 scene
  


    void Awake()
    {
        m_NewGameButton.onClick.AddListener(LoadNewGame);
    }

    void LoadMainMenu()
    {
        ScenesManager.instance.LoadMainMenu();
    }

    void LoadNewGame()
    {
        ScenesManager.instance.LoadNewGame();
    }
}
