using System;

namespace elrinex.entity
{
	/// <summary>
	/// One shop row (master table).
	/// </summary>
	[Serializable]
	public class ShopMasterData
	{
		public long id;
		public int storeType;		// 1 fishing, 2 branch, 1001/1002 gift pages
		public int orderNo;			// display order
		public string name;
		public int price;			// price in game currency
		public int yen;				// price in real money; 0 when not sold for it
		public long value2;
		public int times;			// purchase limit; 0 is none
		public string endDate;		// empty unless limited-time
		public long[] resourceId;	// icon resource ids
		public string discription;	// text; for gifts "text@productId"
	}
}
