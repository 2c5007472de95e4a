using System;

namespace elrinex.entity
{
	/// <summary>
	/// One area top banner (master table).
	/// </summary>
	[Serializable]
	public class AreaBannerMasterData
	{
		public long id;
		public long[] resourceId;		// banner images, one or two
		public string openStartDate;	// empty when always open
		public string openEndDate;
		public int urlId1;				// UrlMasterData id opened by the first banner
		public int urlId2;				// UrlMasterData id opened by the second banner
	}
}
