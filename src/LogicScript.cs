/*
 * Keeps the first level's score and a 60-second countdown shown as MM:SS. At zero it sets
 * timerHasRunOut on GameManager. GameManager enables this component only during play, so pausing
 * also stops the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LogicScript : MonoBehaviour
{
    public GameManager gameManager;
    public int playerScore;
    public TMP_Text scoreText;
    public TMP_Text timerText;
    public float timer = 60f;

    [ContextMenu("Increase Score")]
    

    // Update is called once per frame
    void Update()
    {
        CountdownTimer();
    }

    public void AddScore(int scoreToAdd)
    {
        playerScore += scoreToAdd;
        scoreText.text = playerScore.ToString();
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void CountdownTimer()
    {
        // The value is rounded and then split, so 61.4 becomes 61 and displays 01:01.
        int roundedTimer = Mathf.RoundToInt(timer);
        timerText.text = string.Format("{0:D2}:{1:D2}", roundedTimer / 60, roundedTimer % 60);
        
        if (timer <= 0)
        {
            timer = 0;
            gameManager.timerHasRunOut = true;
        }

        else
        {
            timer -= Time.deltaTime;
        }
    }
}
