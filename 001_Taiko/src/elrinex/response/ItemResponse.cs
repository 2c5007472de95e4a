using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the item requests.
	/// </summary>
	[Serializable]
	public class ItemResponse : ResponseBase
	{
		public List<ItemData> itemData;	// items the player owns
	}
}
