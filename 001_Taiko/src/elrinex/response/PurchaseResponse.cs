using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the in-app purchase requests.
	/// </summary>
	[Serializable]
	public class PurchaseResponse : ResponseBase
	{
		public List<PurchaseMasterData> purchaseData;	// currency packs on sale
		public int monthlyCharge;						// amount the player paid this month
	}
}
