using System;

namespace elrinex.entity
{
	/// <summary>
	/// One gift (master table).
	/// </summary>
	[Serializable]
	public class GiftMasterData
	{
		public long id;
		public string name;
		public string description;
		public long[] iconFileId;	// icon resource ids
	}
}
