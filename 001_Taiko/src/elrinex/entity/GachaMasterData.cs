using System;

namespace elrinex.entity
{
	/// <summary>
	/// One gacha (master table).
	/// </summary>
	[Serializable]
	public class GachaMasterData
	{
		public long id;
		public int orderNo;		// display order
		public int[] publicity;
		public int[] itemNum;
	}
}
