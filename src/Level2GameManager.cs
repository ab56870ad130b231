/*
 * Runs the second level with a Start, Playing, Paused and GameOver loop, with Level2Logic
 * supplying the countdown. Start looks up the player, camera rig, player stuff object and
 * inventory canvas by tag. It then hides the player, UI, animals and speed-boost pickups, and
 * shows the intro text until Enter is pressed. While Playing, all animals dead per OnTriggerPoof
 * loads the Credits scene, while Level2Logic setting timerHasRunOut shows the retry and menu
 * buttons. Escape toggles pause, and UsedSpeedBoost sets a temporary player speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Level2GameManager : MonoBehaviour
{
    public TMP_Text mainText;
    public TMP_Text timerText;
    public TMP_Text counterText;
    public TMP_Text speedTimerText;
    public ScenesManager scenesManager;
    public Level2Logic logic;
    public Button mainMenuButton;
    public Button newGameButton;
    /// <summary>
    /// This and the other private object references are filled by tag lookups in Start, so the
    /// scene needs objects tagged Player, CameraRig, Stuff and inventory.
    /// </summary>
    Canvas inventoryCanvas;

    public GameObject[] animals;

    public GameObject[] speedBoosts;

    GameObject player;

    public GameObject controlPanel;
    Transform cameraPosition;
    Transform playerStuff;
    Camera cam;
    PlayerMotor playerMotor;

    /// <summary>
    /// Starts at 15 and is replaced by whatever value UsedSpeedBoost receives.
    /// </summary>
    float speedBoost = 15f;
    float speedTimer;
    float gameTime;
    public float defaultSpeed = 5f;
    public bool timerHasRunOut;
    bool cursorState;

    public enum GameState
    {
        Start,
        Playing,
        Paused,
        GameOver  
    }
    GameState m_GameState;

    public enum Scene
    {
        MainMenu,
        Level1,
        Village,
        Level2
    }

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

    private void Awake()
    {
        
        m_GameState = GameState.Start;
        // Level2Logic stays disabled until Enter, so its countdown starts only with play.
        logic.enabled = false;
       
    }
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        cameraPosition = GameObject.FindGameObjectWithTag("CameraRig").transform;
        cam = Camera.main;
        playerStuff = GameObject.FindGameObjectWithTag("Stuff").transform;
        inventoryCanvas = GameObject.FindGameObjectWithTag("inventory").GetComponent<Canvas>();
        playerMotor = player.GetComponent<PlayerMotor>();
        playerMotor.enabled = true;
        speedTimerText.text = "";

        for (int i = 0; i < animals.Length; i++)
        {
            animals[i].SetActive(false);
        }
        
        // Speed-boost pickups are hidden along with the animals and come back in the Start case of
        // Update.
        for (int i = 0; i < speedBoosts.Length; i++)
        {
            speedBoosts[i].SetActive(false);
        }

        timerText.gameObject.SetActive(false);
        counterText.gameObject.SetActive(false);
        mainMenuButton.gameObject.SetActive(false);
        newGameButton.gameObject.SetActive(false);
        player.gameObject.SetActive(false);
        inventoryCanvas.gameObject.SetActive(false);
        // Before play the camera hangs under the player stuff object; pressing Enter moves it to
        // the camera rig.
        cam.transform.SetParent(playerStuff);
        mainText.text = "Oh no! \n the animals made it closer to the village.. \n save the village! \n (press enter)";
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored during Start. Each release flips cursorState, and since both ifs test
        // the flipped value, exactly one branch runs per press.
        if (Input.GetKeyUp(KeyCode.Escape) && m_GameState != GameState.Start)
        {
            cursorState = !cursorState;
            if (cursorState == true)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                m_GameState = GameState.Paused;
                logic.enabled = false;
                controlPanel.gameObject.SetActive(true);
            }

            if (cursorState == false)
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
                m_GameState = GameState.Playing;
                // Re-enabling is required because the Paused case disables the motor on every
                // frame.
                playerMotor.enabled = true;
                logic.enabled = true;
                controlPanel.gameObject.SetActive(false);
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
                    inventoryCanvas.gameObject.SetActive(true);
                    cam.transform.SetParent(cameraPosition);
                    mainText.text = "";
                    m_GameState = GameState.Playing;
                    // Enabling Level2Logic starts the countdown that will later set
                    // timerHasRunOut.
                    logic.enabled = true;
                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                    

                    for (int i = 0; i < animals.Length; i++)
                    {
                        animals[i].SetActive(true);
                    }

                    for (int i = 0; i < speedBoosts.Length; i++)
                    {
                        speedBoosts[i].SetActive(true);
                    }
                    
                }

                break;
                
            case GameState.Playing:

                bool isGameOver = false;

                // When both conditions hold on one frame, AnimalsDead sets isGameOver and the
                // animals are not hidden. The timerHasRunOut test below still chooses the retry
                // screen.
                if(AnimalsDead() == true)
                {
                    isGameOver = true;
                }

                else if(timerHasRunOut == true)
                {
                    isGameOver = true;
                    for (int i = 0; i < animals.Length; i++)
                    {
                        animals[i].SetActive(false);
                    }
                }

                if(isGameOver == true)
                {
                    m_GameState = GameState.GameOver;

                    if (timerHasRunOut == true)
                    {
                        timerText.gameObject.SetActive(false);
                        counterText.gameObject.SetActive(false);
                        newGameButton.gameObject.SetActive(true);
                        mainMenuButton.gameObject.SetActive(true);
                        Cursor.visible = true;
                        Cursor.lockState = CursorLockMode.None;
                        mainText.text = "Oh no you weren't fast enough..";
                    }

                    else
                    {
                        // A win loads the Credits scene by name, and the break skips the
                        // speed-boost code for this frame.
                        SceneManager.LoadScene("Credits");
                        break;
                    }
                    
                    
                }

                //speed boosts
                if (speedTimer > 0)
                {
                    // Counts down by frame time while holding the motor at boost speed. The label
                    // rounds to whole seconds, so 9.6 shows 00:10.
                    speedTimer -= Time.deltaTime;
                    playerMotor.speed = speedBoost;
                    int seconds = Mathf.RoundToInt(speedTimer);
                    speedTimerText.text = "Speed Boost " + string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
                } 

                else if (speedTimer <= 0.0f)
                {
                    // Clamped at zero, this branch runs every Playing frame without a boost and
                    // resets the motor to defaultSpeed each time.
                    speedTimer = 0.0f;
                    
                    playerMotor.speed = defaultSpeed;
                    speedTimerText.text = "";
                }

                break;

            case GameState.Paused: //no movement
                // Disabling the motor each frame keeps the player still while paused; resuming via
                // Escape turns it back on.
                player.GetComponent<PlayerMotor>().enabled = false;
                
                player.GetComponent<PlayerMotor>().enabled = false;
                 
                break;

            case GameState.GameOver:

                break;
        }
    }

    /// <summary>
    /// Counts animals whose OnTriggerPoof.isDead is false, and each entry must carry that
    /// component. An empty array yields 0 alive, so the result is true.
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
    /// A second call overwrites both values, so boosts restart rather than add up. The Playing case
    /// applies them from the next frame.
    /// </summary>
    public void UsedSpeedBoost(float _speedBoost, float _speedTimer)
    {
        speedBoost = _speedBoost;
        speedTimer = _speedTimer;
        
    }

}
