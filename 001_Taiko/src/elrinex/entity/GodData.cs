using System;

namespace elrinex.entity
{
	/// <summary>
	/// One god the player owns.
	/// </summary>
	[Serializable]
	public class GodData
	{
		public long id;
		public int godId;
		public int level;
		public long exp;
		public int getOver;
		public int virtue;
		public bool favoriteFlag;
		public long[] orbId;
		public bool[] abilityFlag;
	}
}
