/*
 * Tracks carried pickups as a list with one held index, exposed through a shared instance that is
 * set on Awake. Picking up an animal while the basket is held stores the animal in the basket
 * instead of a slot. Otherwise a full inventory drops the held item first, and the new item
 * becomes the held one. Q drops the held item, emptying the basket first when the selected UI slot
 * holds the tagged basket.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public int slotAmount = 1;
    public int basketSlotCount = 2;
    public int defaultSlotCount = 1;
    public int itemHolding;

    public static Inventory instance;
    public InventoryUIManager inventoryUIManager;
    public bool isBasket;

    public List<PickUpController> slots = new List<PickUpController>();

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        slotAmount = defaultSlotCount;
        // -1 means nothing is held; Update tests for it before Q can drop, and PickUp tests for it
        // before looking for a held basket.
        itemHolding = -1;

        inventoryUIManager = FindObjectOfType<InventoryUIManager>();
    }
    // Update is called once per frame
    void Update()
    {
        if (itemHolding != -1 && Input.GetKeyDown(KeyCode.Q))
        {
            Drop();


        }
    }

    public void PickUp(PickUpController pickup)
    {

        if (itemHolding != -1)
        {
            BasketPickup basketPickup = slots[itemHolding] as BasketPickup;
            if (basketPickup != null)
            {
                AnimalPickupController animalPickup = pickup as AnimalPickupController;
                if (animalPickup != null)
                {
                    basketPickup.basket.AddToBasket(animalPickup);
                    return;
                }
            }
        }


        // slotAmount comes from defaultSlotCount in Start. For example, with one slot, picking up
        // a second item drops the first one.
        if (slots.Count >= slotAmount)
        {
            Drop();
        }


        slots.Add(pickup);
        // The newest item always becomes the held one.
        itemHolding = slots.Count - 1;


    }


    public void Drop()
    {
        // The basket is emptied only when the held item is a basket and the selected UI slot's
        // item is the object tagged Basket.
        if (slots[itemHolding] is BasketPickup && inventoryUIManager.inventoryImages[inventoryUIManager.selectedIndex].item 
            == GameObject.FindGameObjectWithTag("Basket"))
        {
            Debug.Log("boo");
            Basket basket = slots[itemHolding].GetComponent<Basket>();

            // The count is taken before the loop because each drop removes the first entry and
            // shrinks the list.
            int animalsInBasket = basket.animalSlots.Count;

            for (int i = 0; i < animalsInBasket; i++)
            {
                Debug.Log("animal has been dropped");
               
                basket.DropItemFromBasket(basket.animalSlots[0]);

            }
            
            
        }
      



            slots[itemHolding].Drop();
            slots.RemoveAt(itemHolding);
            // After removal, the last remaining item becomes held, or -1 when the list is empty.
            itemHolding = slots.Count - 1;
            Debug.Log("Drop");

    }
    public bool ContainsBasket()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i] is BasketPickup)
            {
                return true;
            }
        }
        return false;
    }


       
    

}
