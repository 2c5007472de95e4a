using System;

namespace elrinex.entity
{
	/// <summary>
	/// One gift the player owns.
	/// </summary>
	[Serializable]
	public class GiftData
	{
		public long giftId;		// GiftMasterData id
		public int quantity;
	}
}
