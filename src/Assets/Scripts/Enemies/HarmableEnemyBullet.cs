/*
 * Lets an enemy projectile be shot down. It holds a hit-point pool refilled on each enable, and
 * when damage brings it to zero or below it spawns its SpawnEffect and destroys the object. Both
 * TakeHarm overloads end in the same subtraction and ignore effect, delay and the critical flag.
 */
using UnityEngine;
using ApplicationCore.HelperComponent;
using Bullets;

namespace Enemies
{
    [RequireComponent(typeof(SpawnEffect))]
    public class HarmableEnemyBullet : MonoBehaviour, IHarmable
    {
        [SerializeField] private int HP;

        private int currentHP;
        private int CurrentHP
        {
            get => currentHP;
            set
            {
                currentHP = value;
                if (currentHP <= 0)
                {
                    explodeEffect.Spawn();
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
        private EnemyColorOverlay colorOverlay;
        private SpawnEffect explodeEffect;
        private void Awake()
        {
            explodeEffect = GetComponent<SpawnEffect>();
            colorOverlay = GetComponent<EnemyColorOverlay>();
        }

        private void OnEnable()
        {
            // Assigned through the property, so an HP of zero or less destroys the object on
            // enable.
            CurrentHP = HP;
        }
        public void TakeHarm(int damage, HarmEffects effect)
        {
            TakeHarm(damage, 0f, false);
        }

        public void TakeHarm(int damage, float delay, bool isCritical)
        {
            CurrentHP -= damage;
            //hit color overlay
            if (colorOverlay != null)
            {
                // The overlay is optional here, unlike the effect, which RequireComponent
                // guarantees.
                colorOverlay.SetHitColorOverlay();
            }
        }
    }
}
