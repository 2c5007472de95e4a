using System;

namespace elrinex.entity
{
	/// <summary>
	/// One kind (rui) (master table).
	/// </summary>
	[Serializable]
	public class KindMasterData
	{
		public int id;
		public long[] iconFileId;	// icon resource ids; the second is the small icon
	}
}
