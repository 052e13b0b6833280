using UnityEngine;

public class SpawmRain : MonoBehaviour
{
    public GameObject prefabTree;
    // Use this for initialization
    void Start()
    {
        // Spawns only once, three seconds after start; nothing reschedules it.
        Invoke("SpawnParticleEffect", 3f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnParticleEffect()
    {
        GameObject particles = Instantiate(prefabTree, transform.position, transform.rotation);
        Destroy(particles, Random.Range(20f,30f));
    }
}
