using System;

namespace elrinex.entity
{
	/// <summary>
	/// Materials for one limit break (master table), found by rarity and element number.
	/// </summary>
	[Serializable]
	public class GodOverMasterData
	{
		public int id;
		public int rarityId;		// RarityMasterData id
		public int elementNo;		// ElementMasterData elementNo
		public long[] materialId1;	// ItemMasterData ids
		public int[] materialNum1;
		public long[] materialId2;	// ItemMasterData ids; empty when not needed
		public int[] materialNum2;
	}
}
