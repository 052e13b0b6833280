/*
 * Central component of a bullet. It holds the damage, radius, critical flag and attack target,
 * which are set through SetBulletAttributes and the properties. Init, Activate and Deactivate are
 * forwarded to each BulletController in its hierarchy. Init must run first, because it fills the
 * list the other calls iterate. Deactivate returns the object to the pool after the controllers
 * have reacted.
 */
using System.Collections.Generic;
using Interfaces;
using UnityEngine;
using UnityEngine.AI;
using Utilities;

namespace Bullets
{
    public class BaseBullet : MonoBehaviour, IBase, IControllable
    {
        [HideInInspector] public bool isCritical;
        public float DamageRadius
        {
            get { return damageRadius; }
        }
        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }

        public AttackTarget AttackTarget
        {
            get { return attackTarget; }
            set { attackTarget = value; }
        }

        /// <summary>
        /// Filled by SetAllControllers, inactive children included; until then, Activate and
        /// Deactivate reach no controllers.
        /// </summary>
        private List<BulletController> controllers = new List<BulletController>();

        private int damage;
        private float damageRadius;

        private AttackTarget attackTarget;

        #region Main
        private void Start()
        {
            Init();
        }
        #endregion

        #region IBase
        public void InitAllControllers()
        {
            foreach (var e in controllers)
            {
                e.Init();
            }
        }

        public void ActivateAllControllers()
        {
            foreach (var e in controllers)
            {
                e.Activate();
            }
        }

        public void DeactivateAllControllers()
        {
            foreach (var e in controllers)
            {
                e.Deactivate();
            }
        }

        public void SetAllControllers()
        {
            GetComponentsInChildren(true, controllers);
        }
        #endregion

        #region IControllable
        public void Activate()
        {
            ActivateAllControllers();
            // Clearing the trail stops a reused pooled bullet from drawing a streak from where it
            // was last used.
            var tr = GetComponentInChildren<TrailRenderer>();
            if (tr)
            {
                tr.Clear();
            }
        }

        public void Deactivate()
        {
            DeactivateAllControllers();
            gameObject.Recycle();
        }
        #endregion

        #region Init

        public void Init()
        {
            SetAllControllers();
            InitAllControllers();
        }
        #endregion
        /// <summary>
        /// Damage also has a public setter; the radius can be set only here.
        /// </summary>
        public void SetBulletAttributes(int damage, float damageRadius, bool isCritical)
        {
            this.damage = damage;
            this.damageRadius = damageRadius;
            this.isCritical = isCritical;
        }
    }
}
