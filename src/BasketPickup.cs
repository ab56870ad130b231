/*
 * Lets the player pick up the basket with F when in range and not already holding it. Picking up
 * registers the basket with the inventory UI and the shared Inventory, parents it to the basket
 * holder and makes its body kinematic. Dropping removes the UI icon, unparents the basket and
 * throws it from the camera with the player's velocity, impulses and a random spin.
 */
using UnityEngine;

public class BasketPickup : PickUpController
{
    private Transform player;
    private Transform basketHolder;
    private Transform fpsCam;
    public Collider basketCollider;


    public Basket basket;

    bool isHolding = false;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        fpsCam = Camera.main.transform;
        basketHolder=GameObject.FindGameObjectWithTag("BasketHolder").transform;
        basket = GetComponent<Basket>();
        // The basket starts kinematic, so physics does not move it until it is dropped.
        rb.isKinematic = true;



        if (player == null || basketHolder == null || fpsCam == null || basket == null)
        {
            Debug.LogError("One or more required components are missing");
            return;
        }
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 distanceToPlayer = player.position - transform.position;

        if (distanceToPlayer.magnitude <= pickUpRange && Input.GetKeyDown(KeyCode.F) && !isHolding)
        {
            PickUp();

        }

    }

    public override void PickUp()
    {
        Inventory.instance.inventoryUIManager.AddToUI(icon, gameObject);
        Inventory.instance.PickUp(this);
        
            transform.SetParent(basketHolder);

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            rb.isKinematic = true;
            rb.useGravity = false;
            isHolding = true;
       
        
        


    }
    public override void Drop()
    {
        Inventory.instance.inventoryUIManager.RemoveFromUI(icon);

        rb.useGravity = true;
        transform.SetParent(null);
        // Starting from the player's velocity means a basket thrown while moving is not left
        // behind; the forward and upward impulses are added on top.
        rb.velocity = player.GetComponent<CharacterController>().velocity;
        rb.AddForce(fpsCam.forward * dropForwardForce, ForceMode.Impulse);
        rb.AddForce(fpsCam.up * dropUpwardForce, ForceMode.Impulse);
        // One random value in [-1, 1] is used on all three axes, so the spin axis always lies
        // along (1,1,1) or its opposite, scaled by up to 10.
        float random = Random.Range(-1f, 1f);
        rb.AddTorque(new Vector3(random, random, random) * 10);
        rb.isKinematic = false;

        // Reactivates the object that holds the basket's collider.
        basketCollider.gameObject.SetActive(true);

        isHolding = false;

    }

}
