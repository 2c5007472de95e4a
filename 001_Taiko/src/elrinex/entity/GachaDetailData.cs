using System;
using System.Collections.Generic;

namespace elrinex.entity
{
	/// <summary>
	/// One row of a gacha's line-up (gacha detail).
	/// </summary>
	[Serializable]
	public class GachaDetailData
	{
		public long orderNo;						// display order
		public double rate;							// draw rate; 0 or less for a new entry
		public bool newFlag;						// true for a featured (pickup) row
		public RewardData rewardData;
		public List<RewardData> bonusRewardData;
	}
}
