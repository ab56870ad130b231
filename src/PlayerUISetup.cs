using UnityEngine;

public class PlayerUISetup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<PlayerUI>().Setup();
    }

}
