using System;

namespace elrinex.entity
{
	/// <summary>
	/// One banner shown on the area top screen.
	/// </summary>
	[Serializable]
	public class AreaBannerData
	{
		public long areaBannerId;	// AreaBannerMasterData id
	}
}
