/*
 * Registers the gameplay prefabs as named asset factories that build each object when called.
 * These cover a sound-effect prefab, the damage number, a particle, a knock-back object, the
 * bullet, the rocket, one enemy per id in EnemyIds and one gun per id in GunIds. Load prefixes
 * "Scene/", so GameplayBuilder can ask for "Enemy/101" or "Gun/111", the keys used here. The
 * factories load one another's paths: a gun loads the bullet or rocket, and an enemy loads the
 * damage number. Sounds adds named placeholder clips to bullets, guns and enemies.
 */
using System;
using System.Collections.Generic;
using AI;
using Bullets;
using Effects;
using Enemies;
using Guns;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>
    /// The prefabs of a level: the enemies of InfoEnemy, the guns of GunConfig with their bullets, the sound
    /// effect and the damage number. The scenes' fields point at them (kept as assets under "Scene/...").
    /// </summary>
    public static class GameplayPrefabs
    {
        /// <summary>
        /// Groups follow the hundreds digit, from 1xx in group 0 to 501 in group 4; GameplayBuilder
        /// gives EnemyFactory one prefab array per group in this order.
        /// </summary>
        public static readonly int[][] EnemyIds = { new[] { 101, 102, 103, 104, 105, 106 }, new[] { 201, 202, 203, 204 }, new[] { 301, 302, 303 }, new[] { 401 }, new[] { 501 } };
        /// <summary>
        /// The hundreds digit is the family and the tens digit the tier, so 121 is family 1, tier
        /// 2. InventoryScreenBuilder.RegisterGunModels keeps its own copy of these ids.
        /// </summary>
        public static readonly int[] GunIds = { 111, 112, 121, 122, 131, 211, 212, 221, 231, 311, 321 };

        public static void Register()
        {
            // SfxPrefab is registered outside "Scene/", so Load cannot reach it.
            Engine.RegisterAsset("Prefabs/SfxPrefab", () => Ui.Add<AudioSource>(null, "SfxPrefab").gameObject.AddComponent<SfxComponent>().gameObject);
            Engine.RegisterAsset("Scene/DamageEffect", () =>
            {
                DamageEffect effect = Ui.Add<DamageEffect>(null, "DamageEffect");
                return Inspector.Set(effect, "text", Ui.Text(effect.transform, "Text", string.Empty)).gameObject;
            });
            Engine.RegisterAsset("Scene/Particle", () => Ui.Add<ParticleSystem>(null, "Particle").gameObject);
            Engine.RegisterAsset("Scene/KnockBack", () => Ui.Add<KnockBackController>(null, "KnockBack").gameObject);
            Engine.RegisterAsset("Scene/Bullet", Bullet);
            Engine.RegisterAsset("Scene/Rocket", Rocket);
            foreach (int[] ids in EnemyIds)
            {
                foreach (int id in ids)
                {
                    // The lambda runs only when the asset is requested, and each registration
                    // keeps its own id.
                    int enemyId = id;
                    Engine.RegisterAsset("Scene/Enemy/" + id, () => Enemy(enemyId));
                }
            }
            foreach (int id in GunIds)
            {
                int gunId = id;
                Engine.RegisterAsset("Scene/Gun/" + id, () => Gun(gunId));
            }
        }

        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>("Scene/" + path);
        }

        public static AudioClipsList Sounds(GameObject go, params string[] names)
        {
            // Each name gets a 0.5-long placeholder clip keyed by that name; the AudioClipsList is
            // returned to the caller.
            AudioMap[] maps = Array.ConvertAll(names, n => new AudioMap { clipName = n, clip = AudioClip.Create(n, 0.5f) });
            return Inspector.Set(go.AddComponent<AudioClipsList>(), "audioClips", maps);
        }

        private static GameObject Projectile(string name, float radius)
        {
            GameObject go = Inspector.Child(null, name);
            go.AddComponent<BaseBullet>();
            CapsuleCollider collider = go.AddComponent<CapsuleCollider>();
            // A trigger capsule whose height is twice its radius, with a gravity-free rigidbody,
            // flies without falling and reports overlaps rather than physical contacts.
            collider.isTrigger = true;
            collider.radius = radius;
            collider.height = radius * 2f;
            go.AddComponent<Rigidbody>().useGravity = false;
            return go;
        }

        /// <summary>A bullet: it hurts the first enemy it reaches (a particle shows the hit) and knocks it back.</summary>
        private static GameObject Bullet()
        {
            GameObject go = Projectile("Bullet", 0.1f);
            SingleTargetBullet bullet = go.AddComponent<SingleTargetBullet>();
            bullet.hitParticle = Load<GameObject>("Particle");
            // The same particle marks both normal hits and head shots.
            bullet.headShotParticle = bullet.hitParticle;
            // Bullets stop at "Terrain", the tag on GameplayBuilder's ground and walls.
            Inspector.Set(bullet, "m_ObstacleTags", new List<string> { "Terrain" });
            KnockBackEffect knockBack = go.AddComponent<KnockBackEffect>();
            Inspector.Set(knockBack, "knockBackEffectDuration", 0.2f);
            Inspector.Set(knockBack, "knockBackForce", 2f);
            Inspector.Set(knockBack, "knockBackPrefab", Load<GameObject>("KnockBack"));
            return go;
        }

        /// <summary>A rocket: it explodes on what it reaches and hurts all within the gun's radius.</summary>
        private static GameObject Rocket()
        {
            GameObject go = Projectile("Rocket", 0.2f);
            AreaOfEffectBullet rocket = go.AddComponent<AreaOfEffectBullet>();
            rocket.explosion = Load<GameObject>("Particle");
            // A rocket passes the "Player" tag and explodes on "Terrain".
            Inspector.Set(rocket, "ignoredTags", new List<string> { "Player" });
            Inspector.Set(rocket, "explodeTags", new List<string> { "Terrain" });
            Sounds(go, "explode");
            return go;
        }

        /// <summary>A gun of the player's hand: family 1 fires while held, 2 (one shot a press) and 3 (rockets) are semi-automatic.</summary>
        private static GameObject Gun(int id)
        {
            GameObject go = Inspector.Child(null, "Gun" + id);
            go.SetActive(false);
            go.transform.position = new Vector3(0.3f, -0.3f, 0.8f);
            // family = id / 100: 111 gives 1, an automatic gun; 211 gives 2 and 311 gives 3, both
            // semi-automatic, and family 3 fires rockets.
            int family = id / 100;
            GunController controller = family == 1 ? (GunController)go.AddComponent<AutomaticGunController>() : go.AddComponent<SemiAutoGunController>();
            controller.gunID = id;
            if (family != 1)
            {
                // Non-automatic guns fire their burst shots with no gap.
                Inspector.Set(controller, "timeBetweenShotInBurst", 0f);
            }
            Inspector.Set(go.AddComponent<BulletGenerate>(), "bulletPrefab", Load<GameObject>(family == 3 ? "Rocket" : "Bullet"));
            Animator animator = go.AddComponent<Animator>();
            animator.AddClip("idle", 1f, true);
            foreach (string clip in new[] { "shoot", "switchOut", "switchIn" })
            {
                // Shoot runs 0.1 and the switch clips 0.3; each clip, idle included, is bound to a
                // parameter of its own name.
                animator.AddClip(clip, clip == "shoot" ? 0.1f : 0.3f, false);
                animator.BindParameter(clip, clip);
            }
            animator.BindParameter("idle", "idle");
            go.AddComponent<GunAnimationController>();
            Sounds(go, "fire");
            CameraShakeEffect shake = go.AddComponent<CameraShakeEffect>();
            Inspector.Set(shake, "magnitude", 0.5f);
            Inspector.Set(shake, "roughNess", 2f);
            go.AddComponent<ExpandCrosshair>();
            Ui.Add<SkinnedMeshRenderer>(go.transform, "Hands");
            return go;
        }

        /// <summary>
        /// An enemy of InfoEnemy (its name is its id, as EnemyFactory looks it up): it walks with its nav agent,
        /// hits when its attack clip reaches its event, and goes back to its pool when its death clip ends.
        /// </summary>
        private static GameObject Enemy(int id)
        {
            // The object is named by its id as a string, for example "203".
            GameObject go = Inspector.Child(null, id.ToString());
            go.tag = "Enemy";
            Inspector.Set(go.AddComponent<BaseEnemy>(), "enemyType", EnemyFactory.GetType(id));
            Animator animator = go.AddComponent<Animator>();
            animator.AddClip("idle", 1f, true);
            animator.AddClip("run", 0.8f, true);
            bool throws = id == 203 || id == 303;
            // Every attack clip calls OnStartAnimationAttack at 0.1 of its 0.8. At 0.4, 203 and
            // 303 call SingleAttack, and all others call TriggerAttackEvents.
            animator.AddClip("attack", 0.8f, false, new AnimationEventSpec(0.1f, "OnStartAnimationAttack"), new AnimationEventSpec(0.4f, throws ? "SingleAttack" : "TriggerAttackEvents"));
            animator.AddClip("hit", 0.3f, false);
            animator.AddClip("die", 1f, false);
            animator.BindParameter("Attack", "attack");
            animator.BindParameter("Dead", "die");
            // These are bool parameters; IsInAttackLoop is bound to no clip.
            animator.BindParameter("IsRunning", AnimatorControllerParameterType.Bool, "run");
            animator.BindParameter("IsHit", AnimatorControllerParameterType.Bool, "hit");
            animator.BindParameter("IsInAttackLoop", AnimatorControllerParameterType.Bool, null);
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<NavMeshObstacle>();
            CapsuleCollider body = go.AddComponent<CapsuleCollider>();
            body.center = new Vector3(0f, 1f, 0f);
            body.height = 2f;
            body.radius = 0.5f;
            EnemyHealthController health = go.AddComponent<EnemyHealthController>();
            Inspector.Set(health, "damagePrefab", Load<DamageEffect>("DamageEffect"));
            // 302 gets BossAnimationController, 303 gets BossSummonAnimationController, and every
            // other id gets the plain EnemyAnimationController.
            EnemyAnimationController animation = id == 302 ? go.AddComponent<BossAnimationController>() : id == 303 ? go.AddComponent<BossSummonAnimationController>() : go.AddComponent<EnemyAnimationController>();
            // When the die clip completes, Recycle is called on the health controller.
            animation.onDieAnimComplete.AddPersistentListener(health, "Recycle");
            // Decision-making starts disabled.
            go.AddComponent<DecisionMakingComponent>().enabled = false;
            Sounds(go, "hit", "die");
            Ui.Add<SkinnedMeshRenderer>(go.transform, "Body");
            // Only 501 has 5 as its hundreds digit, so it alone gets no move or attack controller.
            // Attackers with ids 2xx leave BrokenGlass on the HUD, and the rest leave Blood.
            if (id / 100 != 5)
            {
                go.AddComponent<EnemyMoveController>();
                go.AddComponent<EnemyAttackController>().harmEffect = id / 100 == 2 ? HarmEffects.BrokenGlass : HarmEffects.Blood;
            }
            // Special runs last, after every component above exists.
            FightPrefabs.Special(go, id, animator);
            return go;
        }
    }
}
