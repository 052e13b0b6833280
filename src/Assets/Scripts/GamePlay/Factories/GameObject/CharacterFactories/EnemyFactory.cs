/*
 * Builds enemy game objects for a level. PoolEnemy sets up an object pool for each enemy ID in the
 * current level. The public SpawnEnemy and SpawnChildEnemy pick a start pose and call the private
 * SpawnEnemy, which takes an object from the pool, registers it with the game controller, applies
 * its data and scale factors, and activates it one frame later. The hundreds digit of an enemy ID
 * gives both its type and the prefab group searched for it. Player minions are created directly
 * with Instantiate instead of from a pool, and they are not scaled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

namespace Enemies
{
    public class EnemyFactory : MonoBehaviour
    {
        public const string healthCanvasObjectName = "HealthCanvas";
        
        private const int BASIC_ENEMY_SAMPLE_HP = 40;
        private const float MAX_CANVAS_BAR_SCALE = 3.0f;

        /// <summary>
        /// Indexed by the ID's hundreds digit minus one, so element 0 holds the 1xx prefabs and
        /// element 1 holds the 2xx prefabs; ChoosePrefab depends on this order.
        /// </summary>
        [SerializeField] private EnemyArrayBasedOnType[] enemyTypePrefabs;

        /// <summary>
        /// Creates a pool for each enemy ID that the current level lists: one instance for boss and
        /// final types and six for any other type. A null or empty ID list creates nothing.
        /// </summary>
        public void PoolEnemy()
        {
            List<int> enemyIDs = ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.LevelDataHandler>.Instance.CurrentLevel.GetIdAllEnemyInMap();

            if (enemyIDs != null && enemyIDs.Count > 0)
            {
                foreach (int id in enemyIDs)
                {
                    GameObject enemyPrefab = ChoosePrefab(id);
                    EnemyType enemyType = GetType(id);

                    if (enemyPrefab != null)
                    {
                        if(enemyType == EnemyType.BOSS || enemyType == EnemyType.FINAL)
                            ObjectPool.CreatePool(enemyPrefab, 1);

                        else ObjectPool.CreatePool(enemyPrefab, 6);
                    }
                }
            }
        }

        /// <summary>
        /// Boss and final IDs start at the map's boss spawn point, and other IDs start at the first
        /// point of the gate's path. Every enemy spawned here is still given the gate's noise path
        /// queue, bosses included.
        /// </summary>
        public GameObject SpawnEnemy(int id, ScaledField scaledField, int gateID)
        {
            GameObject prefab = ChoosePrefab(id);
            if (prefab == null)
                return null;

            Vector3 startPos;
            Quaternion startRotation;
            EnemyType type = GetType(id);

            if (type == EnemyType.BOSS || type == EnemyType.FINAL)
            {
                startPos = ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.BossSpawnPoint.position;
                startRotation = ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.BossSpawnPoint.rotation;
            }
            else
            {
                startPos = GetStartPosition(gateID);
                startRotation = GetStartRotation(gateID);
            }

            GameObject enemy = SpawnEnemy(id, prefab, scaledField, startPos, startRotation);

            // Marked as not a child; SpawnChildEnemy sets the same flag to true.
            enemy.GetComponent<BaseEnemy>().isChild = false;

            SetupPath(enemy, GetPath(gateID));
            return enemy;
        }

        /// <summary>
        /// Starts at the caller's position and rotation instead of at a gate. The path, which may
        /// be null, goes to SetupPath unchanged.
        /// </summary>
        public GameObject SpawnChildEnemy(int id, ScaledField scaledField, Vector3 startPos, Quaternion startRot, Queue<Vector3> path = null)
        {
            GameObject prefab = ChoosePrefab(id);
            if (prefab == null)
                return null;

            GameObject enemy = SpawnEnemy(id, prefab, scaledField, startPos, startRot);

            enemy.GetComponent<BaseEnemy>().isChild = true;

            SetupPath(enemy, path);
            return enemy;
        }

        /// <summary>
        /// The order of steps matters. AssignAttributes loads the base data before
        /// ApplyScaleFactors multiplies it, and Init runs only after both. For example, a base HP
        /// of 40 with an HP scale of 1.5 ends at 60.
        /// </summary>
        private GameObject SpawnEnemy(int id, GameObject prefab, ScaledField scaledField, Vector3 startPos, Quaternion startRot)
        {
            GameObject enemy = prefab.Spawn(startPos, startRot);
            BaseEnemy attr = enemy.GetComponent<BaseEnemy>();
            ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.GameController.Enemies.Add(attr);

            EnemyType type = GetType(id);
            if(type == EnemyType.FINAL)
            {
                ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.GameController.finalBoss = attr;
            }

            attr.AssignAttributes(ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.EnemyDataHandler>.Instance.GetEnemyByID(id));
            ApplyScaleFactors(ref enemy, scaledField.HP, scaledField.Speed, scaledField.Size);
            attr.Init();

            // ActivateEnemy runs as a coroutine on this factory, so activation happens on the next
            // frame and not during this call.
            StartCoroutine(ActivateEnemy(attr));
            return enemy;
        }

        /// <summary>
        /// Gate IDs at or above the path count fall back to path 0. With 3 paths, for example, gate
        /// 5 uses path 0.
        /// </summary>
        private static PathNoisesController GetPathNoiseController(int gateID)
        {
            if (gateID < ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoiseCount())
                return ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoise(gateID);
            return ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoise(0);
        }

        private static Vector3 GetStartPosition(int gateID)
        {
            PathNoisesController noisesController = GetPathNoiseController(gateID);
            return noisesController.GetFirstPoint().position;
        }

        private static Quaternion GetStartRotation(int gateID)
        {
            PathNoisesController noisesController = GetPathNoiseController(gateID);
            return noisesController.GetFirstPoint().rotation;
        }

        private static Queue<Vector3> GetPath(int gateID)
        {
            PathNoisesController noisesController = GetPathNoiseController(gateID);
            return noisesController.GetNoisePointQueue();
        }

        /// <summary>
        /// The NavMeshAgent is switched off while the path queue is assigned, and ActivateEnemy
        /// switches it back on a frame later. If there is no EnemyMoveController, the exception
        /// from the null GetComponent result is caught and the enemy gets no path.
        /// </summary>
        private void SetupPath(GameObject enemy, Queue<Vector3> path)
        {
            NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
            if (nav)
            {
                nav.enabled = false;
            }
            try
            {
                enemy.GetComponent<Enemies.EnemyMoveController>().SetNoisePathQueue(path);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads the type from the hundreds digit. 250 gives 2, which is ELITE, and 401 gives
        /// FINAL. Any other digit, such as 50 (digit 0) or 512 (digit 5), gives NORMAL.
        /// </summary>
        public static EnemyType GetType(int id)
        {
            int typeMark = id / 100;
            switch (typeMark)
            {
                case 1: return EnemyType.NORMAL;
                case 2: return EnemyType.ELITE;
                case 3: return EnemyType.BOSS;
                case 4: return EnemyType.FINAL;
                default: return EnemyType.NORMAL;
            }
        }

        /// <summary>
        /// Searches group id/100-1 for a prefab whose name equals the ID as a decimal string; for
        /// example, 203 searches enemyTypePrefabs[1] for "203". If no name matches, it returns the
        /// first prefab of the first group instead of null.
        /// </summary>
        private GameObject ChoosePrefab(int id)
        {
            for (int i = id / 100 - 1, j = 0; j < enemyTypePrefabs[i].enemyPrefabs.Length; j++)
                if (enemyTypePrefabs[i].enemyPrefabs[j].name.Equals(id.ToString()))
                    return enemyTypePrefabs[i].enemyPrefabs[j];

            return enemyTypePrefabs[0].enemyPrefabs[0];
        }

        private void GetStartPositionAndRotation(int gateID, GameObject prefab, out Vector3 startPos, out Quaternion startRotation)
        {
            PathNoisesController noisesController;

            if (gateID < ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoiseCount())
                noisesController = ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoise(gateID);
            else
                noisesController = ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.PathsNoisesController.GetPathNoise(0);

            startPos = noisesController.GetFirstPoint().position;
            startRotation = noisesController.GetFirstPoint().rotation;

            if (prefab.GetComponent<BaseEnemy>().Type == EnemyType.BOSS)
            {
                Transform bossOriginObject = ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.BossSpawnPoint;

                startPos = bossOriginObject.position;
                startRotation = bossOriginObject.rotation;
            }
        }

        /// <summary>
        /// Waits one frame, then turns the NavMeshAgent back on (if there is one) and calls
        /// Activate.
        /// </summary>
        private IEnumerator ActivateEnemy(BaseEnemy enemy)
        {
            yield return null;
            NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
            if (nav)
            {
                nav.enabled = true;
            }
            enemy.Activate();
        }

        /// <summary>
        /// A minion uses the prefab's own rotation, receives no scale factors and no path, and is
        /// activated at once. It is added to PlayerMinions, not Enemies.
        /// </summary>
        public void SpawnPlayerMinion(int id, Vector3 spawnPos)
        {
            GameObject prefab = ChoosePrefab(id);
            GameObject enemy = Instantiate(prefab, spawnPos, prefab.transform.rotation);
            enemy.GetComponent<BaseEnemy>().AssignAttributes(ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.EnemyDataHandler>.Instance.GetEnemyByID(id));
            enemy.GetComponent<BaseEnemy>().Init();
            enemy.GetComponent<BaseEnemy>().Activate();

            ApplicationCore.Singletons.SingletonMonoBehaviour<MapManager>.Instance.GameController.PlayerMinions.Add(enemy.GetComponent<BaseEnemy>());
        }

        private void AddRequiredComponents(ref GameObject enemy)
        {
            if (!enemy.GetComponent<CapsuleCollider>()) enemy.AddComponent<CapsuleCollider>();
            if (!enemy.GetComponent<Rigidbody>()) enemy.AddComponent<Rigidbody>();
            if (!enemy.GetComponent<NavMeshAgent>()) enemy.AddComponent<NavMeshAgent>();
        }

        /// <summary>
        /// HP is multiplied and rounded to an integer; for example, 40 × 1.25 gives 50. Size
        /// replaces the object's local scale with a uniform value instead of multiplying the
        /// prefab's scale. The scaled move speed is copied to the NavMeshAgent, and an exception
        /// from a missing agent is caught.
        /// </summary>
        private void ApplyScaleFactors(ref GameObject enemy, float hpScale, float speedScale, float sizeScale)
        {
            BaseEnemy baseEnemy = enemy.GetComponent<BaseEnemy>();
            baseEnemy.HP = Mathf.RoundToInt(baseEnemy.HP * hpScale);
            baseEnemy.MoveSpeed *= speedScale;
            enemy.transform.localScale = new Vector3(sizeScale, sizeScale, sizeScale);
            try { enemy.GetComponent<NavMeshAgent>().speed = baseEnemy.MoveSpeed; }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Holds one prefab group per enemy type, filled in through the Inspector. arrayName is not
    /// read by this factory.
    /// </summary>
    [Serializable]
    class EnemyArrayBasedOnType
    {
        public string arrayName;
        public GameObject[] enemyPrefabs;
    }

    /// <summary>
    /// An immutable set of HP, speed and size multipliers that is read once per spawn by
    /// ApplyScaleFactors.
    /// </summary>
    public class ScaledField
    {
        private float hpScale;
        private float speedScale;
        private float sizeScale;

        public ScaledField(float hpScale, float speedScale, float sizeScale)
        {
            this.hpScale = hpScale;
            this.speedScale = speedScale;
            this.sizeScale = sizeScale;
        }

        public float HP => hpScale;
        public float Speed => speedScale;
        public float Size => sizeScale;
    }
}
