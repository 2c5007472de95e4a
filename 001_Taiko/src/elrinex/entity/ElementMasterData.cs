using System;

namespace elrinex.entity
{
	/// <summary>
	/// One element (master table).
	/// </summary>
	[Serializable]
	public class ElementMasterData
	{
		public int id;
		public int[] elementNo;
		public long[] resourceId;	// icon resource ids
	}
}
