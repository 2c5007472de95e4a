using System;

namespace elrinex.entity
{
	/// <summary>
	/// One area top the player can open.
	/// </summary>
	[Serializable]
	public class AreaTopData
	{
		public long areaTopId;	// AreaTopMasterData id
	}
}
