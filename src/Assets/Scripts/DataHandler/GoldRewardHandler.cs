/*
 * Computes the bonus gold percentage after a level from remaining HP, kill count and clear time,
 * using a config assigned in the Inspector rather than one loaded from Resources.
 */
using ApplicationCore.Singletons;
using UnityEngine;

namespace GlobalData
{
	public class GoldRewardHandler : SingletonMonoBehaviour<GoldRewardHandler>
	{
		[SerializeField]
		private GoldRewardConfig config;

		// GET BONUS GOLD
		//    + config.bonusGoldPercentByHpRemain * hpPercentRemain
		//    + config.bonusGoldPercentPerKill * kill
		//    + GetBonusPrecentByClearTime(clearTime) 
		public int GetGoldBonusPercent(int clearTime, int kill, int hpPercentRemain)
		{
			int result = 0;
			result += hpPercentRemain * this.config.bonusGoldPercentByHpRemain;
			result += kill * this.config.bonusGoldPercentPerKill;
            Debug.Log("++++++++++++++++ : " + this.config.bonusGoldPercentPerKill);
            // Example: 80 percent HP at 1 per point, 10 kills at 2 each and a time bonus of 15
            // give 80 + 20 + 15 = 115.
            result += this.GetBonusPrecentByClearTime(clearTime);
            return result;
		}

		private int GetBonusPrecentByClearTime(int clearTime)
		{
			for (int i = 0; i < this.config.bonusGoldByTime.Length; i++)
			{
				// The first threshold the time fits under wins, so entries must be ordered from
				// the shortest threshold up. Times beyond every threshold add 0.
				if (clearTime <= this.config.bonusGoldByTime[i].timeThreshold)
				{
					return this.config.bonusGoldByTime[i].bonusGoldPercent;
				}
			}

			return 0;
		}
	}
}
