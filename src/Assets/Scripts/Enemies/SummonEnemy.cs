/*
 * Lets an enemy summon minions through the game's enemy factory. Summon first raises the game's
 * enemy total, then plays the current SummonTurn. It spreads the spawns evenly over summonTime, at
 * one point or at random points inside spawnVolumeBox, and then moves to the next turn, wrapping
 * after the last. SummonHordeMinions instead stops the NavMeshAgent and spawns the first turn's
 * minions one by one at the summoner's own position, handing each one the summoner's waypoint
 * queue. The GameController is looked up in OnEnable, so the object must have been enabled before
 * either entry point runs.
 */
using ApplicationCore.Managers;
using ApplicationCore.HelperComponent;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Enemies
{
    /// <summary>
    /// One wave of a summon: numberMinion spawns, each drawing its prefab ID uniformly from
    /// listMinionPrefab, so repeating an ID makes it more likely.
    /// </summary>
    [System.Serializable]
    public class SummonTurn
    {
        /// <summary>
        /// số lượng quái để summon
        /// </summary>
        public int numberMinion;

        /// <summary>
        /// tiên để sinh quái
        /// trường hợp ko trộn quái:list chỉ đầu vào 1 phần tử
        /// ví dụ A, A, A, A, A
        /// trường hợp trộn quái
        /// A, B, C, A, C
        /// </summary>
        public List<int> listMinionPrefab = new List<int>();
    }

    public class SummonEnemy : EnemyController
    {
        [SerializeField, Tooltip("Tổng thời gian sinh quái")]
        private float summonTime = 3f;

        [SerializeField]
        private BoxCollider spawnVolumeBox;

        [SerializeField]
        private bool useRandomSpawnPosInsdeSpawnVolume = false;

        [SerializeField]
        List<SummonTurn> summonTurns = new List<SummonTurn>();

        private int numberMinion;

        private float radius;

        private int turnIndex = 0;

        private GameController gameController;
        private void OnEnable()
        {
            gameController = FindObjectOfType<GameController>();
        }

        public void Summon()
        {
            SummonTurn summonInfo = summonTurns[turnIndex];
            List<int> minionIDs = summonInfo.listMinionPrefab;
            numberMinion = summonInfo.numberMinion;
            // The total grows before any minion appears, so the UI counts the whole turn at once.
            gameController.countEnemyFull += numberMinion;
            gameController.updateUICountEnemy();

            //summon 1 turn xong thì summonIndex tăng thêm 1
            float timeDelay = summonTime / numberMinion;
            // Spawn i waits i × summonTime / n. With 3 s and 4 minions the delays are 0, 0.75, 1.5
            // and 2.25 s, so the last spawn comes one interval before summonTime.
            for (int i = 0; i < numberMinion; i++)
            {
                float delay = i * timeDelay;
                int idMinionPrefab = minionIDs[UnityEngine.Random.Range(0, minionIDs.Count)];
                StartCoroutine(SpawnAMinion(idMinionPrefab, delay));
            }
            // With a single turn the index stays at 0; otherwise it cycles, e.g. 0, 1, 2, 0 for
            // three turns.
            if (summonTurns.Count > 1)
            {
                turnIndex++;
                turnIndex %= summonTurns.Count;
            }

        }

        private IEnumerator SpawnAMinion(int minionPrefab, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            Vector3 spawnPos = GetSpawnPos();
            MapManager.Instance.GameController.EnemyFactory.SpawnChildEnemy(minionPrefab, new ScaledField(1, 1, 1)
                , spawnPos, transform.rotation, null);
        }

        private Vector3 GetSpawnPos()
        {
            // Without randomisation the box's transform position is used, and its center offset is
            // ignored.
            if (useRandomSpawnPosInsdeSpawnVolume == false)
            {
                return spawnVolumeBox.transform.position;
            }
            else
            {
                Vector3 center = spawnVolumeBox.transform.position;
                Vector3 volume = spawnVolumeBox.size;
                // Each axis draws from [-size, size] and halves it, giving a point within ±size/2
                // of the box center, inside the box in local space. A size of (4, 2, 4) gives x
                // and z in [-2, 2] and y in [-1, 1].
                Vector3 randomLocalPoint = spawnVolumeBox.center + new Vector3(Random.Range(-volume.x, volume.x), Random.Range(-volume.y, volume.y), Random.Range(-volume.z, volume.z)) / 2;
                return spawnVolumeBox.transform.TransformPoint(randomLocalPoint);
            }
        }

        public void SummonHordeMinions()
        {
            GetComponent<NavMeshAgent>().enabled = false;
            StartCoroutine(SpawnHordeMinion());
        }

        private IEnumerator SpawnHordeMinion()
        {
            // Always uses the first turn and leaves turnIndex unchanged. After each spawn it waits
            // summonTime / numberMinion, including after the last one.
            int numberMinion = summonTurns[0].numberMinion;
            List<int> listEPrefabs = summonTurns[0].listMinionPrefab;
            do
            {
                SpawnMinionInSameGate(listEPrefabs[UnityEngine.Random.Range(0, listEPrefabs.Count)]);
                numberMinion--;
                yield return new WaitForSeconds(summonTime / summonTurns[0].numberMinion);
            } while (numberMinion > 0);

        }

        private void SpawnMinionInSameGate(int minionPrefab)
        {
            // Every minion receives the same queue object as this summoner's EnemyMoveController.
            Queue<Vector3> path = GetComponent<EnemyMoveController>().GeneratedPath;
            gameController.EnemyFactory.SpawnChildEnemy(minionPrefab, new ScaledField(1, 1, 1)
                , transform.position, transform.rotation, path);
        }
    }
}
