using System;

namespace elrinex.entity
{
	/// <summary>
	/// The player's state of one work (mission).
	/// </summary>
	[Serializable]
	public class WorkData
	{
		public long workId;				// WorkMasterData id
		public int workState;			// 1 running, 2 done but not collected, 3 collected
		public int achievementLevel;	// progress
	}
}
