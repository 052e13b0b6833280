/*
 * Saved state for treasure levels: the last unlock time, the unlocked level with its generated
 * waves, the level's type and whether it has been finished. Unlock times line up with the hours
 * marked in UNLOCK_HOURS (3, 9, 15 and 21), and a new level may be unlocked once 6 hours have
 * passed since the stored time. UnlockNewTreasureLevelRandomly picks a type other than the last
 * one and builds the level and its waves through TreasureLevelDataFactory. It then sets the stored
 * time back to the latest unlock hour at or before now and reopens play.
 */
using DataDefinitions;
using ControlFreak2;
using UnityEngine;
using System;

namespace PlayerData
{
	[Serializable]
	public class TreasureLevelData
	{
        public const string TREASURE_STATUS = "TREASURE_STATUS";
		private const int WAIT_TIME_BETWEEN_UNLOCKS = 6; // hours
		private const string TIME_FORMAT = "MM/dd/yyyyHH:mm";
		private readonly LevelState MINIMUM_REQUIREMENT = new LevelState(110, LevelState.NORMAL_DIFFICULTY_UNLOCKED);
		/// <summary>
		/// The array is indexed by hour of day. The next and previous searches step one hour at a
		/// time until they reach a true entry, so neither moves more than six hours.
		/// </summary>
		private static readonly bool[] UNLOCK_HOURS =
		{
			// 0   1      2      3     4      5      6      7      8      9     10     11
			  false, false, false, true, false, false, false, false, false, true, false, false,
			// 12  13     14     15    16     17     18     19     20     21    22     23
				false, false, false, true, false, false, false, false, false, true, false, false,
		};

        /// <summary>
        /// Stored as separate fields down to the minute; seconds are lost when lastUnlockTime
        /// rebuilds the DateTime.
        /// </summary>
        [SerializeField]
        private SerializeDateTime unlockTime;

		[SerializeField]
		private bool finishedCurrentTreasureLevel;
		[SerializeField]
		private LevelData currentTreasureLevel;
		[SerializeField]
		private WaveInfo[] generatedWaveInfo;
		[SerializeField]
		private TreasureLevelType currentTreasureLevelType;

        private DateTime lastUnlockTime
        {
            get
            {
                return new DateTime(unlockTime.year, unlockTime.month, unlockTime.day, unlockTime.hour, unlockTime.minute, 0);
            }
            set
            {
                unlockTime = new SerializeDateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute);
            }
        }

		public TreasureLevelData()
		{
			// new DateTime() is the minimum DateTime value, so the first CanUnlockNewTreasureLevel
			// check passes.
			lastUnlockTime = new DateTime();
			finishedCurrentTreasureLevel = false;
			currentTreasureLevel = null;
			currentTreasureLevelType = TreasureLevelType.None;
		}

		public override string ToString()
		{
			string s = "Treasure:\n";
			s += "Last Unlock Time: " + lastUnlockTime.ToString(TIME_FORMAT) + "Finished Current Treasure Level: " + finishedCurrentTreasureLevel + "\nCurrent Treasure Level Type: " + currentTreasureLevelType;
			return s;
		}

        public LevelData CurrentTreasureLevel
        {
            get
            {
                // Each read copies the saved waves into the level's ListInfoWave, so the returned
                // level carries the waves generated at unlock.
                currentTreasureLevel.ListInfoWave = generatedWaveInfo;
                return currentTreasureLevel;
            }
        }

		public bool CanPlayCurrentTreasureLevel
		{
			get
			{
				return !finishedCurrentTreasureLevel;
			}
		}

        public static bool FirstTimeUnlockTreasureLevel()
        {
            // The flag lives in PlayerPrefs rather than in this object: the first call sets the
            // key and returns true, and later calls return false.
            bool firstTime = !PlayerPrefs.HasKey(TREASURE_STATUS);
            if(firstTime)
            {
                PlayerPrefs.SetInt(TREASURE_STATUS, 1);
            }
            return firstTime;
        }

		public bool PlayerHasMetMinimumRequirementToPlayTreasureLevels(LevelState newestLevel)
		{
			if (newestLevel.State > MINIMUM_REQUIREMENT.State)
			{	// Player's current state is higher than the minimum state
				return true;
			}
			else if (newestLevel.LevelID >= MINIMUM_REQUIREMENT.LevelID)
			{	// Player's current level is at least Level 110
				return true;
			}
			return false;
		}

		public void SetUnlockTimeToTheClosestUnlockHour()
		{
			lastUnlockTime = GetNextUnlockTimeFrom(DateTime.Now);
		}

		public DateTime GetNextUnlockTimeFrom(DateTime from)
		{
			// The time is cut to the hour and then always moves at least one hour forward; e.g.
			// 09:00 or 09:40 gives 15:00 the same day, and 22:10 gives 03:00 the next day.
			DateTime result = new DateTime(from.Year, from.Month, from.Day, from.Hour, 0, 0);
			do
			{
				result = result.AddHours(1);
			} while (!UNLOCK_HOURS[result.Hour]);

			return result;
		}

		private DateTime GetPreviousUnlockTimeFrom(DateTime from)
		{
			DateTime result = new DateTime(from.Year, from.Month, from.Day, from.Hour, 0, 0);
			// An exact unlock hour is returned as it is; otherwise the search steps back, e.g.
			// 14:25 gives 09:00, and 01:30 gives 21:00 of the previous day.
			if (UNLOCK_HOURS[result.Hour])
			{
				return result;
			}

			while (!UNLOCK_HOURS[result.Hour])
			{
				result = result.AddHours(-1);
			}

			return result;
		}

		public bool CanUnlockNewTreasureLevel()
		{
			DateTime currentTime = DateTime.Now;
			// The stored time is the unlock hour at or before the unlock, so a level unlocked at
			// 10:30 is stamped 09:00 and the next unlock is allowed from 15:00.
			TimeSpan time = currentTime.Subtract(lastUnlockTime);
			Debug.Log("TreasureLevelData: Current moment is " + time.TotalHours + " hours from last unlock time");
			if (time.TotalHours < WAIT_TIME_BETWEEN_UNLOCKS)
			{  // The Time between unlocks is still too smaller than our number
				return false;
			}

			return true;
		}

		public void DisablePlayingTreasureLevelUntilNextUnlock()
		{
			finishedCurrentTreasureLevel = true;
		}

        public void UnlockNewTreasureLevelRandomly(int newestPlayingLevel, int difficulty)
        {
            currentTreasureLevelType = GetNextTreasureLevelType(currentTreasureLevelType);

            currentTreasureLevel = TreasureLevelDataFactory.GetLevelData(newestPlayingLevel, difficulty, currentTreasureLevelType);
            Debug.Log(currentTreasureLevel.currentHardness+":6666666666666666666666666");

            generatedWaveInfo = TreasureLevelDataFactory.GetGeneratedInfoWave(newestPlayingLevel, difficulty, currentTreasureLevelType);

            // ResetStates runs last, so the unlock time and the playable flag change only after
            // the factory calls return.
            ResetStates();
        }

		private void ResetStates()
		{
			lastUnlockTime = GetPreviousUnlockTimeFrom(DateTime.Now);
			Debug.Log("TreasureLevelData: Unlock time is " + lastUnlockTime.ToString(TIME_FORMAT));
			finishedCurrentTreasureLevel = false;		// Player can now play the unlocked level
		}

		private TreasureLevelType GetNextTreasureLevelType(TreasureLevelType lastTreasureLevelType)
		{
			TreasureLevelType newType;
			do
			{
				// Random.Range with int bounds excludes the upper bound, hence the + 1 to include
				// HighSpeed. The draw repeats until it differs from lastTreasureLevelType.
				newType = (TreasureLevelType)UnityEngine.Random.Range((int)TreasureLevelType.BossFight, (int)TreasureLevelType.HighSpeed + 1);
			} while (newType == lastTreasureLevelType);

			return newType;
		}
	}

    /// <summary>
    /// Holds the fields lastUnlockTime needs to rebuild a DateTime to the minute.
    /// </summary>
    [Serializable]
    public class SerializeDateTime
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;

        public SerializeDateTime(int year, int month, int day, int hour, int minute)
        {
            this.year = year;
            this.month = month;
            this.day = day;
            this.hour = hour;
            this.minute = minute;
        }
    }
}
