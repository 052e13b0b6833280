/*
 * Single-hit projectile driven by trigger contacts. When it touches something harmable, it pushes
 * back any BaseEnemy found there, deals the bullet's damage, spawns a SpawnMau effect if one is
 * present and then broadcasts the hit object. Obstacle-tagged objects only stop it. In both cases
 * it zeroes its velocity, spawns the hit particle and deactivates. While enabled, it subscribes
 * its own headshot handler to the same delegate that other effect components listen on.
 */
using System.Collections.Generic;
using Enemies;
using ApplicationCore.HelperComponent;
using Interfaces;
using UnityEngine;

namespace Bullets
{
    public class SingleTargetBullet : BulletController
    {
        [SerializeField, TagsDropDown] protected List<string> m_ObstacleTags;

        public GameObject hitParticle;
        public GameObject headShotParticle;
        public int effectLifeTime;

        private CapsuleCollider collider;

        /// <summary>
        /// True returns the object to the pool on Deactivate; false only switches the capsule off,
        /// so the bullet stays in the scene but stops hitting.
        /// </summary>
        [SerializeField] private bool recycleGameObjectWhenExplode = true;

        private void Start()
        {
            Init();
        }

        private void OnEnable()
        {
            // Adding the handler in OnEnable and removing it in OnDisable keeps a pooled bullet
            // from holding duplicate subscriptions after reuse.
            d_CastEffectToEnemies += TryCastEffectOnEnemy;
            collider = GetComponent<CapsuleCollider>();
            // Re-enables a collider that a non-recycling Deactivate switched off and clears
            // disabled, so a reused bullet can hit again.
            collider.enabled = true;
            disabled = false;
        }

        private void OnDisable()
        {
            d_CastEffectToEnemies -= TryCastEffectOnEnemy;
        }

        public override void Activate()
        {
            base.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            if (recycleGameObjectWhenExplode)
            {
                gameObject.Recycle();
            }
            else
            {
                collider.enabled = false;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // After Deactivate, further trigger contacts are ignored.
            if (disabled)
            {
                return;
            }

            var harmable = GetHarmableComponent(other.gameObject);
            if (harmable != null)
            {
                try
                {
                    BaseEnemy enemy = null;
                    enemy = other.gameObject.GetComponent<BaseEnemy>();
                    if (enemy == null)
                    {
                        enemy = other.gameObject.GetComponentInParent<BaseEnemy>();
                    }

                    if (enemy != null)
                    {
                        // The push runs from the bullet to a point 1 unit above the enemy's
                        // origin; with the bullet at (0,1,-5) and the enemy at (0,0,0), it is
                        // (0,0,5), at strength 1.
                        Vector3 vectorForce = enemy.transform.position + new Vector3(0, 1, 0) - transform.position;

                        var enemyHealthControl = enemy.gameObject.GetComponent<EnemyHealthController>();

                        if (enemyHealthControl != null) enemyHealthControl.ForceHarm(vectorForce, 1);
                    }

                    // A NotImplementedException thrown by these calls is swallowed, and the
                    // finally block still broadcasts the hit.
                    harmable.TakeHarm(BaseBullet.Damage, 0, baseBullet.isCritical);
                    var spawnMau = other.gameObject.GetComponent<SpawnMau>();
                    if(spawnMau != null)
                    {
                         spawnMau.createMau(transform.TransformPoint(collider.center),transform.rotation);
                    }
                }
                catch (System.NotImplementedException e)
                {
                }
                finally
                {
                    // A one-element array; while this component is enabled the delegate holds at
                    // least TryCastEffectOnEnemy.
                    d_CastEffectToEnemies(new[] {other.gameObject});
                }
            }
            else
            {
                // Objects with no IHarmable stop the bullet only if their tag is in
                // m_ObstacleTags; anything else is passed through without a reaction.
                if (!m_ObstacleTags.Contains(other.tag))
                {
                    return;
                }
            }

            GetComponent<Rigidbody>().velocity = Vector3.zero;
            HitEffect();
            Deactivate();
        }

        private void TryCastEffectOnEnemy(GameObject[] enemies)
        {
            // Only the first element is examined, which matches the single-object array built in
            // OnTriggerEnter.
            BaseEnemy enemy = enemies[0].GetComponent<BaseEnemy>();
            if (enemy == null)
            {
                enemy = enemies[0].GetComponentInParent<BaseEnemy>();
            }

            if (enemy == null)
            {
                return;
            }

            // Bosses never get the headshot particle.
            if (enemy.Type != EnemyType.BOSS)
            {
                CriticalEffect(enemy);
            }
        }

        private void CriticalEffect(BaseEnemy enemy)
        {
            if (baseBullet.isCritical)
            {
                var col = enemy.GetComponentInChildren<CapsuleCollider>();
                // Places the particle at 75% of the enemy's capsule height, pushed toward the main
                // camera by the capsule radius so it sits on the side facing the view.
                var position =
                    enemy.transform.position + Vector3.up * col.height * 0.75f +
                    (Camera.main.transform.position - enemy.transform.position).normalized * col.radius;
                headShotParticle.Spawn(position);
            }
        }

        private void HitEffect()
        {
            // Spawns at the capsule's center in world space, aligned with the bullet's flight
            // direction.
            var impactGameObject = hitParticle.Spawn(transform.TransformPoint(collider.center));
            impactGameObject.transform.forward = transform.forward;
        }

    }
}
