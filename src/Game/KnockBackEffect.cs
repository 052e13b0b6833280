/*
 * Adds knock-back to the BulletController on the same object. While enabled, KnockEnemy is
 * subscribed to that controller's cast-effect delegate. For each living enemy it receives that
 * allows knock-back, it spawns knockBackPrefab and configures its KnockBackController with the
 * target, duration and push vector.
 */
using System.Collections.Generic;
using Bullets;
using UnityEngine;

[RequireComponent(typeof(BulletController))]
public class KnockBackEffect : MonoBehaviour
{
    [SerializeField] private float knockBackEffectDuration;
    [SerializeField] private float knockBackForce;

    [SerializeField] private GameObject knockBackPrefab;

    [SerializeField] private float knockBackMulitply = 1f;

    /// <summary>
    /// Scales the push by enemy type; a type missing from this table makes the lookup throw
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<EnemyType, float> knockBackPercent = new Dictionary<EnemyType, float>
    {
        {EnemyType.NORMAL, 1f},
        {EnemyType.ELITE, 0.4f},
        {EnemyType.BOSS, 0.1f},
    };

    private void OnEnable()
    {
        GetComponent<BulletController>().d_CastEffectToEnemies += KnockEnemy;
    }

    private void OnDisable()
    {
        GetComponent<BulletController>().d_CastEffectToEnemies -= KnockEnemy;
    }

    public void KnockEnemy(GameObject[] enemies)
    {
        GameObject knockBackObject = null;

        foreach (var e in enemies)
        {
            // Skips destroyed or inactive objects in the array.
            if (e == null || !e.activeInHierarchy)
            {
                continue;
            }

            var enemy = e.GetComponent<Enemies.BaseEnemy>();
            if (enemy == null)
            {
                enemy = e.GetComponentInParent<Enemies.BaseEnemy>();
            }

            if (enemy == null)
            {
                continue;
            }

            if (!enemy.canKnockBack)
            {
                continue;
            }

            if (enemy.healthController.IsDead())
            {
                continue;
            }

            knockBackObject = knockBackPrefab.Spawn(transform.position);
            var knockBack = knockBackObject.GetComponent<KnockBackController>();

            knockBack.target = enemy.gameObject;
            knockBack.knockBackEffectDuration = knockBackEffectDuration;
            // The bullet's forward is flattened to the horizontal plane, so the push has no
            // vertical part; force 10 and multiplier 1 on an ELITE gives length 4.
            var direction = new Vector3(transform.forward.x, 0, transform.forward.z).normalized;
            knockBack.knockVector = direction * knockBackForce * this.knockBackMulitply * knockBackPercent[enemy.Type];

            knockBackObject.SetActive(true);
        }
    }

}
