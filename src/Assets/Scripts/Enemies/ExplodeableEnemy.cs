/*
 * Turns an enemy into an explosion when its health runs out. While enabled it listens to
 * EnemyHealthController's onOutOfHealth event. It then harms every IHarmable within explodeRadius
 * of itself, spawns explodePrefab and recycles the object. The listener is added in OnEnable and
 * removed in OnDisable, so a pooled enemy holds one subscription at a time.
 */
using UnityEngine;

namespace Enemies
{
	//Day la chi la "1 bien the"
    //Tat ca enemy co the cat deu tuongd thich voi chuc nang Aoe damage
    public class ExplodeableEnemy : MonoBehaviour, IExplodeable
    {
        [SerializeField]
        private GameObject explodePrefab;

        [SerializeField] private float explodeRadius = 2;

        private void OnEnable()
        {
            this.GetComponent<EnemyHealthController>().onOutOfHealth.AddListener(OnOutOfHealth);
        }

        private void OnDisable()
        {
            this.GetComponent<EnemyHealthController>().onOutOfHealth.RemoveListener(OnOutOfHealth);
        }

        public void OnOutOfHealth()
        {
            ApplyAoeDamage(transform.position, explodeRadius);
        }

        public void ApplyAoeDamage(Vector3 center, float radius)
        {
            BaseEnemy baseEnemy = GetComponent<BaseEnemy>();

            Collider[] cols = Physics.OverlapSphere(center, radius);
            foreach (var col in cols)
            {
                if (col.gameObject == gameObject)
                {
                    continue;
                }
                // A collider may sit on a child of the harmable object, so the parent chain is
                // checked too. An object with several colliders in range is harmed once per
                // collider.
                IHarmable target = col.GetComponent<IHarmable>();

                if (target == null)
                {
                    target = col.GetComponentInParent<IHarmable>();
                }

                if (target != null)
                {
                    // Targets are first hit with Damage and the Blood effect. A target that throws
                    // NotImplementedException for that overload gets DamageToEnemy instead,
                    // delayed according to its distance.
                    try
                    {
                        target.TakeHarm(baseEnemy.Damage, HarmEffects.Blood);
                    }
                    catch (System.NotImplementedException)
                    {
                        // The delay scales with distance relative to AttackRange, not
                        // explodeRadius. At 1 unit with AttackRange 2 it is 0.75 × 0.5 = 0.375 s,
                        // and beyond AttackRange it exceeds 0.75 s.
                        float maxDelayTime = 0.75f;
                        float distanceToEnemy = Vector3.Distance(transform.position, col.transform.position);
                        float distancePercentage = distanceToEnemy / baseEnemy.AttackRange;
                        float delayDamageTime = maxDelayTime * distancePercentage;
                        target.TakeHarm(baseEnemy.DamageToEnemy, delayDamageTime, false);
                    }
                }
            }

            explodePrefab.Spawn(transform.position, Quaternion.identity);
            gameObject.Recycle();
        }
    }
}
