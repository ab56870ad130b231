/*
 * Kills an animal when a collider tagged weaponTag enters its trigger while the animal has no
 * parent. On a kill it spawns a smoke effect at the animal, sets isDead, deactivates the animal
 * and plays the clip. The game managers read isDead to tell when every animal is gone.
 */
using UnityEngine;
using UnityEngine.VFX;

public class OnTriggerPoof : MonoBehaviour
{
    public GameObject smokePrefab;
    VisualEffect smokeParticles;
    public GameObject animal;
    public AudioSource source;
    public AudioClip clip;
    public string weaponTag;

    public bool isDead;
    // Start is called before the first frame update
    void Awake()
    {
        // Replaces any inspector-assigned source with the AudioSource on the object tagged
        // AnimalContainer.
        source = GameObject.FindGameObjectWithTag("AnimalContainer").GetComponent<AudioSource>();
        smokeParticles = Instantiate(smokePrefab).GetComponent<VisualEffect>();
        smokePrefab.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    

    private void OnTriggerEnter(Collider other)
    {
        // The parent test skips carried animals, because pickup parents them to the container.
        if (other.CompareTag(weaponTag) && transform.parent == null)
        {
            
            GameObject particle = Instantiate(smokePrefab, animal.transform.position, Quaternion.identity);
            particle.transform.position = animal.transform.position;
            particle.gameObject.SetActive(true);
            particle.GetComponent<VisualEffect>().Play();
            isDead = true;
            animal.SetActive(false);
            source.PlayOneShot(clip);
               
        }
    }
}
