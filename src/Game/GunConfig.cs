/*
 * Gun data as configured: each GunData holds a gun's base stats at upgrade level 0 and its
 * per-level increments. Lookups scan the serialized guns array in order, so they cost one pass per
 * call. GetGunMaxValue builds a GunCollectedData at each gun's maxUpgradeLevel and keeps the
 * largest rounded-up stats among guns of one type.
 */
using System;
using System.Collections.Generic;
using Guns;
using UnityEngine;

/// <summary>
/// The guns of the game ("Data/GunConfig"): for each gun id its name key, model, type and stats at upgrade
/// level 0, and what each upgrade level adds.
/// </summary>
[Serializable]
public class GunConfig
{
    [Serializable]
    public class GunData
    {
        public int id;
        public string name;
        public string modelPath;
        public GunType type;
        public int maxUpgradeLevel;
        public int ammo;
        public int magazine;
        public float fireRate;
        public float attackPower;
        public float reloadTime;
        public float aoe;
        public float criticalChance;
        public float criticalDamage;
        public float bulletSpeed;
        public float maxSpread;
        public float spreadIncreaseRate;
        public float spreadDecreaseRate;
        public int ammoPerLevel;
        public float fireRatePerLevel;
        public float attackPowerPerLevel;
        public float reloadTimePerLevel;
        public float aoePerLevel;
    }

    /// <summary>
    /// Filled by Unity serialization; its order is the order GetAllGuns returns and the order
    /// lookups scan.
    /// </summary>
    [SerializeField]
    private GunData[] guns;

    /// <summary>
    /// Ids come out in array order, and a duplicated id appears once per entry.
    /// </summary>
    public List<int> GetAllGuns()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < this.guns.Length; i++)
        {
            ids.Add(this.guns[i].id);
        }
        return ids;
    }

    /// <summary>
    /// Linear scan where the first entry with a matching id wins, so a later duplicate is never
    /// returned; an unknown id gives null.
    /// </summary>
    public GunData GetGun(int gunId)
    {
        for (int i = 0; i < this.guns.Length; i++)
        {
            if (this.guns[i].id == gunId)
            {
                return this.guns[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each stat is rounded up before it is compared, so an attack power of 12.2 counts as 13. If
    /// no gun has this type, the new GunMaxValue comes back unchanged.
    /// </summary>
    public GunMaxValue GetGunMaxValue(GunType type)
    {
        GunMaxValue result = new GunMaxValue();
        for (int i = 0; i < this.guns.Length; i++)
        {
            if (this.guns[i].type != type)
            {
                continue;
            }
            // The id is passed twice and maxUpgradeLevel is passed last; the stats read below come
            // from this object.
            GunCollectedData best = new GunCollectedData(this.guns[i].id, this.guns[i].id, this.guns[i].maxUpgradeLevel);
            result.maxAttack = Mathf.Max(result.maxAttack, Mathf.CeilToInt(best.AttackPower));
            result.maxFirerate = Mathf.Max(result.maxFirerate, Mathf.CeilToInt(best.FireRate));
            result.maxReloadSpeed = Mathf.Max(result.maxReloadSpeed, Mathf.CeilToInt(best.ReloadSpeed));
            result.maxAOE = Mathf.Max(result.maxAOE, Mathf.CeilToInt(best.AOE));
        }
        return result;
    }
}
