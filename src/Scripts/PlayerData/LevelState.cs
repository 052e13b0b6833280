/*
 * Holds one level's saved unlock state and its nine condition slots, and converts between level
 * ids and chapter and level numbers. The state only moves forward along LOCKED to
 * FINISHED_ALL_DIFFICULTY, and a condition slot for a difficulty and order sits at (hardness - 1)
 * * 3 + order.
 */
using System;
using UnityEngine;

namespace PlayerData
{
	[Serializable]
	public class LevelState
	{
		public const int TUTORIAL_ID = 0;
		public const int LOCKED = 0;
		public const int NORMAL_DIFFICULTY_UNLOCKED = 1;
		public const int HARD_DIFFICULTY_UNLOCKED = 2;
		public const int INSANE_DIFFICULTY_UNLOCKED = 3;
		public const int FINISHED_ALL_DIFFICULTY = 4;
		
		[SerializeField]
		private int levelID;
		[SerializeField]
		private int state;
		//array store the state of conditions for each of 3 difficult
		[SerializeField]
		private ConditionState[] consArray;
		
		public LevelState (int levelID, int state)
		{
			this.levelID = levelID;
			this.state = state;
			// Three slots for each of difficulties 1 to 3: hardness 1 uses slots 0 to 2 and
			// hardness 3 uses slots 6 to 8.
			this.consArray = new ConditionState[9];
		}
		
		private LevelState ()
		{}

        public static int GetLevelID(int chapter, int levelIndexInArray)
        {
            if (chapter == 0)
            {
                return TUTORIAL_ID;
            }

            // The stored level number is one-based, so chapter 2 with index 0 gives 201 and index
            // 9 gives 210.
            return chapter * 100 + (levelIndexInArray + 1);
        }

        public static int ExtractChapterNumber(int levelID)
        {
            return levelID / 100;
        }

        public static int ExtractLevelNumber(int levelID)
        {
            return levelID % 100;
        }
		
		public int LevelID { get { return this.levelID; } }
		public int State { get { return this.state; } }

		public bool IsUnlocked { get { return this.state != LOCKED; } }
		public bool IsFinishAll { get { return this.state == FINISHED_ALL_DIFFICULTY; } }
		
		public void UpdateLevelState (int newState)
		{
			// Equal or lower states are ignored, so a level never moves back a difficulty, and
			// anything above FINISHED_ALL_DIFFICULTY is dropped.
			if (newState <= state)
			{
				return;
			}
			
			if (newState > FINISHED_ALL_DIFFICULTY)
			{
				return;
			}
			
			state = newState;
		}
		
		public void SetConditionArrayState (int hardnessState, bool[] consState)
		{
			for (int index = 0; index < consState.Length; index ++)
			{
				int absoluteIndex = (hardnessState - 1) * 3 + index;
				// Only raises NotCompleted to Completed; a slot already Completed or Collected
				// keeps its value.
				if (consState[index] && consArray[absoluteIndex] == ConditionState.NotCompleted)
				{
					consArray[absoluteIndex] = ConditionState.Completed;
				}
			}
		}
		
		public void SetConditionState (int hardnessState, int rewardOrder, ConditionState state)
		{
			int absoluteIndex = (hardnessState - 1) * 3 + rewardOrder;
			// Unlike SetConditionArrayState, this writes the given state over whatever the slot
			// holds.
			consArray[absoluteIndex] =  state;
		}
		
		public ConditionState[] GetConditionArrayState (int hardnessState)
		{
			ConditionState[] result = new ConditionState[3];
			int absoluteIndex;
			for (int index = 0; index < 3; index ++)
			{
				absoluteIndex = (hardnessState - 1) * 3 + index;
				result[index] = consArray[absoluteIndex];
			}
			
			return result;
		}
		
		public override string ToString ()
		{
			string stateString = string.Empty;
			// FINISHED_ALL_DIFFICULTY has no case here, so it prints with an empty state word.
			switch (state)
			{
				case LOCKED:
					stateString = "locked";
					break;
				case NORMAL_DIFFICULTY_UNLOCKED:
					stateString = "normal";
					break;
				case HARD_DIFFICULTY_UNLOCKED:
					stateString = "hard";
					break;
				case INSANE_DIFFICULTY_UNLOCKED:
					stateString = "insane";
					break;
			}
			return "Level " + levelID + " " + stateString;
		}
	}
}
