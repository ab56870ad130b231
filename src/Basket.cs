/*
 * Keeps animal pickups in a fixed set of slot transforms. Adding parents the pickup to a slot,
 * snaps it there, shrinks it and turns off its collider. Once every slot is filled, the oldest
 * animal is dropped and its slot is reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class Basket : MonoBehaviour
{
    [SerializeField]
    private Transform[] slotLocations;
    public List<AnimalPickupController> animalSlots;

    public int GetAnimalCount()
    {
        return animalSlots.Count;
    }

    void Start()
    {
        animalSlots = new List<AnimalPickupController>();
    }

    public void AddToBasket(AnimalPickupController pickup)
    {
        int slot = animalSlots.Count;
        if (animalSlots.Count >= slotLocations.Length)
        {
           
            // When the basket is full, the new animal takes the slot of the oldest entry, found by
            // which slot transform is its parent. For example, with two slots holding A in slot 0
            // and B in slot 1, adding C drops A and places C in slot 0.
            slot = System.Array.IndexOf(slotLocations, animalSlots[0].transform.parent);
            DropItemFromBasket(animalSlots[0]);

        }

        animalSlots.Add(pickup);
        pickup.transform.SetParent(slotLocations[slot]);
        pickup.transform.position = slotLocations[slot].transform.position;
        pickup.transform.rotation = slotLocations[slot].transform.rotation;
        pickup.transform.localScale *= 0.33f;
        pickup.animalCollider.enabled = false;


    }
    public void DropItemFromBasket(AnimalPickupController pickup)
    {

        pickup.Drop();
        pickup.transform.localScale = Vector3.one;
        pickup.animalCollider.enabled = true;
        animalSlots.Remove(pickup);
        Debug.Log("Drop");



    }

}
