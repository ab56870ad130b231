/*
 * Runs the village scene's 60-second countdown. CountdownTimer shows MM:SS and subtracts frame
 * time. Update adds a hurry-up warning in the last five seconds and loads the second level once
 * the timer reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class VillageLogic : MonoBehaviour
{
    public ScenesManager scenesManager;
    public TMP_Text mainText;
    public TMP_Text timerText;
    public float timer = 60f;

    [ContextMenu("Increase Score")]
    // Start is called before the first frame update
    void Start()
    {
        mainText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        CountdownTimer();

        // From 5 seconds down, the warning is rewritten every frame with the rounded time left, so
        // 4.6 shows 5.
        if(timer <= 5f)
        {
            int seconds = Mathf.RoundToInt(timer);
            mainText.text = "You have " + seconds.ToString() + " seconds! hurry up!";
        }

        // CountdownTimer has just subtracted frame time, so the first frame that goes to zero or
        // below triggers the load.
        if(timer <= 0f)
        {
            scenesManager.LoadSecondLevel();
        }
    }
    

    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void CountdownTimer()
    {
        int roundedTimer = Mathf.RoundToInt(timer);
        timerText.text = string.Format("{0:D2}:{1:D2}", roundedTimer / 60, roundedTimer % 60);
        
        if (timer <= 0)
        {
            timer = 0;
        }

        else
        {
            timer -= Time.deltaTime;
        }
    }
}
