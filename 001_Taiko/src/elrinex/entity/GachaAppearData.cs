using System;
using System.Collections.Generic;

namespace elrinex.entity
{
	/// <summary>
	/// One reward a gacha draw gave.
	/// </summary>
	[Serializable]
	public class GachaAppearData
	{
		public RewardData rewardData;
		public List<RewardData> bonusRewardData;	// extra rewards that come with it
		public long[] itemId;						// items given instead, e.g. for a duplicate (ItemMasterData ids)
	}
}
