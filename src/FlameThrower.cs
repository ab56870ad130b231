/*
 * Plays the flame visual effect when the left button goes down while the pickup is held, and stops
 * it on release; the effect starts out stopped.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.VFX;

public class FlameThrower : MonoBehaviour
{
    public VisualEffect flamethrower;
    public FlameThrowPickup flameThrowPickup;

    // Start is called before the first frame update
    void Start()
    {
        flamethrower.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && flameThrowPickup.isHolding)
        {
            flamethrower.Play();
        }

        if (Input.GetMouseButtonUp(0))
        {
            flamethrower.Stop();
        }
    }
}
