using UnityEngine;

public class Lava : MonoBehaviour
{
    public LogicScript logic;
    Runaway runaway;
    
    // Start is called before the first frame update
    void Start()
    {
        runaway = GameObject.FindGameObjectWithTag("Animal").GetComponent<Runaway>();
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
    }

    // Update is called once per frame
    void Update()
    {
            
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 3)
        {
            logic.AddScore(1);
        }
    }
}
