// Stand-in for UnityPatterns' ObjectPool: pools of inactive copies of a prefab, kept under one "ObjectPool" object
// of the scene. Spawn takes a pooled copy and activates it (instantiating one when the pool is empty; a prefab
// without a pool is just instantiated); Recycle deactivates a spawned copy and returns it to its pool (under the
// pool object), and destroys an object that came from no pool. Made again with the scene, as the original is.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public sealed class ObjectPool : MonoBehaviour
{
    private static ObjectPool instance;

    [NonSerialized] private Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
    [NonSerialized] private Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

    static ObjectPool()
    {
        Engine.ResetHooks.Add(() => instance = null);
    }

    private static ObjectPool Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            instance = FindObjectOfType<ObjectPool>();
            if (instance != null)
            {
                return instance;
            }
            GameObject obj = new GameObject("ObjectPool");
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            instance = obj.AddComponent<ObjectPool>();
            return instance;
        }
    }

    /// <summary>Makes a pool for the prefab with that many inactive copies (nothing if it has one already).</summary>
    public static void CreatePool(GameObject prefab, int initialPoolSize)
    {
        ObjectPool pool = Instance;
        if (prefab == null || pool.pooledObjects.ContainsKey(prefab))
        {
            return;
        }
        List<GameObject> list = new List<GameObject>();
        pool.pooledObjects.Add(prefab, list);
        if (initialPoolSize <= 0)
        {
            return;
        }
        bool active = prefab.activeSelf;
        prefab.SetActive(false);
        Transform parent = pool.transform;
        while (list.Count < initialPoolSize)
        {
            GameObject obj = (GameObject)Instantiate(prefab);
            obj.transform.parent = parent;
            list.Add(obj);
        }
        prefab.SetActive(active);
    }

    public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
    {
        ObjectPool pool = Instance;
        List<GameObject> list;
        bool pooled = pool.pooledObjects.TryGetValue(prefab, out list);
        GameObject obj = null;
        while (pooled && obj == null && list.Count > 0)
        {
            obj = list[0];
            list.RemoveAt(0);
        }
        bool reused = obj != null;
        if (!reused)
        {
            obj = (GameObject)Instantiate(prefab);
        }
        Transform trans = obj.transform;
        trans.parent = parent;
        trans.localPosition = position;
        trans.localRotation = rotation;
        if (reused)
        {
            obj.SetActive(true);
        }
        if (pooled)
        {
            pool.spawnedObjects[obj] = prefab;
        }
        return obj;
    }

    /// <summary>Returns a spawned copy to its pool, inactive; destroys an object that came from no pool.</summary>
    public static void Recycle(GameObject obj)
    {
        ObjectPool pool = Instance;
        GameObject prefab;
        if (obj != null && pool.spawnedObjects.TryGetValue(obj, out prefab))
        {
            pool.pooledObjects[prefab].Add(obj);
            pool.spawnedObjects.Remove(obj);
            obj.transform.parent = pool.transform;
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }
}

/// <summary>The pool's calls as extension methods, as UnityPatterns' ObjectPool declares them.</summary>
public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab)
    {
        return ObjectPool.Spawn(prefab, null, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return ObjectPool.Spawn(prefab, null, position, Quaternion.identity);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return ObjectPool.Spawn(prefab, null, position, rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position)
    {
        return ObjectPool.Spawn(prefab, parent, position, Quaternion.identity);
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
        return ObjectPool.Spawn(prefab.gameObject, null, Vector3.zero, Quaternion.identity).GetComponent<T>();
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return ObjectPool.Spawn(prefab.gameObject, null, position, Quaternion.identity).GetComponent<T>();
    }

    public static T Spawn<T>(this T prefab, Transform parent) where T : Component
    {
        return ObjectPool.Spawn(prefab.gameObject, parent, Vector3.zero, Quaternion.identity).GetComponent<T>();
    }

    public static void Recycle(this GameObject obj)
    {
        ObjectPool.Recycle(obj);
    }
}
