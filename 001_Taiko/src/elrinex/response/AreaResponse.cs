using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the area (battlefield) requests.
	/// </summary>
	[Serializable]
	public class AreaResponse : ResponseBase
	{
		public List<AreaTopData> areaTopData;		// area tops shown on the area top screen
		public List<AreaBannerData> areaBannerData;	// banners shown on the area top screen
		public List<UserDeckData> userDeckData;		// decks the player can start with
		public long userPlayId;						// play id of the started area, sent back with its result
	}
}
