/*
 * Register adds named factories for thrown objects, bombs, the split item, the lander, the charge
 * prop, the tentacle and four item buttons. Special adds parts to an enemy GameObject by id, and
 * hands 3xx and 4xx ids on to Boss. Factories fetch one another by name through
 * GameplayPrefabs.Load; for example, Split and the throwing skills load "Thrown". Most settings
 * are private fields written by name through Inspector.Set, so each string must match a field of
 * the game's component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApplicationCore.HelperComponent;
using Enemies;
using Interactible;
using Item;
using PlayerMinions;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>
    /// What a fight holds beyond the plain enemies: the special enemies (201 falls in, 202 explodes, 203 throws
    /// bombs, 204 sinks when dead), the bosses with their skills and weak spot (301 throws and charges a power
    /// ball, 302 raises tentacles and throws splitting items, 303 summons and shoots, 401 the final boss drops
    /// enemies), the player's minion (501), what they throw, and the item buttons ("Items/Prefabs/&lt;item&gt;").
    /// </summary>
    public static class FightPrefabs
    {
        public static void Register()
        {
            // Thrown does 20 damage on contact, while PowerBall is the same body with zero contact
            // damage.
            Engine.RegisterAsset("Scene/Thrown", () => Thrown("Thrown", 20));
            Engine.RegisterAsset("Scene/PowerBall", () => Thrown("PowerBall", 0));
            Engine.RegisterAsset("Scene/Bomb", () => Bomb(false));
            Engine.RegisterAsset("Scene/BossBomb", () => Bomb(true));
            // After 0.5 s a Split breaks into three Thrown mini items. Its explodeEffect reuses
            // the SpawnEffect that Body adds, so Body must run before that line.
            Engine.RegisterAsset("Scene/Split", () =>
            {
                GameObject go = Body("Split", 0.3f);
                SplitItem split = go.AddComponent<SplitItem>();
                Inspector.Set(split, "miniItemPrefab", GameplayPrefabs.Load<GameObject>("Thrown"));
                Inspector.Set(split, "number", 3);
                Inspector.Set(split, "waitingTimeBeforeExplode", 0.5f);
                Inspector.Set(split, "explodeEffect", go.GetComponent<SpawnEffect>());
                Inspector.Set(split, "initialMiniItemSpeed", 1f);
                return go;
            });
            Engine.RegisterAsset("Scene/Lander", () =>
            {
                GameObject go = Body("Lander", 0.3f);
                // When a Lander explodes it spawns two enemies of id 101. The final boss throws
                // these through ThrowMany.
                Inspector.Set(go.AddComponent<SpawnWhenExplode>(), "enemyToSpawn", 101);
                Inspector.Set(go.GetComponent<SpawnWhenExplode>(), "number", 2);
                return go;
            });
            Engine.RegisterAsset("Scene/ChargeProp", () =>
            {
                GameObject go = Inspector.Child(null, "ChargeProp");
                // The Enemy tag lets the player's shots hit the prop, which has 40 HP. Boss 301
                // loads this asset as a HarmableEnemyBullet, so that component has to sit on the
                // root object.
                go.tag = "Enemy";
                go.AddComponent<SphereCollider>().radius = 0.4f;
                Inspector.Set(go.AddComponent<SpawnEffect>(), "effectPrefab", GameplayPrefabs.Load<GameObject>("Particle"));
                return Inspector.Set(go.AddComponent<HarmableEnemyBullet>(), "HP", 40).gameObject;
            });
            Engine.RegisterAsset("Scene/Tentacle", Tentacle);
            // Only these four item types get a button, each registered under the prefab folder
            // followed by the enum name.
            foreach (ItemType type in new[] { ItemType.Heal, ItemType.AttackBooster, ItemType.GoldenCall, ItemType.Revive })
            {
                ItemType item = type;
                Engine.RegisterAsset(ItemPrefabsManager.ITEM_PREFAB_FOLDER + item, () => ItemButton(item));
            }
        }

        /// <summary>The parts an enemy of this id has beyond the plain enemy's.</summary>
        public static void Special(GameObject go, int id, Animator animator)
        {
            // The enemy is looked up first because case 501 needs it. The other cases do not use
            // it.
            BaseEnemy enemy = go.GetComponent<BaseEnemy>();
            switch (id)
            {
                case 201:
                    // The 201 enemy's Rigidbody is kinematic, and GravitySimulator supplies the
                    // fall. The trigger sphere at the feet has radius 0.3 and is centred at y 0.3,
                    // so its bottom rests at the object's origin.
                    Rigidbody rb = go.AddComponent<Rigidbody>();
                    rb.isKinematic = true;
                    Inspector.Set(go.AddComponent<GravitySimulator>(), "gravityScale", 1f);
                    go.AddComponent<DisableLogicComponentsOfFallingEnemies>();
                    SphereCollider feet = go.AddComponent<SphereCollider>();
                    feet.isTrigger = true;
                    feet.radius = 0.3f;
                    feet.center = new Vector3(0f, 0.3f, 0f);
                    break;
                case 202:
                    ExplodeableEnemy explode = go.AddComponent<ExplodeableEnemy>();
                    Inspector.Set(explode, "explodePrefab", GameplayPrefabs.Load<GameObject>("Particle"));
                    // The 202 enemy's explosion reaches 3 units.
                    Inspector.Set(explode, "explodeRadius", 3f);
                    break;
                case 203:
                    // The 203 enemy throws Bomb with force 10 at angle 0.
                    Thrower(go, "Bomb", 10f, 0f);
                    break;
                case 204:
                    EnemyAnimationController animation = go.GetComponent<EnemyAnimationController>();
                    // The die-animation event is replaced with a new UnityEvent, so StartSinking
                    // is its only listener. EnemyAnimationController must already be on the
                    // object.
                    animation.onDieAnimComplete = new UnityEngine.Events.UnityEvent();
                    animation.onDieAnimComplete.AddPersistentListener(go.AddComponent<EnemySinkController>(), "StartSinking");
                    break;
                case 501:
                    // The 501 minion takes the Minion tag and the PlayerMinion type. Its attack
                    // clip lasts 0.8 s and fires OnStartAnimationAttack at 0.1 s.
                    enemy.MonsterType = MonsterType.PlayerMinion;
                    go.tag = "Minion";
                    go.AddComponent<MinionAttackController>();
                    go.AddComponent<MinionMoveController>().wanderRadius = 8f;
                    animator.AddClip("attack", 0.8f, false, new AnimationEventSpec(0.1f, "OnStartAnimationAttack"));
                    break;
            }
            // Integer division picks the hundreds: 301/100 is 3 and 401/100 is 4, so those reach
            // Boss, while 501/100 is 5 and does not.
            if (id / 100 == 3 || id / 100 == 4)
            {
                Boss(go, id, animator);
            }
        }

        private static void Boss(GameObject go, int id, Animator animator)
        {
            // The plain enemy must already carry a CapsuleCollider and an EnemyAttackController.
            // The capsule becomes radius 1 and height 3, centred at 1.5, so it spans y 0 to 3.
            CapsuleCollider body = go.GetComponent<CapsuleCollider>();
            body.radius = 1f;
            body.height = 3f;
            body.center = new Vector3(0f, 1.5f, 0f);
            // Bosses do not harm the player through the plain attack; their harm comes from their
            // skills and the things they throw.
            Inspector.Set(go.GetComponent<EnemyAttackController>(), "harmPlayerDirectly", false);
            GameObject weakSpot = Ui.Go(go.transform, "WeakSpot", false);
            weakSpot.tag = "Enemy";
            // The weak spot sits 1.6 ahead at height 1.5. With radius 0.6 it spans z 1.0 to 2.2,
            // starting at the surface of the radius-1 capsule, and hits on it count three times.
            weakSpot.transform.localPosition = new Vector3(0f, 1.5f, 1.6f);
            weakSpot.AddComponent<SphereCollider>().radius = 0.6f;
            Inspector.Set(weakSpot.AddComponent<BossWeakSpot>(), "damageMultiply", 3);
            Transform hand = Ui.Go(go.transform, "Hand").transform;
            // The hand, 2 up and 1.2 ahead, is where single throws start.
            hand.localPosition = new Vector3(0f, 2f, 1.2f);
            if (id == 301)
            {
                // The 301 boss throws Thrown, and later PowerBall, at angle 30 with force 6.8. Its
                // charge points are at x −1.5 and 1.5, and each charge object deals 15 damage.
                Throw(go.AddComponent<ThrowItemSkill>(), hand, "Thrown", 30f, 6.8f);
                PowerBallSkill powerBall = go.AddComponent<PowerBallSkill>();
                ChargeSkill charge = go.AddComponent<ChargeSkill>();
                Inspector.Set(charge, "damagePerChargeObject", 15);
                Inspector.Set(charge, "chargePosition", new[] { Point(go, "Charge0", -1.5f), Point(go, "Charge1", 1.5f) });
                Inspector.Set(charge, "chargePrefab", GameplayPrefabs.Load<HarmableEnemyBullet>("ChargeProp"));
                Throw(powerBall, hand, "PowerBall", 30f, 6.8f);
                ((UnityEngine.Events.UnityEvent)Inspector.Get(powerBall, "e_OnCastSkill")).AddPersistentListener(charge, "OnBossThrowBullet");
            }
            else if (id == 302)
            {
                // The 302 boss has a UseStrongHit bool parameter bound with no clip.
                animator.BindParameter("UseStrongHit", AnimatorControllerParameterType.Bool, null);
                GroundTentacleSkill tentacles = go.AddComponent<GroundTentacleSkill>();
                Inspector.Set(tentacles, "skillLifeTime", 8f);
                Inspector.Set(tentacles, "bossHitBox", body);
                // TentacleSpawnInformation is a non-public nested type, so it is created by
                // reflection. The string must match that type's name.
                Type infoType = typeof(GroundTentacleSkill).GetNestedType("TentacleSpawnInformation", System.Reflection.BindingFlags.NonPublic);
                object info = Activator.CreateInstance(infoType);
                Inspector.Set(info, "distanceToTentacle", 1f);
                Inspector.Set(info, "distanceToPlayer", 2f);
                Inspector.Set(info, "angle", 0.5f);
                Inspector.Set(info, "leftTentaclePrefab", GameplayPrefabs.Load<GameObject>("Tentacle"));
                Inspector.Set(info, "rightTentaclePrefab", GameplayPrefabs.Load<GameObject>("Tentacle"));
                Inspector.Set(tentacles, "tentacleSpawnInformation", info);
                // Besides the tentacles, 302 throws Split from two hands with force 9.
                ThrowMany(go, "Split", 9f);
            }
            else if (id == 303)
            {
                // The 303 boss's summon clip lasts 1 s and fires SingleAttack at 0.5 s.
                // StartAttacking plays it and StopAttacking returns to idle.
                animator.AddClip("summon", 1f, false, new AnimationEventSpec(0.5f, "SingleAttack"));
                animator.BindParameter("StartAttacking", "summon");
                animator.BindParameter("StopAttacking", "idle");
                // The spawn box sits at (2, 0, 1). The turns are {101} and then {102, 103}.
                Summon(go, new Vector3(2f, 0f, 1f), new[] { 101 }, new[] { 102, 103 });
                // 303 also throws the shootable BossBomb with force 11 at angle 20.
                Thrower(go, "BossBomb", 11f, 20f);
            }
            else
            {
                // This branch takes every other id that reached Boss, such as the 4xx final boss.
                // It cannot be knocked back, throws Landers with force 12, and summons 201 enemies
                // from a box at (0, −1, −2).
                go.GetComponent<BaseEnemy>().canKnockBack = false;
                ThrowMany(go, "Lander", 12f);
                Summon(go, new Vector3(0f, -1f, -2f), new[] { 201 });
            }
        }

        private static Transform Point(GameObject go, string name, float x)
        {
            // Every point is a named child 2 up and 1.2 ahead, offset sideways by x.
            Transform point = Ui.Go(go.transform, name).transform;
            point.localPosition = new Vector3(x, 2f, 1.2f);
            return point;
        }

        private static void Throw(IBossSkill skill, Transform hand, string item, float angle, float force)
        {
            // These four fields are written by name, so each skill passed here needs all of them.
            Inspector.Set(skill, "startPos", hand);
            Inspector.Set(skill, "itemToThrow", GameplayPrefabs.Load<GameObject>(item));
            Inspector.Set(skill, "throwAngle", angle);
            Inspector.Set(skill, "forceMultiply", force);
        }

        private static void ThrowMany(GameObject go, string item, float force)
        {
            ThrowManyItemSkill skill = go.AddComponent<ThrowManyItemSkill>();
            // The two throwing hands are at x −1 and 1.
            Inspector.Set(skill, "startPos", new[] { Point(go, "Hand0", -1f), Point(go, "Hand1", 1f) });
            Inspector.Set(skill, "itemToThrow", GameplayPrefabs.Load<GameObject>(item));
            Inspector.Set(skill, "forceMultiply", force);
        }

        /// <summary>A summoning boss: each cast brings the next turn of minions (a turn's ids picked at random) at its spawn box.</summary>
        private static void Summon(GameObject go, Vector3 at, params int[][] turns)
        {
            go.AddComponent<SummonSkill>();
            SummonEnemy summon = go.AddComponent<SummonEnemy>();
            BoxCollider box = Ui.Add<BoxCollider>(go.transform, "SpawnVolume");
            box.transform.localPosition = at;
            // A disabled collider takes part in no collisions, so the box only serves as the
            // spawnVolumeBox.
            box.enabled = false;
            Inspector.Set(summon, "spawnVolumeBox", box);
            Inspector.Set(summon, "summonTime", 2f);
            // numberMinion is one more than the turn's id count, so {101} gives 2 minions and
            // {102, 103} gives 3.
            Inspector.Set(summon, "summonTurns", Array.ConvertAll(turns, t => new SummonTurn { numberMinion = t.Length + 1, listMinionPrefab = new List<int>(t) }).ToList());
        }

        /// <summary>An enemy whose attack throws its bullet (the attack clip's SingleAttack event).</summary>
        private static void Thrower(GameObject go, string bullet, float force, float angle)
        {
            EnemyAttackSingleTargetController thrower = go.AddComponent<EnemyAttackSingleTargetController>();
            Transform start = Ui.Go(go.transform, "BulletStart").transform;
            // Bullets start 1.6 up and 0.6 ahead, and the plain attack no longer harms the player
            // directly.
            start.localPosition = new Vector3(0f, 1.6f, 0.6f);
            Inspector.Set(thrower, "bulletPrefab", GameplayPrefabs.Load<GameObject>(bullet));
            Inspector.Set(thrower, "bulletStartPos", start);
            Inspector.Set(thrower, "forceMultiply", force);
            Inspector.Set(thrower, "throwAngle", angle);
            Inspector.Set(go.GetComponent<EnemyAttackController>(), "harmPlayerDirectly", false);
        }

        /// <summary>A thrown thing: a falling trigger ball with an effect to spawn.</summary>
        private static GameObject Body(string name, float radius)
        {
            // A null parent makes the body a root object. The Rigidbody is not kinematic, so
            // physics moves it.
            GameObject go = Inspector.Child(null, name);
            go.AddComponent<SphereCollider>().isTrigger = true;
            go.GetComponent<SphereCollider>().radius = radius;
            go.AddComponent<Rigidbody>();
            Inspector.Set(go.AddComponent<SpawnEffect>(), "effectPrefab", GameplayPrefabs.Load<GameObject>("Particle"));
            return go;
        }

        /// <summary>A thrown item that hurts the player it reaches.</summary>
        private static GameObject Thrown(string name, int damage)
        {
            GameObject go = Body(name, 0.3f);
            HarmPlayerWhenCollide harm = go.AddComponent<HarmPlayerWhenCollide>();
            harm.damageToPlayer = damage;
            // Only objects tagged Player take this damage.
            Inspector.Set(harm, "m_TargetTags", new List<string> { "Player" });
            return go;
        }

        /// <summary>A bomb that explodes on the player; the boss's kind (with a BossRangeBullet) can also be shot down.</summary>
        private static GameObject Bomb(bool shootable)
        {
            GameObject go = Body("Bomb", 0.3f);
            EnemyThrowableBomb bomb = go.AddComponent<EnemyThrowableBomb>();
            // The bomb explodes only on the Player tag, and the shared Particle asset is loaded as
            // a ParticleSystem.
            Inspector.Set(bomb, "explodeTags", new List<string> { "Player" });
            Inspector.Set(bomb, "explodeEffect", GameplayPrefabs.Load<ParticleSystem>("Particle"));
            if (!shootable)
            {
                return go;
            }
            BossRangeBullet bullet = go.AddComponent<BossRangeBullet>();
            // The shootable kind lives 5 s and takes 30 HP to shoot down. Its playerTags list is
            // empty, and its own Explosion child is the effect. When it hits the boss it deals 300
            // within radius 4.
            Inspector.Set(bullet, "lifeTime", 5f);
            Inspector.Set(bullet, "liveEffect", Ui.Go(go.transform, "Live"));
            Inspector.Set(bullet, "HP", 30);
            Inspector.Set(bullet, "damageOnBoss", 300);
            Inspector.Set(bullet, "effectOnBossRadius", 4f);
            Inspector.Set(bullet, "playerTags", new List<string>());
            Inspector.Set(bullet, "explodeEffect", Ui.Add<ParticleSystem>(go.transform, "Explosion"));
            return go;
        }

        /// <summary>A tentacle: it strikes the player every two seconds until it is shot down.</summary>
        private static GameObject Tentacle()
        {
            GameObject go = Inspector.Child(null, "Tentacle");
            go.tag = "Enemy";
            Animator animator = go.AddComponent<Animator>();
            animator.AddClip("idle", 1f, true);
            // The attack clip loops every 2 s and fires HarmPlayer at 1 s, giving one strike per
            // loop.
            animator.AddClip("attack", 2f, true, new AnimationEventSpec(1f, "HarmPlayer"));
            animator.AddClip("die", 0.5f, false);
            animator.BindParameter("Attack", "attack");
            animator.BindParameter("Die", "die");
            CapsuleCollider body = go.AddComponent<CapsuleCollider>();
            body.center = new Vector3(0f, 1.5f, 0f);
            body.height = 3f;
            body.radius = 0.5f;
            go.AddComponent<EnemyColorOverlay>();
            Tentacle tentacle = go.AddComponent<Tentacle>();
            Inspector.Set(tentacle, "delayTime", 0.5f);
            // The tentacle has 200 HP, deals 15 damage, and waits 0.5 s before acting.
            Inspector.Set(tentacle, "HP", 200);
            Inspector.Set(tentacle, "damage", 15);
            return go;
        }

        /// <summary>An item's button: its icon, the quantity under it and its behaviour.</summary>
        private static GameObject ItemButton(ItemType type)
        {
            // The sprite takes its name and image from the enum name. The MeshRenderer and
            // tk2dUIItem make it a tappable button, and its Quantity text starts empty.
            GameObject go = Ui.Sprite(null, type.ToString(), type.ToString()).gameObject;
            go.AddComponent<MeshRenderer>();
            go.AddComponent<tk2dUIItem>();
            Ui.Text(go.transform, "Quantity", string.Empty);
            BaseItemBehavior item;
            switch (type)
            {
                case ItemType.Heal: item = go.AddComponent<HealItem>(); break;
                case ItemType.AttackBooster: item = go.AddComponent<AttackBoosterItem>(); break;
                case ItemType.GoldenCall:
                    item = go.AddComponent<GoldenCallItem>();
                    // The box holds three elements: id 1000 with quantity 500, and the Heal and
                    // AttackBooster ids with quantity left at its default.
                    Box box = new Box { items = new[] { new BoxElement { id = 1000, quantity = 500 }, new BoxElement { id = (int)ItemType.Heal }, new BoxElement { id = (int)ItemType.AttackBooster } } };
                    Inspector.Set(item, "goldenBox", box);
                    break;
                // Register passes only four types, so this default branch builds the Revive item.
                default: item = go.AddComponent<ReviveItem>(); break;
            }
            // The type is set after the switch, so every behaviour gets it whichever branch ran.
            Inspector.Set(item, "type", type);
            return go;
        }
    }
}
