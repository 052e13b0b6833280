/*
 * Stores a player's saved state for one chapter: a state for each level and nine reward condition
 * states, three per hardness.
 */
using System;
using UnityEngine;

namespace PlayerData
{
	[System.Serializable]
	public class ChapterState
	{
        [SerializeField]
        private LevelState[] levelsInChapter;

        [SerializeField]
        private ConditionState[] conditionStates;

        public ChapterState(int size)
        {
            levelsInChapter = new LevelState[size];
            conditionStates = new ConditionState[9];
        }

        public void SetLevel(int index, LevelState state)
        {
            levelsInChapter[index] = state;
        }

        public LevelState Level(int index)
        {
            return levelsInChapter[index];
        }

        public LevelState[] Levels
        {
            get { return this.levelsInChapter; }
        }

        public void SetConditionState(LevelHardness hardness, int rewardOrder, ConditionState state)
        {
            // The slot is ((int)hardness - 1) * 3 + rewardOrder, the same layout ChapterData uses.
            // For example, a hardness value of 2 with rewardOrder 1 uses slot 4. Only hardness
            // values 1 to 3 and orders 0 to 2 stay within the nine slots.
            this.conditionStates[((int)hardness - 1) * 3 + rewardOrder] = state;
        }

        public ConditionState GetConditionState(LevelHardness hardness, int rewardOrder)
        {
            return this.conditionStates[((int)hardness - 1) * 3 + rewardOrder];
        }
	}	
}
