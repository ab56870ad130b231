/*
 * Runs the village scene as a small state machine. Start hides the player, the tools, the HUD
 * texts and the inventory canvas, and parks the camera under the tagged Stuff object. Enter in the
 * Start state reveals them, moves the camera to the rig, enables logic and begins Playing. After
 * that, Escape toggles between Paused and Playing. While Playing, a boost set through
 * UsedSpeedBoost counts down, driving the player's speed and an mm:ss label, and setting the
 * public timerHasRunOut moves the game to GameOver.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;
using System.Security.AccessControl;
using UnityEngine.Rendering;
using TMPro;

public class VillageManager : MonoBehaviour
{
    public enum Scene
    {
        MainMenu,
        Level1,
        Village
    }
    public enum GameState
    {
        Start,
        Playing,
        GameOver,
        Paused,
    }
    
    /// <summary>
    /// Boosted speed; it starts at 15 and is replaced by UsedSpeedBoost.
    /// </summary>
    private float speed = 15f;
    public float defaultSpeed = 5f;

    public TMP_Text mainText;
   
    public TMP_Text timerText;
    public TMP_Text warningText;
    public TMP_Text speedBoostText;

    private Canvas inventoryCanvas;
    private PlayerMotor playerMotor;

    public ScenesManager scenesManager;
    public VillageLogic logic;

    public GameObject player;
    public GameObject controlPanel;
    public GameObject flamethrower;
    public GameObject basket;
    public Transform cameraPosition;
    public Transform playerStuff;
    public Camera cam;
    public float GameTime => gameTime;
    private float gameTime;

    /// <summary>
    /// Seconds of boost left; zero or less means the default speed applies.
    /// </summary>
    float speedTimer;

    private GameState m_GameState;
    public GameState State => m_GameState;


    public bool timerHasRunOut = false;
    /// <summary>
    /// True while paused; each Escape release outside the Start state flips it.
    /// </summary>
    public bool cursorState = false;



    private void Awake()
    {
        m_GameState = GameState.Start;
        // logic stays disabled until Enter starts play.
        logic.enabled=false;
    }


    // Start is called before the first frame update
    void Start()
    {
        playerStuff = GameObject.FindGameObjectWithTag("Stuff").transform;
        player = GameObject.FindGameObjectWithTag("Player");
        cameraPosition = GameObject.FindGameObjectWithTag("CameraRig").transform;
        inventoryCanvas = GameObject.FindGameObjectWithTag("inventory").GetComponent<Canvas>();
        playerMotor = player.GetComponent<PlayerMotor>();
        playerMotor.enabled = true;
        player.GetComponent<PlayerLook>().enabled = true;
        cam = Camera.main;
        // The player starts at the boosted speed here, but on the first Playing frame with no
        // boost time the speed is reset to defaultSpeed.
        playerMotor.speed = speed;

        timerText.gameObject.SetActive(false);
        player.gameObject.SetActive(false);
        flamethrower.SetActive(false);
        basket.SetActive(false);
        warningText.gameObject.SetActive(false);
        speedBoostText.gameObject.SetActive(false);
        inventoryCanvas.gameObject.SetActive(false);
        cam.transform.SetParent(playerStuff);

        mainText.text = "You made it! \n now take a look around.. \n quickly!\n (Press Enter)";

    }

    private void Update()
    {
        // Escape is ignored in the Start state, so the intro cannot be paused; GetKeyUp reacts
        // when the key is released.
        if (Input.GetKeyUp(KeyCode.Escape) && m_GameState != GameState.Start)
        {
            cursorState = !cursorState;

            if (cursorState == true)
            {

                // Switch to the pause menu
                Debug.Log("true");
                m_GameState = GameState.Paused;
                logic.enabled = false;
                controlPanel.gameObject.SetActive(true);

                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;

            }
            // Both ifs test the already-flipped value, so exactly one of them runs per press.
            if (cursorState == false)
            {
                Debug.Log("false");
                m_GameState = GameState.Playing;
                // Re-enabling motor and look undoes what the Paused case turns off every frame.
                playerMotor.enabled = true;
                player.GetComponent<PlayerLook>().enabled = true;
                logic.enabled = true;
                controlPanel.gameObject.SetActive(false);
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }
        }
        switch (m_GameState)
        {
            case GameState.Start:
                
                if (Input.GetKeyUp(KeyCode.Return))
                {
                    timerText.gameObject.SetActive(true);
                    player.gameObject.SetActive(true);
                    // The camera is reparented to the rig and snapped to its position; its
                    // rotation is left as it was.
                    cam.transform.SetParent(cameraPosition);
                    cam.transform.position=cameraPosition.position;
                    flamethrower.SetActive(true);
                    basket.SetActive(true);
                    warningText.gameObject.SetActive(true);
                    speedBoostText.gameObject.SetActive(true);
                    inventoryCanvas.gameObject.SetActive(true);
                    mainText.text = "";
                    m_GameState = GameState.Playing;
                    logic.enabled=true;

                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                    Debug.Log("Key pRessed");
                }
                break;
            case GameState.Playing:

                if (timerHasRunOut)
                {
                    // The rest of this case still runs on the frame of the switch.
                    m_GameState = GameState.GameOver;
                }


                if (speedTimer > 0)
                {
                    speedTimer -= Time.deltaTime;
                    // Speed is reassigned every frame, so the boost holds for as long as time
                    // remains.
                    playerMotor.speed = speed;

                    // Rounded to the nearest second; with 59.4 s left the label shows 00:59, and
                    // with 0.4 s left it shows 00:00.
                    int seconds = Mathf.RoundToInt(speedTimer);
                    
                    // D2 pads minutes and seconds to two digits; for example, 75 seconds shows as
                    // 01:15.
                    speedBoostText.text = "Speed Boost " + string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);



                }
                else if (speedTimer <= 0)
                {
                    // Clamped to zero so a negative overshoot does not linger; the default speed
                    // is then restored every frame.
                    speedTimer = 0;
                    playerMotor.speed = defaultSpeed;
                    speedBoostText.text = "";

                }



                break;
            case GameState.Paused:
                // Disabled on every paused frame; resuming with Escape re-enables them.
                player.GetComponent<PlayerMotor>().enabled = false;
                player.GetComponent<PlayerLook>().enabled = false;
                break;
            case GameState.GameOver:

                break;
        }
    }

    




    /// <summary>
    /// A new boost replaces both the speed and the remaining time instead of adding to them.
    /// </summary>
    public void UsedSpeedBoost(float _speedBoost, float _speedTimer)
    {
        speed = _speedBoost;
        speedTimer = _speedTimer;
    }



}
