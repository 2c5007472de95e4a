using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the shop requests.
	/// </summary>
	[Serializable]
	public class ShopResponse : ResponseBase
	{
		public PlayerData playerData;	// currencies after a buy
		public List<ShopData> shopData;	// the player's state of each shop row
	}
}
