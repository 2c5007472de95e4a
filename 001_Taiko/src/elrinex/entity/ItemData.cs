using System;

namespace elrinex.entity
{
	/// <summary>
	/// One item the player owns.
	/// </summary>
	[Serializable]
	public class ItemData
	{
		public long itemId;
		public int quantity;
	}
}
