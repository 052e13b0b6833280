/*
 * Makes a bullet explode when a collider whose tag is in m_TargetTags enters its trigger, when
 * Explode is called, or when the damage, delay and critical overload of TakeHarm is hit. The
 * explosion plays the child Animator's Explode state and waits for about 92 percent of its length.
 * It then detaches and shows the particle effect and applies area damage through the
 * AreaOfEffectBullet component. The animator is looked up in Init, and the wait is skipped while
 * it is null.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Bullets
{
    public class ExplodeController : BulletController, IHarmable
    {
        public ParticleSystem m_ExplodeParticle;
        private Animator animator;

        public override void Deactivate()
        {
            base.Deactivate();
            Destroy(gameObject);
        }

        public override void Init()
        {
            base.Init();
            // The Animator is expected on the first child, and GetChild(0) throws if there are no
            // children.
            animator = transform.GetChild(0).GetComponent<Animator>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (disabled)
                return;
            if (m_TargetTags.Contains(other.tag))
            {
                StartCoroutine(_Explode());
            }
        }

        public void Explode()
        {
            StartCoroutine(_Explode());
        }

        private IEnumerator _Explode()
        {
            if (animator != null)
            {
                animator.Play("Explode");
            }

            // Waits one frame so the Animator has entered the Explode state before its length is
            // read.
            yield return null;

            if (animator != null)
            {
                yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length * 0.92f);
            }

            // Detaching lets the particles outlive this object, and the detached copy is destroyed
            // after one particle duration.
            m_ExplodeParticle.transform.SetParent(null);
            Destroy(m_ExplodeParticle.gameObject, m_ExplodeParticle.duration);

            m_ExplodeParticle.gameObject.SetActive(true);

            GetComponent<AreaOfEffectBullet>().ApplyAoeDamage(transform.position, BaseBullet.DamageRadius);

        }

        /// <summary>
        /// Harm that carries an effect is ignored, and only the other overload sets off the
        /// explosion.
        /// </summary>
        public void TakeHarm(int damage, HarmEffects effect)
        {
        }

        public void TakeHarm(int damage, float delay, bool isCritical)
        {
            StartCoroutine(_Explode());
        }
    }
}
