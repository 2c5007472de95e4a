/*
 * Holds the player's option settings as plain serializable fields: a vibration switch, push
 * switches by kind, and a reject window.
 */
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
		public bool pushLimited;
		public bool pushSchedule;
		public bool pushInfo;
		public bool rejectTimeEnable;
		public int[] rejectStart;
		public int[] rejectEnd;
	}
}
