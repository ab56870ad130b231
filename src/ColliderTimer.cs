/*
 * Counts timer down by frame time and destroys its own game object once it reaches zero; starting
 * at 5, that takes about five seconds.
 */
using UnityEngine;

public class ColliderTimer : MonoBehaviour
{
    public float timer = 5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(timer <= 0f)
        {
            timer = 0f;
            Destroy(gameObject);
            return;
        }
        timer -= Time.deltaTime;
    }
}
