using UnityEngine;
using Bullets;
using ApplicationCore.HelperComponent;

namespace Enemies
{
    public class HarmPlayerWhenCollide : BulletController
    {
        public int damageToPlayer;
        private SpawnEffect explodeEffect;
        private void Awake()
        {
            explodeEffect = GetComponent<SpawnEffect>();
        }

        public override void Activate()
        {
            base.Activate();
        }

        private void OnTriggerEnter(Collider col)
        {
            if (m_TargetTags.Contains(col.gameObject.tag))
            {
                HarmPlayer();
                Deactivate();
                explodeEffect.Spawn();
                GameObject.Destroy(this.gameObject);
            }
        }

        private void HarmPlayer()
        {
            MapManager.Instance.AttackTarget.TakeHarm(damageToPlayer, HarmEffects.BrokenGlass);
        }
    }
}
