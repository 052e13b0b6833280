/*
 * Enemy projectile that explodes on touching any collider whose tag is listed in explodeTags. On
 * exploding it hides its mesh, plays a pooled particle effect at its position, damages the map's
 * attack target wherever the hit happened, and recycles itself. Activate shows the mesh again and
 * hides the effect so the bomb can be reused from the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using ApplicationCore.HelperComponent;
using Bullets;

public class EnemyThrowableBomb : BulletController
{
    [SerializeField, TagsDropDown] private List<string> explodeTags;

    [SerializeField] private ParticleSystem explodeEffect;


    [SerializeField] private MeshRenderer meshRenderer;//de bat tat

    public int damage;
    public override void Activate()
    {
        base.Activate();
        if (meshRenderer != null)
        {
            meshRenderer.enabled = true;
        }
        explodeEffect.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider col)
    {
        if (disabled)
        {
            return;
        }

        if (explodeTags.Contains(col.gameObject.tag))
        {
            Explode();
        }
    }


    private void Explode()
    {
        if (meshRenderer != null)
        {
            meshRenderer.enabled = false;
        }
        ParticleSystem particles = explodeEffect.Spawn(transform.position);
        particles.gameObject.SetActive(true);
        particles.Play();
        HarmPlayer();
        gameObject.Recycle();
    }
    private void HarmPlayer()
    {
        MapManager.Instance.AttackTarget.TakeHarm(damage, HarmEffects.BrokenGlass);
    }

}
