/*
 * Abstract base for carryable objects, holding the Rigidbody, icon, pickup range and drop forces;
 * subclasses implement PickUp and Drop.
 */
using UnityEngine;

public abstract class PickUpController : MonoBehaviour
{
    [SerializeField]
    protected Sprite icon;
    public Rigidbody rb;

    public float pickUpRange;
    public float dropForwardForce, dropUpwardForce;
    public abstract void PickUp();
    public abstract void Drop();
    
}
