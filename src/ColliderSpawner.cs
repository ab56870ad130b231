/*
 * While the left mouse button is held and the parent FlameThrowPickup reports isHolding, this
 * spawns one pellet per frame at the spawner and launches it forward.
 */
using UnityEngine;

public class ColliderSpawner : MonoBehaviour
{
    public float launchForce = 30f;
    public Rigidbody colliderSphere;
    public Transform spawner;
    private FlameThrowPickup flamethrower;

    // Start is called before the first frame update
    void Start()
    {
        flamethrower = GetComponentInParent<FlameThrowPickup>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Mouse0) && flamethrower.isHolding)
        {
            Fire();
        }
    }

    void Fire()
    {
        Rigidbody pellet = Instantiate(colliderSphere, spawner.position, spawner.rotation);
        // Velocity is set directly, so every pellet leaves at launchForce units per second.
        pellet.velocity = launchForce * spawner.forward;
    }
}
