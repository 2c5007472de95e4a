using System;

namespace elrinex.entity
{
	/// <summary>
	/// The player's option settings.
	/// </summary>
	[Serializable]
	public class OptionData
	{
		public bool vibration;
		public bool pushAp;
		public bool pushBp;
		public bool pushEvent;
		public bool pushWork;
		public bool pushFriend;
		public bool pushOther;
		public int[] gameSpeeds;
		public int[] gameSpeedsModeId;
	}
}
