/*
 * Maps level ids to Resources paths and loads level configs, chapter data and per-difficulty wave
 * tables. A level id encodes chapter * 100 + level number, with level numbers starting at 1 and id
 * 0 kept for the tutorial. The static helpers split and rebuild ids and compose paths under
 * Data/Chapters. Loading a level parses the level JSON, reads the wave CSV for the chosen
 * difficulty, and attaches the grouped waves and that difficulty to the LevelData.
 */
using System.Collections.Generic;
using ApplicationCore.Singletons;
using PlayerData;
using SimpleJSON;
using UnityEngine;

namespace GlobalData
{
    public class LevelDataHandler : SingletonMonoBehaviour<LevelDataHandler>
    {
        public const int TUTORIAL_ID = 0;
        public const int ENDLESS_ID = 2017;
        private const string CHAPTERS_ROOT_FOLDER = "Data/Chapters";
        private const string CHAPTER_FOLDER_PREFIX = "Chapter";
        private const string LEVEL_FOLDER_PREFIX = "Level";
        private const string LEVEL_CONFIG_FILE = "LevelConfig";
        private const string CHAPTER_CONFIG_FILE = "ChapterData";
        private const string WAVE_INFO_FILE_PREFIX = "WaveInfo";

        private LevelData currentLevel;
        private ChapterData currentChapter;

        /// <summary>
        /// For id 305 this returns 5; GetLevelIndex returns the zero-based 4.
        /// </summary>
        public static int GetLevelMinorNumberint(int levelID)
        {
            return levelID % 100;
        }

        public static int GetLevelIndex(int levelID)
        {
            return levelID % 100 - 1;
        }

        /// <summary>
        /// For id 305 the chapter number is 3 and GetChapterIndex gives 2. Ids under 100, including
        /// tutorial id 0, give chapter 0.
        /// </summary>
        public static int GetChapterNumber(int levelID)
        {
            return levelID / 100;
        }

        public static int GetChapterIndex(int levelID)
        {
            return levelID / 100 - 1;
        }

        public static string GetChapterFolder(int levelID)
        {
            return CHAPTER_FOLDER_PREFIX + GetChapterNumber(levelID);
        }

        public static string GetLevelFolder(int levelID)
        {
            return LEVEL_FOLDER_PREFIX + levelID;
        }

        /// <summary>
        /// The reverse of the split above, taking a zero-based level: chapter 3, level 4 gives 305.
        /// Chapter 0 always returns 0, whatever level is passed.
        /// </summary>
        public static int GetMapIdByChapterAndLevel(int chapter, int level)
        {
            if (chapter == 0)
            {
                return 0;
            }
            return chapter * 100 + (level + 1);
        }

        /// <summary>
        /// For id 305 this builds Data/Chapters/Chapter3/Level305/LevelConfig, a Resources path
        /// without an extension.
        /// </summary>
        public static string GetConfigFileName(int levelID)
        {
            return CHAPTERS_ROOT_FOLDER
                + "/" + GetChapterFolder(levelID)
                + "/" + GetLevelFolder(levelID)
                + "/" + LEVEL_CONFIG_FILE;
        }
        /// <summary>
        /// Builds exactly the same path as GetConfigFileName.
        /// </summary>
        public static string GetConfigKeyNameFirebase(int levelID)
        {
            return CHAPTERS_ROOT_FOLDER
                + "/" + GetChapterFolder(levelID)
                + "/" + GetLevelFolder(levelID)
                + "/" + LEVEL_CONFIG_FILE;
        }


        public static string GetChapterConfigFileName(int chapterID)
        {
            return CHAPTERS_ROOT_FOLDER
                + "/" + CHAPTER_FOLDER_PREFIX + chapterID
                + "/" + CHAPTER_CONFIG_FILE;
        }

        /// <summary>
        /// The ending name of WaveInfo file depends
        /// on the level difficulty
        /// </summary>
        public static string GetWaveInfoFileName(int levelID, int difficulty)
        {
            // Difficulty 1 to 3 picks _Normal, _Hard or _Insane, and 4 reuses _Insane. Difficulty
            // 0 logs an error, and any other value leaves the suffix empty without logging, which
            // yields the base config path.
            string endFix = string.Empty;
            switch (difficulty)
            {
                case 0:
                    Debug.LogError("Level is not unlocked");
                    break;
                case 1:
                    endFix = "_Normal";
                    break;
                case 2:
                    endFix = "_Hard";
                    break;
                case 3:
                    endFix = "_Insane";
                    break;
                case 4:
                    endFix = "_Insane"; // Endless
                    break;
            }

            // Appends the suffix to the level config name, so id 305 at difficulty 2 gives
            // Data/Chapters/Chapter3/Level305/LevelConfig_Hard.
            return CHAPTERS_ROOT_FOLDER
                + "/" + GetChapterFolder(levelID)
                + "/" + GetLevelFolder(levelID)
                + "/" + LEVEL_CONFIG_FILE
                + endFix;
        }

        /// <summary>
        /// Returns the same string as GetWaveInfoFileName for the same arguments.
        /// </summary>
        public static string GetWaveInfoFirebaseKey(int levelID, int difficulty)
        {
            string endFix = string.Empty;
            switch (difficulty)
            {
                case 0:
                    Debug.LogError("Level is not unlocked");
                    break;
                case 1:
                    endFix = "_Normal";
                    break;
                case 2:
                    endFix = "_Hard";
                    break;
                case 3:
                    endFix = "_Insane";
                    break;
                case 4:
                    endFix = "_Insane"; // Endless
                    break;
            }

            return CHAPTERS_ROOT_FOLDER
                + "/" + GetChapterFolder(levelID)
                + "/" + GetLevelFolder(levelID)
                + "/" + LEVEL_CONFIG_FILE
                + endFix;
        }

        public LevelData CurrentLevel
        {
            get { return this.currentLevel; }
            set { this.currentLevel = value; }
        }

        public ChapterData CurrentChapter
        {
            get { return this.currentChapter; }
            set { this.currentChapter = value; }
        }

        /// <summary>
        /// Splits a level id into a chapter and a zero-based map index: 305 gives 3 and 4, and 0
        /// gives 0 and 0.
        /// </summary>
        public void ProcessMapId(int sourceId, ref int chapterId, ref int mapId)
        {
            if (sourceId == 0)
            {
                chapterId = 0;
                mapId = 0;
            }
            else
            {
                chapterId = sourceId / 100;
                mapId = sourceId % 100 - 1;
            }
        }

        public static LevelData LoadLevelDataFromFirebase(string firebaseKey)
        {
            // If the resource is missing, Resources.Load returns null and the .text access throws,
            // before any null check in the caller.
            TextAsset curMapData = (TextAsset)Resources.Load(firebaseKey);

            return JsonUtility.FromJson<LevelData>(curMapData.text);
        }

        public static LevelData LoadLevelDataFromFirebase(int levelID, int hardness)
        {
            // data common
            string nameFirbaseLevelMap = GetConfigKeyNameFirebase(levelID);
            Debug.Log("***Load Level map link *******: " + nameFirbaseLevelMap);

            LevelData levelData = LoadLevelDataFromFirebase(nameFirbaseLevelMap);

            // data wave info
            string nameFirbaseWaveInfoMap = LevelDataHandler.GetWaveInfoFirebaseKey(levelID, hardness);
            // This only guards against the parser returning null. The wave CSV must exist, because
            // LoadWaveInfo returns null when it cannot be read and ToArray would then throw
            // NullReferenceException.
            if (levelData != null)
            {
                Debug.Log("Vao day de sua hardneessss *****");
                levelData.currentHardness = hardness;
                levelData.ListInfoWave = LevelDataHandler.LoadWaveInfo(nameFirbaseWaveInfoMap).ToArray();
            }

            return levelData;
        }

        public static ChapterData LoadChapterData(int chapterID)
        {
            string fileName = GetChapterConfigFileName(chapterID);
            // A missing chapter resource throws at .text; for chapter 3 the path is
            // Data/Chapters/Chapter3/ChapterData.
            string jsonStr = Resources.Load<TextAsset>(fileName).text;
            return JsonUtility.FromJson<ChapterData>(jsonStr);
        }


        public static List<WaveInfo> LoadWaveInfo(string fileName)
        {
            List<WaveInfo> result = new List<WaveInfo>();
            // The index of the wave being filled, which also equals the number of waves already
            // flushed; AssignWave relies on that.
            int curWave = 0;

            List<int> enemyIds = new List<int>();
            List<float> spawnTimeValues = new List<float>();
            List<float> hpScales = new List<float>();
            List<float> speedScales = new List<float>();
            List<float> sizeScales = new List<float>();
            List<int> numbers = new List<int>();
            List<int> spawningGates = new List<int>();

            List<Dictionary<string, object>> records = ReadCsvFile(fileName);
            if (records == null)
            {
                Debug.Log("DataConfig: " + fileName + " not found");
                return null;
            }

            for (int i = 0; i < records.Count; i++)
            {
                // These unboxing casts require CSVReader to store the columns as boxed int; any
                // other type throws InvalidCastException.
                int wave = (int)records[i]["wave_no"];
                // Rows must be sorted by wave_no and numbered from 0 without gaps, because a
                // higher number flushes the buffer and advances the index by one only. For
                // example, rows with waves 0, 0, 1 give two waves, the first holding two entries.
                // If the first row is wave 1, an empty wave 0 is produced.
                if (wave > curWave)
                {
                    AssignWave(ref result, curWave, enemyIds,
                        spawnTimeValues, hpScales, speedScales,
                        sizeScales, numbers, spawningGates);

                    // Clear the temporary data
                    enemyIds.Clear();
                    spawnTimeValues.Clear();
                    hpScales.Clear();
                    speedScales.Clear();
                    sizeScales.Clear();
                    numbers.Clear();
                    spawningGates.Clear();
                    curWave++;
                }

                // Assign new temporary data
                spawnTimeValues.Add((int)records[i]["spawn_time"] / 1000f);
                enemyIds.Add((int)records[i]["enemy_id"]);
                numbers.Add((int)records[i]["number"]);
                spawningGates.Add((int)records[i]["spawning_gates"]);
                // Scales are stored in tenths, so 15 becomes 1.5; spawn_time is divided by 1000,
                // so 2500 becomes 2.5.
                hpScales.Add((int)records[i]["hp_scale"] / 10f);
                speedScales.Add((int)records[i]["speed_scale"] / 10f);
                sizeScales.Add((int)records[i]["size_scale"] / 10f);
            }

            // Process final data
            AssignWave(ref result, curWave, enemyIds,
                        spawnTimeValues, hpScales, speedScales,
                        sizeScales, numbers, spawningGates);

            // A CSV with no rows still yields one wave with empty arrays, from the final flush.
            return result;
        }

        private static void AssignWave(ref List<WaveInfo> waves, int currentWave,
                                List<int> enemyIds, List<float> spawnTimeValues,
                                List<float> hpScales, List<float> speedScales,
                                List<float> sizeScales, List<int> numbers,
                                List<int> spawningGates)
        {
            // Wave >>>>>>>>
            waves.Add(new WaveInfo());
            // Writing by index assumes the Add just placed this WaveInfo at currentWave. ToArray
            // copies the buffers, which is why the caller can clear them right afterwards.
            waves[currentWave].enemyIDs = enemyIds.ToArray();
            waves[currentWave].spawnTimeValues = spawnTimeValues.ToArray();
            waves[currentWave].hpScales = hpScales.ToArray();
            waves[currentWave].speedScales = speedScales.ToArray();
            waves[currentWave].sizeScales = sizeScales.ToArray();
            waves[currentWave].numbers = numbers.ToArray();
            waves[currentWave].spawningGates = spawningGates.ToArray();
        }

        // http://docs.unity3d.com/ScriptReference/Resources.Load.html
        // https://en.wikibooks.org/wiki/CSV_-_Comma_Separated_Values
        private static List<Dictionary<string, object>> ReadCsvFile(string file)
        {
            List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();

            try
            {
                // Any exception from the reader, not only a missing file, becomes a null result,
                // which LoadWaveInfo logs and returns.
                records = CSVReader.Read(file);
            }
            catch (System.Exception)
            {
                // File not found
                return null;
            }

            return records;
        }
    }
}
