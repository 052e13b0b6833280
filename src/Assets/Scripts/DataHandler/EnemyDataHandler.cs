/*
 * Loads the enemy stat list from a JSON TextAsset in Resources when the singleton wakes. It then
 * lets its DataLoadingTracker report completion so the global loader can move on. Lookups scan the
 * cached list, either by exact id or by picking a random id from a tier, where the tier is the id
 * divided by 100.
 */
using System.Collections.Generic;
using ApplicationCore.Singletons;
using SimpleJSON;
using UnityEngine;

namespace GlobalData
{
    public class EnemyDataHandler : SingletonMonoBehaviour<EnemyDataHandler>
    {
        private const string ENEMY_DATA_FILE = "Data/InfoEnemy";
        private List<EnemiesData> listEnemy;

        private void Awake()
        {
            Debug.Log("EnemyData: On creating object");
            this.ReadData();
            // The tracker must be on the same GameObject. It is marked only after ReadData
            // finishes, so a missing or malformed file throws first and loading stays unfinished.
            this.GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();

        }

        private void OnDestroy()
        {
            Debug.Log("EnemyData: On destroying object");
        }

        public void ReadData() {
            string jsonData = (Resources.Load(ENEMY_DATA_FILE) as TextAsset).text;
            JSONNode n = JSON.Parse(jsonData);
            listEnemy = new List<EnemiesData>();
            JSONArray arrEnemy = n["Enemy"].AsArray;
            for (int i = 0; i < arrEnemy.Count; i++) {
                EnemiesData infoEnemy = new EnemiesData();
                infoEnemy.name = (string)arrEnemy[i]["nameEnemy"];
                infoEnemy.idEnemy = arrEnemy[i]["idEnemy"].AsInt;
                infoEnemy.hp = arrEnemy[i]["hp"].AsInt;
                infoEnemy.score = arrEnemy[i]["score"].AsInt;
                infoEnemy.damage = arrEnemy[i]["damage"].AsInt;
                infoEnemy.damageToEnemy = arrEnemy[i]["damageToEnemy"].AsInt;
                infoEnemy.moveSpeed = arrEnemy[i]["moveSpeed"].AsFloat;
                infoEnemy.attackRange = arrEnemy[i]["attackRange"].AsFloat;
                infoEnemy.attackRate = arrEnemy[i]["attackRate"].AsFloat;
                infoEnemy.level = arrEnemy[i]["level"].AsInt;
                listEnemy.Add(infoEnemy);
            }
        }

        public EnemiesData GetEnemyByID(int id) {
            for (int i = 0; i < listEnemy.Count; i++) {
                if (listEnemy[i].idEnemy == id) {
                    return listEnemy[i];
                }
            }
            return null;
        }

        public int GetRandomEnemy(int tier) {
            List<int> tierEnemyIds = new List<int>();
            for (int i = 0; i < listEnemy.Count; i++) {
                // Integer division picks the tier, so id 203 belongs to tier 2.
                if ((listEnemy[i].idEnemy / 100) == tier) {
                    tierEnemyIds.Add(listEnemy[i].idEnemy);
                }
            }
            // The integer Random.Range excludes its upper bound, so every index can be picked. If
            // a tier has no enemies, the list is empty and the indexer throws
            // ArgumentOutOfRangeException.
            return tierEnemyIds[Random.Range(0, tierEnemyIds.Count)];
        }
    }
}
