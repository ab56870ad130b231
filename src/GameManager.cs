/*
 * Runs the first level as a state machine of Start, Playing, Paused and GameOver, evaluated each
 * frame in Update. During Start everything playable stays hidden until Enter is pressed. Enter
 * then shows the player, UI and animals, parents the camera to cameraPosition, and enables
 * LogicScript so its countdown runs. While Playing, two end conditions are watched: every animal
 * flagged dead by OnTriggerPoof, which loads the Village scene, or LogicScript setting
 * timerHasRunOut, which shows the retry and menu buttons. Escape toggles pause, and UsedSpeedBoost
 * overrides the player's speed until its timer ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TMP_Text mainText;
    public TMP_Text timerText;
    public TMP_Text counterText;
    public TMP_Text UIText;
    public TMP_Text speedTimerText;

    public ScenesManager scenesManager;
    public LogicScript logic;
    float gameTime;

    float speedBoost;
    float speedTimer;

    PlayerMotor playerMotor;
    public float defaultSpeed = 5f;
    /// <summary>
    /// Set to true by LogicScript.CountdownTimer when its timer reaches zero; read only in the
    /// Playing case.
    /// </summary>
    public bool timerHasRunOut;
    /// <summary>
    /// Pause flag flipped by each Escape release; true means paused.
    /// </summary>
    bool cursorState;

    public enum GameState
    {
        Start,
        Playing,
        Paused,
        GameOver  
    }
    /// <summary>
    /// Awake sets Start, which also makes Update ignore Escape until play begins.
    /// </summary>
    GameState m_GameState;

    public float GameTime
    {
        get
        {
            return gameTime;
        }
    }

    public GameState State
    {
        get
        {
            return m_GameState;
        }
    }

    //MAIN MENU STUF

    public Button mainMenuButton;
    public Button newGameButton;
    public Canvas inventoryCanvas;

    public GameObject[] animals;
    public GameObject player;
    public GameObject playerStuff;
    public GameObject controlPanel;

    public enum Scene
    {
        MainMenu,
        Level1,
        Village
    }


    public Transform cameraPosition;
    public Camera cam;

    private void Awake()
    {
        
        m_GameState = GameState.Start;
        // LogicScript stays disabled through the ready screen, so its countdown does not run until
        // Enter is pressed.
        logic.enabled = false;
       
    }
    // Start is called before the first frame update
    void Start()
    {
        // Animals are hidden here and reactivated in the Start case of Update.
        for (int i = 0; i < animals.Length; i++)
        {
            animals[i].SetActive(false);
        }

        playerMotor = player.GetComponent<PlayerMotor>();
        timerText.gameObject.SetActive(false);
        counterText.gameObject.SetActive(false);
        mainMenuButton.gameObject.SetActive(false);
        newGameButton.gameObject.SetActive(false);
        player.gameObject.SetActive(false);
        UIText.gameObject.SetActive(false);
        inventoryCanvas.gameObject.SetActive(false);
        playerMotor.speed = defaultSpeed;
        speedTimerText.text = "";
        mainText.text = "Get Ready\n Put all the animals in the pit!\n (Press Enter)";

    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored in the Start state. Each release flips cursorState, and both ifs below
        // test the flipped value, so exactly one of them runs per press.
        if (Input.GetKeyUp(KeyCode.Escape) && m_GameState != GameState.Start)
        {
            cursorState = !cursorState;
            if (cursorState == true)
            {
                Debug.Log("true");
                m_GameState = GameState.Paused;
                logic.enabled = false;
                controlPanel.gameObject.SetActive(true);

                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                // Passing false keeps the camera's local position and rotation values under
                // cameraPosition instead of preserving its world pose; the resume branch uses the
                // default, which keeps the world pose.
                cam.transform.SetParent(cameraPosition, false);
            }

            if (cursorState == false)
            {
                Debug.Log("false");
                m_GameState = GameState.Playing;
                // The motor has to be re-enabled here because the Paused case disables it on every
                // frame.
                playerMotor.enabled = true;
                logic.enabled = true;
                controlPanel.gameObject.SetActive(false);
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;

                cam.transform.SetParent(cameraPosition);
            }
        }

        switch (m_GameState)
        {
            case GameState.Start:
                if (Input.GetKeyUp(KeyCode.Return))
                {
                    
                    timerText.gameObject.SetActive(true);
                    counterText.gameObject.SetActive(true);
                    player.gameObject.SetActive(true);
                    UIText.gameObject.SetActive(true);
                    inventoryCanvas.gameObject.SetActive(true);
                    cam.transform.SetParent(cameraPosition);
                    mainText.text = "";
                    m_GameState = GameState.Playing;
                    // Enabling LogicScript starts the countdown that will later set
                    // timerHasRunOut.
                    logic.enabled = true;
                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                    

                    for (int i = 0; i < animals.Length; i++)
                    {
                        animals[i].SetActive(true);
                    }

                    Debug.Log("Key pRessed");
                }

                break;
                
            case GameState.Playing:

                bool isGameOver = false;

                // If both conditions hold on the same frame, isGameOver comes from AnimalsDead,
                // and the else-if skips hiding the animals. The later timerHasRunOut test still
                // picks the retry screen.
                if(AnimalsDead())
                {
                    isGameOver = true;
                    Debug.Log("they all dead");
                }

                else if(timerHasRunOut)
                {
                    isGameOver = true;
                    for (int i = 0; i < animals.Length; i++)
                    {
                        animals[i].SetActive(false);
                    }
                }

                if(isGameOver)
                {
                    m_GameState = GameState.GameOver;

                    if (timerHasRunOut)
                    {
                        timerText.gameObject.SetActive(false);
                        counterText.gameObject.SetActive(false);
                        newGameButton.gameObject.SetActive(true);
                        mainMenuButton.gameObject.SetActive(true);
                        Cursor.visible = true;
                        Cursor.lockState = CursorLockMode.None;
                        mainText.text = "TRY AGAIN";
                    }

                    else
                    {
                        // On a win the scene load is requested, and the break leaves the switch
                        // before the speed-boost code.
                        scenesManager.LoadNextScene();
                        break;
                    }
                    
                    
                }

                //speed boosts
                if (speedTimer > 0)
                {
                    // speedTimer counts down in seconds of frame time while the motor is held at
                    // the boost speed. The label rounds to whole seconds, so 75.4 becomes 75 and
                    // shows 01:15.
                    speedTimer -= Time.deltaTime;
                    playerMotor.speed = speedBoost;
                    int seconds = Mathf.RoundToInt(speedTimer);
                    speedTimerText.text = "Speed Boost " + string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
                } 

                else if (speedTimer <= 0)
                {
                    // Without a boost, this branch runs every frame while Playing, so it resets
                    // playerMotor.speed to defaultSpeed each time.
                    speedTimer = 0;
                    playerMotor.speed = defaultSpeed;
                    speedTimerText.text = "";
                }

                break;

            case GameState.Paused: //no movement
                // Keeping the motor disabled each frame is what stops movement while paused; the
                // Escape handler re-enables it.
                player.GetComponent<PlayerMotor>().enabled = false;
                
                player.GetComponent<PlayerMotor>().enabled = false;
                 
                break;

            case GameState.GameOver:

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Counts animals whose OnTriggerPoof.isDead is false, so every entry needs that component. An
    /// empty array counts 0 and returns true.
    /// </summary>
    public bool AnimalsDead()
    {
        int animalsAlive = 0;
        for (int i = 0; i < animals.Length; i++)
        {
            if (animals[i].GetComponent<OnTriggerPoof>().isDead == false)
                animalsAlive++;
        }

        return animalsAlive <= 0;
    }

    /// <summary>
    /// A second call replaces both values, so boosts restart rather than stack. The Playing case
    /// applies the speed starting from the next frame.
    /// </summary>
    public void UsedSpeedBoost(float _speedBoost, float _speedTimer)
    {
        speedBoost = _speedBoost;
        speedTimer = _speedTimer;
        
    }

}
