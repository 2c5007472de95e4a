using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the gacha requests.
	/// </summary>
	[Serializable]
	public class GachaResponse : ResponseBase
	{
		public List<GachaRecieveData> data;				// gachas on sale
		public List<GachaDetailData> detailData;		// line-up of one gacha (gacha detail)
		public List<GachaAppearData> gachaAppearData;	// what a draw gave (gacha buy)
	}
}
