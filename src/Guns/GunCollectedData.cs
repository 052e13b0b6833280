/*
 * Pairs a gun id with a collect id and an upgrade level, and works out each stat on demand from
 * the GunConfig entry for the gun id. Only gunId, upgradeLevel and isNew are stored here, with the
 * collect id passed to the base, so every stat getter looks the entry up again and adds
 * upgradeLevel times the stat's per-level step where it has one. Upgrade raises the level by one
 * until IsFullyUpgraded reports the config's maximum.
 */
using System;
using UnityEngine;

namespace Guns
{
    /// <summary>
    /// A gun the player owns (or, with a negative collect id, one not owned yet) at its upgrade level.
    /// Only the ids, the level and the new mark are saved; the stats come from GunConfig by gun id and level.
    /// </summary>
    [Serializable]
    public class GunCollectedData : BaseCollectedData
    {
        [SerializeField]
        private int gunId;

        [SerializeField]
        private int upgradeLevel;

        [SerializeField]
        private bool isNew;

        /// <summary>
        /// Uses the gun id as collect id at level 0; LootBoxTools builds one this way just to read
        /// a gun's Tier.
        /// </summary>
        public GunCollectedData(int gunId) : this(gunId, gunId, 0)
        {
        }

        public GunCollectedData(int gunId, int collectId) : this(gunId, collectId, 0)
        {
        }

        public GunCollectedData(int gunId, int collectId, int upgradeLevel) : base(collectId)
        {
            this.gunId = gunId;
            this.upgradeLevel = upgradeLevel;
        }

        /// <summary>
        /// Copies the new mark too, which the other constructors leave false.
        /// </summary>
        public GunCollectedData(GunCollectedData other) : this(other.gunId, other.CollectId, other.upgradeLevel)
        {
            this.isNew = other.isNew;
        }

        private GunConfig.GunData Config
        {
            get { return GlobalData.GunDataHandler.Instance.Config.GetGun(this.gunId); }
        }

        public int GunId { get { return this.gunId; } }
        public int UpgradeLevel { get { return this.upgradeLevel; } }

        public bool IsNew
        {
            get { return this.isNew; }
            set { this.isNew = value; }
        }

        /// <summary>
        /// The tens digit of the gun id: 123 / 10 = 12, and 12 % 10 = 2.
        /// </summary>
        public Tier Tier { get { return (Tier)(this.gunId / 10 % 10); } }
        public GunType Type { get { return this.Config.type; } }
        public string Name { get { return this.Config.name; } }
        public string ModelPath { get { return this.Config.modelPath; } }

        public int Ammo { get { return this.Config.ammo + this.upgradeLevel * this.Config.ammoPerLevel; } }
        public int Magazine { get { return this.Config.magazine; } }
        public float FireRate { get { return this.Config.fireRate + this.upgradeLevel * this.Config.fireRatePerLevel; } }
        public float AttackPower { get { return this.Config.attackPower + this.upgradeLevel * this.Config.attackPowerPerLevel; } }
        /// <summary>
        /// Shrinks with level: reloadTime 2, step 0.25 and level 3 give 1.25, so ReloadSpeed is
        /// 0.8.
        /// </summary>
        public float ReloadTime { get { return this.Config.reloadTime - this.upgradeLevel * this.Config.reloadTimePerLevel; } }
        public float ReloadSpeed { get { return 1f / this.ReloadTime; } }
        public float AOE { get { return this.Config.aoe + this.upgradeLevel * this.Config.aoePerLevel; } }
        public float CriticalChance { get { return this.Config.criticalChance; } }
        public float CriticalDamage { get { return this.Config.criticalDamage; } }
        public float BulletSpeed { get { return this.Config.bulletSpeed; } }
        public float MaxSpread { get { return this.Config.maxSpread; } }
        public float SpreadIncreaseRate { get { return this.Config.spreadIncreaseRate; } }
        public float SpreadDecreaseRate { get { return this.Config.spreadDecreaseRate; } }

        public bool IsFullyUpgraded()
        {
            // Uses >=, so a level set above the maximum through the constructor still counts as
            // full.
            return this.upgradeLevel >= this.Config.maxUpgradeLevel;
        }

        public void Upgrade()
        {
            if (!this.IsFullyUpgraded())
            {
                this.upgradeLevel++;
            }
        }
    }
}
