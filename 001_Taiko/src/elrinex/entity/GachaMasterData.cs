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
		public int[] itemNum;	// draws of each buy button
		public int payType;		// Cserver.PAY_TYPE of its buttons
		public int price;		// price of one draw
		public long useItemId;	// ItemMasterData id paid with (item pay type)
		public int fileId;		// banner prefab file id
		public int animResId;	// draw animation resource id
		public int urlId;		// UrlMasterData id of its summary page; 0 for none
	}
}
