using System;

namespace elrinex.entity
{
	/// <summary>
	/// One currency pack sold through the store (master table).
	/// </summary>
	[Serializable]
	public class PurchaseMasterData
	{
		public long id;
		public string productId;		// store product id
		public string name;
		public string description;
		public double price;			// price in real money
		public int pieces;				// currency given
		public int orderNo;				// display order; negative hides the pack
		public string endDate;			// empty unless limited-time
		public long[] resourceId2;		// icon resource ids
		public string[] adjustToken;	// tracking tokens sent on purchase
	}
}
