/*
 * Explosive projectile. A trigger contact that passes CanExplode spawns the explosion prefab at
 * the capsule center, plays an "explode" clip if an AudioClipsList is present, harms every
 * harmable collider within the bullet's DamageRadius and then deactivates. Enemies caught in the
 * blast are collected and broadcast in one call through d_CastEffectToEnemies. Explode is public,
 * so other components can detonate the bullet at any position.
 */
using System.Collections.Generic;
using Bullets;
using Enemies;
using ApplicationCore.HelperComponent;
using Interfaces;
using UnityEngine;

[RequireComponent(typeof(BaseBullet))]
public class AreaOfEffectBullet : BulletController, IExplodeable
{
    [SerializeField] public GameObject explosion;
    [SerializeField, TagsDropDown] private List<string> ignoredTags;
    [SerializeField, TagsDropDown] private List<string> explodeTags;

    private CapsuleCollider col;

    [SerializeField] private bool recycleGameObjectWhenExplode = true;

    private void Start()
    {
        Init();
        // col is assigned only here; Activate, a non-recycling Deactivate and OnTriggerEnter all
        // depend on it.
        col = GetComponent<CapsuleCollider>();
    }

    private void OnEnable()
    {
        disabled = false;
    }


    /// <summary>
    /// The parameter shadows the field, so this.col is needed to reach the bullet's own capsule.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (CanExplode(col))
        {
            Explode(transform.TransformPoint(this.col.center), baseBullet.DamageRadius);
        }
    }


    public void ApplyAoeDamage(Vector3 center, float radius)
    {
        // OverlapSphere returns each collider separately, so an enemy with several colliders in
        // range can be harmed, pushed and listed once for each of them.
        var colliders = Physics.OverlapSphere(center, radius);
        var listEnemies = new List<GameObject>();

        foreach (var col in colliders)
        {
            try
            {
                var harmable = GetHarmableComponent(col.gameObject);

                if (harmable != null)
                {
                    BaseEnemy enemy = null;
                    enemy = col.gameObject.GetComponent<BaseEnemy>();
                    if (enemy == null)
                    {
                        enemy = col.gameObject.GetComponentInParent<BaseEnemy>();
                    }

                    if (enemy != null)
                    {
                        listEnemies.Add(enemy.gameObject);
                        // Same push direction as a single hit, but with strength 2.
                        Vector3 vectorForce = enemy.transform.position + new Vector3(0, 1, 0) - transform.position;
                        var enemyHealthControl = enemy.gameObject.GetComponent<EnemyHealthController>();
                        if (enemyHealthControl != null) enemyHealthControl.ForceHarm(vectorForce, 2);
                    }

                    // Damage is applied only when the BaseBullet reference is set; the push above
                    // happens regardless.
                    if (baseBullet != null && BaseBullet != null)
                    {
                        harmable.TakeHarm(BaseBullet.Damage, 0, baseBullet.isCritical);
                    }
                }
            }
            catch (System.NotImplementedException e)
            {
            }
        }

        // Broadcasts only when at least one enemy was caught and a handler is subscribed.
        if (listEnemies.Count > 0 && d_CastEffectToEnemies != null)
        {
            d_CastEffectToEnemies(listEnemies.ToArray());
        }
    }

    /// <summary>
    /// Checks run in order: disabled → no; ignored tag → no, even if harmable; explode tag → yes,
    /// even if not harmable (a tagged wall, for example); otherwise only harmable objects trigger
    /// it.
    /// </summary>
    private bool CanExplode(Collider col)
    {
        if (disabled)
        {
            return false;
        }

        if (ignoredTags.Contains(col.gameObject.tag))
        {
            return false;
        }

        if (explodeTags.Contains(col.gameObject.tag))
        {
            return true;
        }

        var harmable = GetHarmableComponent(col.gameObject);
        if (harmable == null)
        {
            return false;
        }

        return true;
    }

    public void Explode(Vector3 center, float radius)
    {
        var expl = explosion.Spawn(center, explosion.transform.rotation);
        var audioComp = GetComponent<AudioClipsList>();
        if (audioComp)
        {
            audioComp.PlaySoundClipOnce("explode");
        }

        ApplyAoeDamage(center, radius);
        Deactivate();
    }

    private void DisableComponents()
    {
        Deactivate();
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public override void Activate()
    {
        base.Activate();
        col.enabled = true;
    }

    public override void Deactivate()
    {
        base.Deactivate();
        // Recycling returns the object to the pool; otherwise only the capsule stops triggering.
        if (recycleGameObjectWhenExplode)
        {
            gameObject.Recycle();
        }
        else
        {
            col.enabled = false;
        }
    }
}
