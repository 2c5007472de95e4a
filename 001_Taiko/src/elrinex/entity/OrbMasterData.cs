using System;

namespace elrinex.entity
{
	/// <summary>
	/// One orb (master table).
	/// </summary>
	[Serializable]
	public class OrbMasterData
	{
		public long id;
		public string name;
		public long abilityId;		// AbilityMasterData id
		public int orderNo;			// display order
		public long[] iconFileId;	// icon resource ids
		public int sellPrice;
	}
}
