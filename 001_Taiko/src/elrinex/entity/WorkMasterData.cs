using System;

namespace elrinex.entity
{
	/// <summary>
	/// One work (mission) (master table).
	/// </summary>
	[Serializable]
	public class WorkMasterData
	{
		public long id;
		public int type;				// tab: 1 to 4
		public string title;
		public string content;
		public string rewardName;
		public string rewardContent;
		public long studentId;			// StudentMasterData id; 0 when no student
		public long iconResourceId;		// icon when no student
	}
}
