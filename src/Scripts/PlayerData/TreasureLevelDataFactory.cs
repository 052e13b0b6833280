/*
 * Builds the content of a treasure level. The LevelData comes from a config named by the level
 * type under the treasure directory, and the wave list is loaded for a level the player has
 * reached and then changed according to the type. BossFight loads the level ending in 10 of the
 * highest chapter that is not past the player's newest level. The other types load a random recent
 * non-boss level at normal hardness: SameMonster turns every enemy into one random tier-1 enemy,
 * and HighSpeed rescales HP, speed and size.
 */
using ApplicationCore;
using ApplicationCore.Singletons;
using DataDefinitions;
using UnityEngine;
using System.Collections.Generic;

namespace PlayerData
{
	public class TreasureLevelDataFactory
	{
		private const int NUM_LEVELS_TO_PICK_RANDOMLY = 5;
		private const string TREASURE_LEVELS_DIRECTORY = "Data/Chapters/Treasure/";
		private const int NUMBER_LEVELS_PER_CHAPTER = 100;
		private const int BOSS_CHAPTER_ID = 10;
		private const int FIRST_CHAPTER_ID = 1;
		private const int NORMAL_LEVEL = 1;
		private const int LEVEL_MONSTER = 1;

		public static string GetLocalConfigFileName(TreasureLevelType type)
		{
			return TREASURE_LEVELS_DIRECTORY + type;
		}

		public static LevelData GetLevelData(int newestPlayingLevel, int difficulty, TreasureLevelType type)
		{
			// None has no config, so the method logs an error and returns null.
			if (type == TreasureLevelType.None)
			{
				Debug.LogError("TreasureLevelDataFactory: type == None");
				return null;
			}
			LevelData result = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase(GetLocalConfigFileName(type));
            Debug.Log("bo may sua cho nay roi co ma ????");
			// The loaded level is always set to NORMAL_LEVEL hardness, whatever difficulty is
			// passed.
			result.currentHardness = NORMAL_LEVEL;
            Debug.Log(result.currentHardness+":77777777777777777");
			return result;
		}

        public static WaveInfo[] GetGeneratedInfoWave(int newestPlayingLevel, int difficulty, TreasureLevelType type)
        {
            WaveInfo[] result = null;
            switch (type)
            {
                // Fight a boss
                case TreasureLevelType.BossFight:
                    {
                        result = LoadRandomLevelWithBoss(newestPlayingLevel, difficulty);
                        break;
                    }
                // Destroy as many monsters as possible
                case TreasureLevelType.TimeAttack:
                    {
                        result = GetTimeAttackWaveInfo(newestPlayingLevel);
                        break;
                    }
                // Monsters are all the same kind
                case TreasureLevelType.SameMonster:
                    {
                        result = GetSameMonsterWaveInfo(newestPlayingLevel);
                        break;
                    }
                // Monster are 50% smaller, 200% faster, but 90% less HP
                case TreasureLevelType.HighSpeed:
                    {
                        result = GetHighSpeedWaveInfo(newestPlayingLevel);
                        break;
                    }
            }

            // Types without a case, including None, give null.
            return result;
        }

        private static WaveInfo[] GetTimeAttackWaveInfo(int newestPlayingLevel)
        {
            // The level is picked by PickLevelConfigRandomly, and its waves are returned
            // unchanged.
            return LoadWaveInfoInNormalMode(PickLevelConfigRandomly(newestPlayingLevel)).ToArray();
        }

        private static WaveInfo[] LoadRandomLevelWithBoss(int newestPlayingLevel, int difficulty)
        {
            int chapter = GlobalData.LevelDataHandler.GetChapterNumber(newestPlayingLevel);
            int levelToPick = 0;
            do
            {
                // Random.Range(0, 1) on ints always returns 0, so the pick is chapter * 100 + 10.
                // E.g. with chapter 31 and newest level 3105, 3110 is past the newest level, so
                // chapter 30 gives 3010. The loop also stops once the decremented chapter reaches
                // 0, keeping the last level it computed.
                levelToPick = ((Random.Range(0, 1) + 1) * BOSS_CHAPTER_ID) + (chapter * NUMBER_LEVELS_PER_CHAPTER);
            } while (levelToPick > newestPlayingLevel && --chapter > 0);

            return GlobalData.LevelDataHandler.LoadWaveInfo(GlobalData.LevelDataHandler.GetWaveInfoFirebaseKey(levelToPick, difficulty)).ToArray();
        }

        private static WaveInfo[] GetSameMonsterWaveInfo(int newestPlayingLevel)
        {
            List<WaveInfo> result = LoadWaveInfoInNormalMode(PickLevelConfigRandomly(newestPlayingLevel));
            // One enemy ID is drawn for the whole level, so every spawn in every wave uses the
            // same enemy.
            int randomID = GetRandomEnemyTier1();
            for (int i = 0; i < result.Count; ++i)  // For each enemys' spawn moment
            {
                for (int j = 0; j < result[i].enemyIDs.Length; ++j) // For each enemy in that spawn moment
                {
                    result[i].enemyIDs[j] = randomID;
                }
            }
            return result.ToArray();
        }

        private static WaveInfo[] GetHighSpeedWaveInfo(int newestPlayingLevel)
        {
            List<WaveInfo> result = LoadWaveInfoInNormalMode(PickLevelConfigRandomly(newestPlayingLevel));
            for (int i = 0; i < result.Count; ++i)              // For each enemys' spawn moment
            {
                for (int j = 0; j < result[i].enemyIDs.Length; ++j)     // For each enemy in that spawn moment
                {
                    // The scale arrays are indexed by enemy position, so they must be at least as
                    // long as enemyIDs. E.g. HP scale 1.5, speed 1 and size 2 become 0.15, 3 and
                    // 1.
                    result[i].hpScales[j] *= 0.1f;
                    result[i].speedScales[j] *= 3f;
                    result[i].sizeScales[j] *= 0.5f;
                }
            }
            return result.ToArray();
        }

        private static int GetRandomEnemyTier1()
        {
            List<int> monstersNotUsedForRandomization = new List<int>()
            { 
                104, 105,106		// Big monsters
            };

            int id = 0;
            do
            {
                // Draws repeat while the result is one of the excluded IDs, so only enemies
                // outside that list are returned.
                id = SingletonMonoBehaviour<GlobalData.EnemyDataHandler>.Instance.GetRandomEnemy(LEVEL_MONSTER);
            } while (monstersNotUsedForRandomization.Contains(id));

            return id;
        }

        private static List<WaveInfo> LoadWaveInfoInNormalMode(int levelToPick)
        {
            // Waves always come from the NORMAL_LEVEL variant of the picked level.
            string key = GlobalData.LevelDataHandler.GetWaveInfoFirebaseKey(levelToPick, NORMAL_LEVEL);
            return GlobalData.LevelDataHandler.LoadWaveInfo(key);
        }

        private static int PickLevelConfigRandomly(int newestPlayingLevel)
        {
            int chapter = newestPlayingLevel / NUMBER_LEVELS_PER_CHAPTER;        // E.g: Level 3105 => chapter = 3105 / 100 = 31
			int maxLevel = chapter * NUMBER_LEVELS_PER_CHAPTER + BOSS_CHAPTER_ID;           // E.g: ==> maxLevel = 31 * 100 + 10 = 3110
			int minLevel = chapter * NUMBER_LEVELS_PER_CHAPTER + FIRST_CHAPTER_ID;            // E.g: ==> minLevel = 31 * 100 + 1 = 3101

            // The candidates are the newest level and the four before it, wrapping from below
            // minLevel back to maxLevel. E.g. 3102 gives 3102, 3101, 3110, 3109, 3108.
            int[] normalLevelIDS = new int[NUM_LEVELS_TO_PICK_RANDOMLY];
            int currentLevel = newestPlayingLevel;
            for (int i = 0; i < normalLevelIDS.Length; ++i)
            {
                normalLevelIDS[i] = currentLevel;
                --currentLevel;
                if (currentLevel < minLevel)
                {
                    currentLevel = maxLevel;
                }
            }

            int levelToPick = 0;
            do
            {
                // Picks are drawn again until they land on a non-boss level; in the 3102 example,
                // 3110 is never returned.
                levelToPick = normalLevelIDS[Random.Range(0, normalLevelIDS.Length)];
            } while (LevelContainsBoss(levelToPick));

            return levelToPick;
        }

        private static bool LevelContainsBoss(int id)
        {
            // A boss level is any ID whose last digit is 0 (the level within the chapter is a
            // multiple of 10); e.g. 3110 and 3100 count, and 3105 does not.
            int remainder = id % NUMBER_LEVELS_PER_CHAPTER;
            return remainder % BOSS_CHAPTER_ID == 0;
        }
	}
}
