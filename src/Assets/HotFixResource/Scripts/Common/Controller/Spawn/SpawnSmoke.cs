using UnityEngine;

public class SpawnSmoke : MonoBehaviour
{
    public GameObject prefabTree;
    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes the max, so rand is 0..4 and smoke spawns with a 1 in 5
        // chance.
        int rand = Random.Range(0, 5);
        if (rand < 1)
        {
            Invoke("SpawnParticleEffect", 3f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnParticleEffect()
    {
        GameObject particles = Instantiate(prefabTree, transform.position, transform.rotation);
    }
}
