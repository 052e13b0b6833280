/*
 * Shared base for bullet behaviours attached beside a BaseBullet. Init caches that BaseBullet, and
 * Activate and Deactivate toggle the disabled flag that subclasses check before reacting to
 * contacts. Subclasses report the enemies they hit through d_CastEffectToEnemies, so other
 * components on the bullet can subscribe and add effects. When the object is selected in the
 * editor, a red sphere of the damage radius is drawn.
 */
using System.Collections.Generic;
using ApplicationCore.HelperComponent;
using Interfaces;
using UnityEngine;

namespace Bullets
{
    public abstract class BulletController : MonoBehaviour, IControllable
    {
        public delegate void CastEffect(GameObject[] enemies);

        public CastEffect d_CastEffectToEnemies;

        protected BaseBullet baseBullet;

        protected bool disabled = false;

        [SerializeField, TagsDropDown]
        protected List<string> m_TargetTags;

        public BaseBullet BaseBullet
        {
            get { return baseBullet; }
            set { baseBullet = value; }
        }

        /// <summary>
        /// Checks the hit object first and then its parents, so a collider on a child part still
        /// resolves to the owner's IHarmable; returns null when neither has one.
        /// </summary>
        protected IHarmable GetHarmableComponent(GameObject target)
        {
            var harmable = target.GetComponent<IHarmable>();
            if (harmable == null)
            {
                harmable = target.GetComponentInParent<IHarmable>();
            }

            return harmable;
        }

        #region IControllable

        public virtual void Activate()
        {
            disabled = false;
        }

        public virtual void Deactivate()
        {
            disabled = true;
        }

        public virtual void Init()
        {
            baseBullet = GetComponent<BaseBullet>();
        }
        #endregion
        private void OnDrawGizmosSelected()
        {
            baseBullet = GetComponent<BaseBullet>();
            if (baseBullet == null)
            {
                return;
            }

            // Bullets whose damage is below 1 draw no radius; damage stays 0 until
            // SetBulletAttributes or the Damage setter assigns it.
            if (baseBullet.Damage < 1)
            {
                return;
            }

            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, baseBullet.DamageRadius);
        }
    }
}
