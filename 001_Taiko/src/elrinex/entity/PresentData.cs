using System;

namespace elrinex.entity
{
	/// <summary>
	/// One present waiting in the present box.
	/// </summary>
	[Serializable]
	public class PresentData
	{
		public long id;
		public int rewardType;
		public long rewardId;
		public int quantity;
		public string message;
	}
}
