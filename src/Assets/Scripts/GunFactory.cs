/*
 * Turns a numeric gun id into a prefab from the configured families, then instantiates it under a
 * parent and loads its model. Each decimal digit is a 1-based index: hundreds pick the family,
 * tens the tier, ones the prefab.
 */
using ApplicationCore.Singletons;
using UnityEngine;
namespace GunFamily {
    [System.Serializable] public class GunTier {
        public string tierName;
        public GameObject[] gunPrefabs;
    }
    [System.Serializable] public class GunFamily {
        public string gunFamilyName;
        public GunTier[] tiers;
    }
}
public class GunFactory : SingletonMonoBehaviour<GunFactory>
{
    public GunFamily.GunFamily[] gunFamilies = null;
    GameObject ChoosePrefab(int id) {
        // With integer division, id 213 gives family 1, tier 0 and type 2. A tens or ones digit of
        // 0 gives -1, which the checks below reject.
        int familyIndex = id / 100 - 1;
        int tierIndex = (id - 100*(familyIndex+1)) / 10 - 1;
        int typeIndex = id - 100 * (familyIndex + 1) - 10 * (tierIndex + 1) - 1;
        // Each level is bounds-checked before the next is indexed.
        if (familyIndex < 0 || familyIndex >= gunFamilies.Length) {
            Debug.LogError("Enemy type " + id.ToString() + " doesn't exist");
            return null;
        }
        if (tierIndex < 0 || tierIndex >= gunFamilies[familyIndex].tiers.Length) {
            Debug.LogError("Enemy type " + id.ToString() + " doesn't exist");
            return null;
        }
        if (typeIndex < 0 || typeIndex >= gunFamilies[familyIndex].tiers[tierIndex].gunPrefabs.Length) {
            Debug.LogError("Enemy type " + id.ToString() + " doesn't exist");
            return null;
        }
        return gunFamilies[familyIndex].tiers[tierIndex].gunPrefabs[typeIndex];
    }
    public GameObject Spawn(int id, Transform parent) {
        var basePrefab = ChoosePrefab(id);
        // Unknown ids return null without instantiating anything.
        if (basePrefab == null) {
            return null;
        }
        var go = Instantiate(basePrefab);
        go.transform.SetParent(parent);
        // The prefab's own position and rotation become offsets relative to the parent.
        go.transform.localPosition = basePrefab.transform.position;
        go.transform.localRotation = basePrefab.transform.rotation;
        Guns.GunHelper.LoadGunModel(id, go.transform, false);
        go.SetActive(true);
        return go;
    }
}
