/*
 * Adds a point through the Level2Logic on the Logic-tagged object each time this object's trigger
 * enters a scoring target; the lookups run once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flame : MonoBehaviour
{
    public Level2Logic logic;
    private GameObject animal;
    private AnimalMove animalMove;

    // Start is called before the first frame update
    void Start()
    {
        animal = GameObject.FindGameObjectWithTag("Animal");
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<Level2Logic>();
        animalMove = FindObjectOfType<AnimalMove>(true).gameObject.GetComponent<AnimalMove>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects on layer 3 that sit at the root of the hierarchy count, so a target
        // parented under another transform is ignored.
        if(other.gameObject.layer == 3 && other.gameObject.transform.parent == null)
        {
            Debug.Log("score");
            logic.AddScore(1);
        }
    }
        
}
