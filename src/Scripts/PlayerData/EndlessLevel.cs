using System.Collections.Generic;
using System;
using UnityEngine;
using ApplicationCore.Singletons;

namespace PlayerData
{
	/// <summary>
	/// Builds a single-wave endless level from the player's newest level. Only endlessLevelData
	/// carries SerializeField; Progress holds this object as NonSerialized and rebuilds it.
	/// </summary>
	[Serializable]
	public class EndlessLevel
	{
		public const string ENDLESS_STATUS = "ENDLESS_STATUS";

        //max monster reward will dispatch
        public const int MaxMPReward = 10000;

		//time the wave will last for(in second)
		public const float RefTime = 90;

		//fix id to distinguish from other levels
		public const int EndlessLevelID = 2017;

		//level name for display in level list
		public const string EndlessName = "Endless";
		public readonly static int[] EndlessUnlockConditions = { 10, 5 };

		public const string EndlessLevelObjective = "Kill all enemies";

		//this number (divided by 100) is percent of chance the elite enemy will spawn
		public const int PercentSpawnElite = 5;

		//number of enemy killed to calculate reward
		public int numberOfKilledEnemy = 0;

		//data of endless level
		[SerializeField]
		private LevelData endlessLevelData;

		//binding value of how much lp point will dispatch for each monster
		private int lpRewardPerEnemy;

		//number of enemy will spawn
		private int numberOfEnemy;

		//interval time to spawn a new enemy
		private float intervalBetweenTwoSpawn;

		//array that contains Id of enemies that can spawn
		private int[] spawnableEnemyId;

		//public getter,setter
		public LevelData EndlessLevelData { get { return endlessLevelData; } }
		public int LpRewardPerEnemy { 
			get { return lpRewardPerEnemy; } 
			// Setting this also sets the wave size, e.g. 25 per enemy gives 10000 / 25 = 400
			// enemies. A value of 0 divides by zero; CalcRewardMPPoint always passes at least 1.
			set { lpRewardPerEnemy = value; numberOfEnemy = MaxMPReward / lpRewardPerEnemy; }
		}

		//method to change the state of Endless status in PlayerPrefs
		public static bool FirstTimeUnlockEndlessLevel() {
			// True only on the very first call. The key is written at once, so every later call
			// returns false.
			bool first = !PlayerPrefs.HasKey (ENDLESS_STATUS);
			if (first) {
				//set finished 
				PlayerPrefs.SetInt(ENDLESS_STATUS, 1);
			}
			return first;
		}

		//method to calc data for Endless level
		public void CalcEndlessLevelData(LevelData newestLevel) {
			//calc how much lp point will spawn base on characteristic of the current level
			CalcRewardMPPoint(newestLevel);

			//get enemy ID array, that enemy can be appears in this level
			InitSpawnableEnemyIds();

			//creating endless level data
			LevelData endlessData = new LevelData ();
			endlessData.ID = EndlessLevelID;
			endlessData.Name = EndlessName;
			endlessData.TimeClearMapCons = new int[]{ 80, 80, 80 };
			endlessData.GoldRewards = new int[]{ 100, 200, 300 };
			endlessData.currentHardness = 1;
			endlessData.HpRemainCons = new int[] { 70,80,90 };
			endlessData.Objective = EndlessLevelObjective;
			//calculating wave's composition
			endlessData.ListInfoWave = new WaveInfo[]{ 
                CalcWaveInfoData()
			};

			endlessData.UsedUnityScene = GetNewestTerrain();

			// Assigned last, so the previous level data stays in place if any earlier step throws.
			this.endlessLevelData = endlessData;
		}

		//calculate the total enemy will spawn and masterypoint reward for each monter killed
		private void CalcRewardMPPoint(LevelData newestLevel) {
			//calc total enemies in the Boss lvel
			int enemyCount = 0;
			foreach (WaveInfo wave in newestLevel.ListInfoWave) {
				enemyCount += wave.TotalEnemy ();
			}
			// Turns the level state into a reward index: normal 0, hard 1, insane 2, finished-all
			// 3, which is capped to 2 to stay inside MasteryPointRewards.
			int levelConsStates = PlayerDataHandler.Instance.Data.PlayerProgress.GetLevelState (newestLevel.ID) - LevelState.NORMAL_DIFFICULTY_UNLOCKED;
			//cap max value of rewardOrder is 2
			if (levelConsStates >= 3) {
				levelConsStates = 2;
			}
			//masteryPoint for each hardness can be found at LevelData.MasteryPointRewards[]

			//get lp point from hardness level in order to calculaet lp point reward from endless
			int bossLevel_mp= newestLevel.MasteryPointRewards [levelConsStates];
			//calculate reward for each kill and save it to variable in order to distribute
			LpRewardPerEnemy = Mathf.Max (1, bossLevel_mp / enemyCount);

			//calc interval betwenn two spawn of monter
			intervalBetweenTwoSpawn = RefTime / (float)enemyCount;
		}

		//method to return array of enemis can appears in enless level
		private void InitSpawnableEnemyIds() {
			//Get latest level's data that player played
			LevelState currenLevel = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel();
			int curChapter = LevelState.ExtractChapterNumber (currenLevel.LevelID);
			int curLevel = GlobalData.LevelDataHandler.GetLevelIndex (currenLevel.LevelID);

			List<int> enemyList = new List<int> ();

            LevelData tempData;
			// Inclusive bound: every level from index 0 up to and including the newest one in its
			// chapter, loaded at the newest level's state.
			for (int i = 0; i <= curLevel; ++i) {
				tempData = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase (
					GlobalData.LevelDataHandler.GetMapIdByChapterAndLevel (curChapter, i), currenLevel.State
				);
				//get ennemy ids
				for (int j = 0; j < tempData.ListInfoWave.Length; ++j) {
					for (int k = 0; k < tempData.ListInfoWave [j].enemyIDs.Length; ++k) {
						//extract enemy id
						int enemyId = tempData.ListInfoWave [j].enemyIDs [k];
						//check enemy type : boss has enemy type 3, not used
						if (enemyId / 100 == 3) {
							continue;
						}
						//add enemy id to list to prevent duplication
						if (!enemyList.Contains (enemyId)) {
							enemyList.Add (enemyId);
						}
					}
				}
			}

			spawnableEnemyId = enemyList.ToArray ();
		}

		//get terrain to render in endless
		private string GetNewestTerrain() {
            // Integer Range excludes the upper bound, so 5 to 9 out of 0 to 9 picks the newest
            // level's scene half the time.
            if (UnityEngine.Random.Range (0, 10) > 4) {
				LevelState currenLevel = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel ();
				LevelData tempData = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase(currenLevel.LevelID,currenLevel.State);
				return tempData.UsedUnityScene;
			} else {
				return "C2Terrain0";
			}
		}

		//method to random an enemy ID in list of spawnableEnemy
		private int RandomAnEnemyID() {
			// Elite is tried only when the pool holds a type-2 id; otherwise the loop below could
			// never find one. The chance is 5 in 100.
			bool isSpawnElite = UnityEngine.Random.Range (0, 100) < PercentSpawnElite && Array.Exists (spawnableEnemyId, id => id / 100 == 2);
			bool searching = true;
			int enemyId = 0;
			// Retries until the id matches the chosen type. The pool must be non-empty and hold at
			// least one type-1 id, or this never returns.
			do {
				enemyId = spawnableEnemyId [UnityEngine.Random.Range (0, spawnableEnemyId.Length)];
				if (isSpawnElite) {
					//if should spawn elite, an elite enemy id is accepted - exit the loop
					if (enemyId / 100 == 2) {
						searching = false;
					}
				} else {
					//if not, a normal enemy id is accepted - exit the loop
					if (enemyId / 100 == 1) {
						searching = false;
					}
				}
			} while(searching);

			return enemyId;
		}

		//method to random a spawning gate for an enemy
		private int RandomAGate(int enemyID) {
			//special enemies always spawn at gates 0 to 3
			if (enemyID / 100 > 1) {
				return UnityEngine.Random.Range (0, 4);
			}
			//normal enemies sometimes spawn at gates 4 to 6
			if (UnityEngine.Random.Range(0,10) > 8) {
				return UnityEngine.Random.Range (4, 7);
			}
			return UnityEngine.Random.Range (0, 4);
		}

		//estimate config for each wave
		private WaveInfo CalcWaveInfoData() {
            Debug.Log("2222222222222 : " + numberOfEnemy);

			// Parallel arrays: index i describes the i-th spawn of the single wave.
			float[] spawnTimeVals = new float[numberOfEnemy];
			int[] numbers = new int [numberOfEnemy];
			int[] enemyIdVals = new int[numberOfEnemy];
			float[] hpScales = new float [numberOfEnemy];
			float[] speedScales = new float[numberOfEnemy];
			float[] sizeScales = new float[numberOfEnemy];
			int[] spawningGates = new int[numberOfEnemy];

			//after 70s enemies spawn at a shorter interval
			float spawnTimer = 0;
			float easierRateChance = 1;

			int enemyID = 103; 
			//calc each enemy, each element in array is an enemy
			for (int i = 0; i < numberOfEnemy; ++i) {
				//the spawn interval rate for each wave
				if (spawnTimer > 70f && spawnTimer <= 100f) {
					easierRateChance = 0.5f;
				}
				else if(spawnTimer > 100f) {
					easierRateChance = 0.1f;
				}

				//random a spawn time pointer
				spawnTimer = spawnTimer + (intervalBetweenTwoSpawn * easierRateChance);
				// Times are cumulative, so the array is ascending.
				spawnTimeVals [i] = spawnTimer;

				numbers [i] = 1;

				//calculating enemy settings for each element
				hpScales [i] = 1f;
				speedScales [i] = 1f;
				sizeScales [i] = 1f;

				//adding enemy id
				enemyID = RandomAnEnemyID();
                enemyIdVals [i] = enemyID;

				spawningGates[i] = this.RandomAGate (enemyID);
			}

			WaveInfo waveInfo = new WaveInfo ();
			waveInfo.spawnTimeValues = spawnTimeVals;
			waveInfo.numbers = numbers;
			waveInfo.enemyIDs = enemyIdVals;
			waveInfo.hpScales = hpScales;
			waveInfo.speedScales = speedScales;
			waveInfo.sizeScales = sizeScales;
			waveInfo.spawningGates = spawningGates;

			return waveInfo;
		}
	}
}
