using System;

namespace elrinex.entity
{
	/// <summary>
	/// One costume (master table).
	/// </summary>
	[Serializable]
	public class CostumeMasterData
	{
		public long id;
		public long studentId;		// StudentMasterData id
		public long[] resourceId;	// resources; the fourth, when there, is the icon
		public long[] abilityId;	// AbilityMasterData ids; 0 is an empty slot
	}
}
