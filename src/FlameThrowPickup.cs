/*
 * Lets the player take the flamethrower with F when within pickUpRange, registers it in the
 * inventory and mounts it on the gun container, and throws it back out through Drop.
 * ColliderSpawner and FlameThrower both check isHolding before firing. Start caches the player,
 * camera and container, then sets the FlameThrower component's enabled state to match isHolding.
 */
using UnityEngine;

public class FlameThrowPickup : PickUpController
{
    FlameThrower flamethrower;

    Transform player;
    Transform gunContainer;
    Transform fpsCam;

    public Collider gunCollider;

    public bool isHolding = false;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        fpsCam = Camera.main.transform;
        gunContainer = GameObject.FindGameObjectWithTag("Gun Container").transform;

        flamethrower = GetComponent<FlameThrower>();

        if (player == null || gunContainer == null || fpsCam == null || flamethrower == null)
        {
            Debug.LogError("One or more required components are missing");
            return;
        }

        Debug.Log("Player : " + player.name);
        Debug.Log("FPS Camera: " + fpsCam.name);
        Debug.Log("GunContainer: " + gunContainer.name);
        Debug.Log("Flamethrower: " + flamethrower);
        Debug.Log("Icon: " + icon);
        Debug.Log("Item: " + this.gameObject);

        if (!isHolding)
        {
            flamethrower.enabled = false;
            rb.isKinematic = true;
        }

        if (isHolding)
        {
            flamethrower.enabled = true;
            rb.isKinematic = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(player.position, transform.position) <= pickUpRange && Input.GetKeyDown(KeyCode.F) && !isHolding)
        {
            PickUp();
        }
    }

    public override void PickUp()
    {
        Inventory.instance.PickUp(this);
        flamethrower.enabled = true;

        Inventory.instance.inventoryUIManager.AddToUI(icon, gameObject);
        isHolding = true;

        // Zeroing the local position and rotation, with unit scale, snaps the weapon onto the
        // container's origin.
        transform.SetParent(gunContainer);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.localScale = Vector3.one;

        // With kinematic on and gravity off, the held weapon follows its parent instead of
        // physics.
        rb.isKinematic = true;
        rb.useGravity = false;
    }

    public override void Drop()
    {
        Inventory.instance.inventoryUIManager.RemoveFromUI(icon);

        rb.useGravity = true;
        transform.SetParent(null);
        // Starting from the player's velocity makes the throw carry the player's movement before
        // the camera-based impulses are added.
        rb.velocity = player.GetComponent<CharacterController>().velocity;
        rb.AddForce(fpsCam.forward * dropForwardForce, ForceMode.Impulse);
        rb.AddForce(fpsCam.up * dropUpwardForce, ForceMode.Impulse);
        float random = Random.Range(-1f, 1f);
        // One random value is used on all three axes, so the spin axis always lies along (1,1,1),
        // with a strength between -10 and 10 per axis.
        rb.AddTorque(new Vector3(random, random, random) * 10);
        isHolding = false;
        rb.isKinematic = false;
        flamethrower.enabled = false;
        gunCollider.gameObject.SetActive(true);
    }
}
