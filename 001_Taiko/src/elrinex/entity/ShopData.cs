using System;

namespace elrinex.entity
{
	/// <summary>
	/// The player's state of one shop row.
	/// </summary>
	[Serializable]
	public class ShopData
	{
		/// <summary>
		/// Values of buyState.
		/// </summary>
		public enum eBuyState
		{
			BUY_POSSIBLE = 0,		// can be bought
			BUY_COMPLETE = 1,		// bought up
		}

		public long shopId;		// ShopMasterData id
		public int count;		// times bought
		public int buyState;	// an eBuyState value
	}
}
