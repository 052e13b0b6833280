/*
 * Spawns prefabTree at this transform on a random, self-rescheduling timer: first after 8 to 20
 * seconds, and each copy lives 7 to 12 seconds.
 */
using UnityEngine;

public class SpawmLaCay : MonoBehaviour
{
    public GameObject prefabTree;
    public float lifeTime;
    // Use this for initialization
    void Start()
    {
        Invoke("SpawnParticleEffect", Random.Range(8f,20f));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnParticleEffect()
    {
        GameObject particles = Instantiate(prefabTree, transform.position, transform.rotation) ;
        lifeTime = Random.Range(7f, 12f);
        Destroy(particles, lifeTime);
        // The next spawn comes 7 to 20 seconds after this copy is destroyed, so copies never
        // overlap.
        Invoke("SpawnParticleEffect", lifeTime + Random.Range(7f, 20f));
    }
}
