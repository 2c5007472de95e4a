using System;

namespace elrinex.entity
{
	/// <summary>
	/// The player's profile and currencies.
	/// </summary>
	[Serializable]
	public class PlayerData
	{
		public long userId;
		public string name;
		public int level;
		public int money;
		public int diamond;
		public int freeDiamond;
		public int stamina;
		public int staminaMax;
		public int nextRecoverApSec;	// seconds to the next stamina point
		public int allRecoverApSec;		// seconds to full stamina
		public int maxOrbCount;			// how many orbs the player may hold
	}
}
