using System;

namespace elrinex.entity
{
	/// <summary>
	/// One reward: a character, costume or item. A zero id means "not this kind".
	/// </summary>
	[Serializable]
	public class RewardData
	{
		public long id;				// reward id; 0 for a character reward
		public long godId;			// GodMasterData id
		public int level;			// character level
		public int getOver;			// character limit-break count
		public bool[] abilityFlag;	// which abilities are unlocked
		public long costumeId;		// CostumeMasterData id
		public long itemId;			// ItemMasterData id
		public int quantity;		// how many were given
	}
}
