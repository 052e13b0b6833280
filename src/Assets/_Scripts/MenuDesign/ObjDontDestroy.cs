/*
 * Keeps this GameObject alive across scene loads.
 */
using UnityEngine;
using ApplicationCore.Singletons;


public class ObjDontDestroy : MonoBehaviour {
    void Awake () {
        DontDestroyOnLoad(gameObject);
    }
}
