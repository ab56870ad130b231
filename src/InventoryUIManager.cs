using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.InputSystem;

/// <summary>
///  Class that implements the functionalities of the UI Inventory system
/// </summary>
public class InventoryUIManager : MonoBehaviour
{
    /// <summary>
    ///  Class that contains the states of one row in the inventory UI
    /// </summary>
    [System.Serializable]
    public class Slot
    {
        public Image icon;
        public GameObject item;
       
    }

    // Array of slots and items in each
    [SerializeField]
    public List<Slot> inventoryImages;
    [SerializeField]
    private Image selectedOutline; // The mark that indicates the current selected slot
    [SerializeField]
    private Sprite defaultSprite; // The UI Default sprite to denote the empty state 
    [SerializeField]
    private List<GameObject> defaultGameObjects; // The GameObject counterpart of the default icons
    [SerializeField]
    private Color defaultColor;
    private PlayerInput.OnFootActions onFoot;

    // State variables indicating which slot is selected and number of items stored
    public int selectedIndex = 0; 
    private int itemsStored = 0;

    // Start is called before the first frame update
    void Start()
    {
        onFoot = FindObjectOfType <InputManager>().onFoot;
        onFoot.ScrollUp.performed += ctx => ScrollUp();
        onFoot.ScrollDown.performed += ctx => ScrollDown();
    }

    void Update()
    {
        if (itemsStored < inventoryImages.Count && ! inventoryImages[itemsStored].item)
        {
            inventoryImages[itemsStored].icon.gameObject.SetActive(true);
        }

        for (int i = 0; i < inventoryImages.Count; i++)
        {
            bool show = inventoryImages[selectedIndex].item == inventoryImages[i].item;
        }
    }
    
    // Add slot upon collecting item
    public void AddToUI(Sprite icon, GameObject item)
    {
        if (itemsStored >= inventoryImages.Count) return;
        int free = inventoryImages.FindIndex(slot => slot.icon.sprite == defaultSprite);
        inventoryImages[free].icon.sprite = icon;
        inventoryImages[free].icon.color = Color.white;
        inventoryImages[free].item = item;
        inventoryImages[free].item.SetActive(true);
        itemsStored++;

    }

    // Remove when dropping
    public void RemoveFromUI(Sprite icon)
    {
        for (int i = 0; i < inventoryImages.Count; i++)
        {
            if (inventoryImages[i].icon.sprite == icon)
            {
                inventoryImages[i].item.SetActive(true);
                inventoryImages[i].icon.color = defaultColor;
                inventoryImages[i].icon.sprite = defaultSprite;
                inventoryImages[i].item = defaultGameObjects[i];
                itemsStored--;
            }
        }
    }

    // Onputing function for scrolling up 
    private void ScrollUp()
    {
        inventoryImages[selectedIndex].item.SetActive(false);
        selectedIndex--;
        selectedIndex = (selectedIndex + inventoryImages.Count) % inventoryImages.Count;
        selectedOutline.transform.position = inventoryImages[selectedIndex].icon.transform.position;
        inventoryImages[selectedIndex].item.SetActive(true);
    }

    // Inputing function for scrolling down
    private void ScrollDown()
    {
        inventoryImages[selectedIndex].item.SetActive(false);
        selectedIndex++;
        selectedIndex %= inventoryImages.Count;
        selectedOutline.transform.position = inventoryImages[selectedIndex].icon.transform.position;
        inventoryImages[selectedIndex].item.SetActive(true); 
    }
}
