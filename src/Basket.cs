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
        if (animalSlots.Count >= slotLocations.Length)
        {
           
            DropItemFromBasket(animalSlots[0]);

        }

        animalSlots.Add(pickup);
        pickup.transform.SetParent(slotLocations[animalSlots.Count - 1]);
        pickup.transform.position = slotLocations[animalSlots.Count - 1].transform.position;
        pickup.transform.rotation = slotLocations[animalSlots.Count -1].transform.rotation;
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
