/*
 * Picks up and throws an animal that has a Runaway component. Pressing F within pickUpRange
 * parents the animal under the tagged container, and Drop releases it with impulses along the main
 * camera. Runaway.isBeingHeld is the flag shared with the flee logic. The private isHolding stops
 * repeated pickups. Every pickup is reported to the Inventory singleton, whose UI gets an icon
 * unless a basket is held.
 */
using UnityEngine;

public class AnimalPickupController : PickUpController
{
    Runaway runaway;

    public Transform player;
    public Transform animalContainer;
    public Transform fpsCam;
    public Collider animalCollider;
    bool isHolding;
    /// <summary>
    /// Static, so all instances share one list; each instance's Start replaces it with a new empty
    /// list.
    /// </summary>
    public static System.Collections.Generic.List<bool> slots;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        animalContainer = GameObject.FindGameObjectWithTag("AnimalContainer").transform;
        fpsCam = Camera.main.transform;
        slots = new System.Collections.Generic.List<bool>();
        runaway = GetComponent<Runaway>();

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 distFromPlayer = player.position - transform.position;
        // Straight-line distance between player and animal, compared against pickUpRange from
        // PickUpController; the pickup fires only on the frame F goes down.
        if (distFromPlayer.magnitude <= pickUpRange && Input.GetKeyDown(KeyCode.F) && isHolding == false)
        {
            PickUp();
        }
    }

    public override void PickUp()
    {
        if (Inventory.instance.ContainsBasket() == false)
        {
            Inventory.instance.inventoryUIManager.AddToUI(icon, gameObject);
        }

        transform.SetParent(animalContainer);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        Inventory.instance.PickUp(this);

        rb.isKinematic = true;
        // While this is true, Runaway.OnTriggerEnter skips its flee move.
        runaway.isBeingHeld = true;
        runaway.agent.enabled = false;
        //Collider Disable If u want to add any add pick this up for stilth
        animalCollider.enabled = false;
        runaway.isMoving = false;
        isHolding = true;
    }

    public override void Drop()
    {
        Inventory.instance.inventoryUIManager.RemoveFromUI(icon);
        transform.SetParent(null);

        // Requires a CharacterController on the Player object; its velocity starts the throw
        // before the forward and upward impulses.
        rb.velocity = player.GetComponent<CharacterController>().velocity;

        rb.AddForce(fpsCam.forward * dropForwardForce, ForceMode.Impulse);
        rb.AddForce(fpsCam.up * dropUpwardForce, ForceMode.Impulse);

        float random = UnityEngine.Random.Range(-1f, 1f);
        rb.AddTorque(new Vector3(random, random, random) * 10);
        rb.isKinematic = false;
        // Clearing the flag lets Runaway's OnTriggerEnter run its flee branch again; MoveToPos
        // still checks agent.enabled.
        runaway.isBeingHeld = false;
        runaway.agent.enabled = false;
        animalCollider.enabled = true;
        runaway.isMoving = false;
        isHolding = false;


    }
}
