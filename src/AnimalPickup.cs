/*
 * Lets the player grab a wandering animal with the F key when within pickUpRange, then throw it
 * back out. Start finds the player, the main camera and the animal container by tag, and uses the
 * inspector-set isHolding to choose between a frozen start and a free one. PickUp parents the
 * animal to the container and stops its physics, movement and collider. Drop unparents it and
 * throws it along the camera's facing. Both register or unregister the animal with the Inventory
 * singleton.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnimalPickup : AnimalPickupController
{
    AnimalMove animalMove;

    /// <summary>
    /// Public so it can be preset in the inspector; Start reads it once to choose kinematic with
    /// AnimalMove off, or physics with AnimalMove on.
    /// </summary>
    public bool isHolding;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        fpsCam = Camera.main.transform;
        animalContainer = GameObject.FindGameObjectWithTag("AnimalContainer").transform;
        animalMove = GetComponent<AnimalMove>();

        if (isHolding == false)
        {
            rb.isKinematic = false;
            animalMove.enabled = true;
        }
        
        if(isHolding == true)
        {
            rb.isKinematic = true;
            animalMove.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 distFromPlayer = player.position - transform.position;
        // The isHolding test stops an animal already in the container from being picked up again
        // on each F press.
        if (isHolding == false && distFromPlayer.magnitude <= pickUpRange && Input.GetKeyDown(KeyCode.F))
        {
            PickUp();
        }
    }

    public override void PickUp()
    {
        // The UI icon is added only when no basket is held, but Inventory.PickUp below runs either
        // way.
        if(Inventory.instance.ContainsBasket() == false)
        {
            Inventory.instance.inventoryUIManager.AddToUI(icon, gameObject);
           
        }

        isHolding = true;
        transform.SetParent(animalContainer);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        Inventory.instance.PickUp(this);
        transform.localScale = Vector3.one;

        // The kinematic body, disabled agent and disabled collider keep physics, navigation and
        // triggers from moving the animal while it rides in the container.
        rb.isKinematic = true;
        animalMove.agent.enabled = false;
        //Collider Disable If u want to add any add pick this up for stilth
        animalCollider.enabled = false;
        animalMove.isMoving = false;
    }

    public override void Drop()
    {
        Inventory.instance.inventoryUIManager.RemoveFromUI(icon);
        isHolding = false;
        transform.SetParent(null);

        // Seeding with the player's CharacterController velocity makes the throw carry the
        // player's motion before the impulses are added.
        rb.velocity = player.GetComponent<CharacterController>().velocity;

        rb.AddForce(fpsCam.forward * dropForwardForce, ForceMode.Impulse);
        rb.AddForce(fpsCam.up * dropUpwardForce, ForceMode.Impulse);

        // One random value in [-1, 1] is used on all three axes, so 0.5 gives torque (5, 5, 5).
        float random = UnityEngine.Random.Range(-1f, 1f);
        rb.AddTorque(new Vector3(random, random, random) * 10);
        rb.isKinematic = false;
        animalMove.agent.enabled = false;
        animalMove.isMoving = false;

        animalCollider.enabled = true;

    }
}
