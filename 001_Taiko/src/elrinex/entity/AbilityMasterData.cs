using System;

namespace elrinex.entity
{
	/// <summary>
	/// One ability (master table).
	/// </summary>
	[Serializable]
	public class AbilityMasterData
	{
		public long id;
		public int type;			// 0 is a kind (rui) ability
		public long value1;			// for type 0: KindMasterData id
		public string name;
		public string description;
		public long[] resourceId;	// icon resource ids
	}
}
