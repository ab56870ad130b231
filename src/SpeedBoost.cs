/*
 * A pickup that, once taken with F in range, sits in the boost holder and registers with the
 * inventory UI, but not with Inventory's slots. A right-click while it is held hides the prefab,
 * drops the boost and passes its speed and duration to a manager. Only the first manager found
 * among GameManager, VillageManager and Level2GameManager, checked in that order, receives it.
 * Drop reactivates the object if needed, clears the UI icon and throws it from the camera.
 */
using UnityEngine;

public class SpeedBoost : PickUpController
{
    
    private Transform container;
    private Transform player;
    private Transform cam;
    public FlameThrowPickup flamethrower;
    private GameManager gameManager;
    private VillageManager villageManager;
    private Level2GameManager level2GameManager;




    public GameObject speedboostPrefab;
    private bool isActive = false;

    public bool isHolding = false;
    public float speedBoost = 15f;
    public float speedTimer = 60f;


    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        cam = Camera.main.transform;
        container = GameObject.FindGameObjectWithTag("BoostHolder").transform;
        gameManager = FindObjectOfType<GameManager>();
        villageManager = FindObjectOfType<VillageManager>();
        level2GameManager = FindObjectOfType<Level2GameManager>();

    }
    // Update is called once per frame
    void Update()
    {
        Vector3 distanceToPlayer = player.position - transform.position;

        if (!isHolding && distanceToPlayer.magnitude <= pickUpRange && Input.GetKeyDown(KeyCode.F))
        {
            PickUp();
        }
        // Use requires the boost to be held; isActive must also be false.
        if (isHolding && Input.GetKeyDown(KeyCode.Mouse1) && !isActive)
        {
            Inventory.instance.inventoryUIManager.RemoveFromUI(icon); //this brings back the image to the inventory slot
            speedboostPrefab.SetActive(false);
            Drop();
            if (gameManager != null)
            {
                gameManager.UsedSpeedBoost(speedBoost,speedTimer);
            }
            else if(villageManager != null)
            {
                villageManager.UsedSpeedBoost(speedBoost,speedTimer);
            }
            else if(level2GameManager!=null)
            {
                level2GameManager.UsedSpeedBoost(speedBoost,speedTimer);
            }
            



            
          



        }



    }
    public override void PickUp()
    {
        Inventory.instance.inventoryUIManager.AddToUI(icon, gameObject);

        isHolding = true;
        transform.SetParent(container);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Scale is reset to one while held.
        transform.localScale = Vector3.one;

        rb.isKinematic = true;
        rb.useGravity = false;
    }

    public override void Drop()
    {

        // The object is reactivated first, so the dropped boost is visible and its body simulates.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        Inventory.instance.inventoryUIManager.RemoveFromUI(icon);

        rb.useGravity = true;
        isHolding = false;
        transform.SetParent(null);
        // Starts from the player's current velocity, then adds impulses along the camera's forward
        // and up.
        rb.velocity = player.GetComponent<CharacterController>().velocity;
        rb.AddForce(cam.forward * dropForwardForce, ForceMode.Impulse);
        rb.AddForce(cam.up * dropUpwardForce, ForceMode.Impulse);
        // Both arguments are integers, so the integer overload is used and random is a whole
        // number. That number is applied on all three axes, times 10.
        float random = Random.Range(4, -15);
        rb.AddTorque(new Vector3(random, random, random) * 10);

        rb.isKinematic = false;


    }
}
