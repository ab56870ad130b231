/*
 * Loads scenes by name. It has fixed methods for Level1, MainMenu, Village and Level2, plus
 * LoadScene, which uses the Scene enum member's name. Enum names must therefore match scene names
 * in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesManager : MonoBehaviour
{
    public static ScenesManager instance;

    public enum Scene
    {
        MainMenu,
        Level1,
        Village,
        Level2
    }

    private void Awake()
    {
        // Each Awake overwrites the static, so the copy awakened last is the one referenced.
        instance = this;
    }

    public void LoadScene(Scene scene)
    {
        SceneManager.LoadScene(scene.ToString());
    }

    public void LoadNewGame()
    {
        SceneManager.LoadScene("Level1");
    }

    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void LoadNextScene()
    {
        SceneManager.LoadScene("Village");
    }

    public void LoadSecondLevel()
    {
        SceneManager.LoadScene("Level2");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
