using UnityEngine;

public class EndingExplosion : MonoBehaviour {

    public GameObject explosionPrefab;
    public Vector3 pos;
    public Vector3 rot;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Spawns the explosion prefab at the serialized world position, with rot read as Euler angles
    /// in degrees.
    /// </summary>
    private void ShowExplosion() {
            GameObject clone = Instantiate(explosionPrefab, pos, Quaternion.Euler(rot));
    }
}
