using System;

namespace elrinex.entity
{
	/// <summary>
	/// One character (god) (master table).
	/// </summary>
	[Serializable]
	public class GodMasterData
	{
		public int id;
		public int elementId;	// ElementMasterData id
		public int rarityId;	// RarityMasterData id
		public int orderNo;		// display order
		public int moveType;
	}
}
