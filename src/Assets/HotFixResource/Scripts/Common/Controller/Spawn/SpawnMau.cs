/*
 * Creates a pool of 10 objMau at Start. createMau spawns one 1.2 units above this transform,
 * turned 180 degrees plus between -10 and 9 degrees about y from rotationBullet, and destroys it
 * after 1.4 seconds.
 */
using UnityEngine;

public class SpawnMau : MonoBehaviour
{
    public GameObject objMau;
    Quaternion turnRotation;
    // Use this for initialization
    void Start()
    {
        ObjectPool.CreatePool(objMau, 10);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void createMau(Vector3 toaDoTao, Quaternion rotationBullet)
    {
        turnRotation = Quaternion.AngleAxis(180 + Random.Range(-10, 10), Vector3.up);
        var initMau = objMau.Spawn(new Vector3(transform.position.x, transform.position.y + 1.2f, transform.position.z), rotationBullet * turnRotation);
        Destroy(initMau, 1.4f);
    }
}
