using System;

namespace elrinex.entity
{
	/// <summary>
	/// One area top (master table).
	/// </summary>
	[Serializable]
	public class AreaTopMasterData
	{
		public long id;
		public int type;			// 1 is the first area
		public long[] resourceId;	// icon resource ids
	}
}
