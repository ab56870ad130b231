/*
 * Keeps this object across scene loads; a newer instance destroys the previous instance's object
 * and takes its place.
 */
using UnityEngine;

public class SaveMe : MonoBehaviour
{
    public static SaveMe instance;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Debug.Log(gameObject.scene.name);
    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }
}
