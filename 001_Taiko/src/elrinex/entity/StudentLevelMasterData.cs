using System;

namespace elrinex.entity
{
	/// <summary>
	/// Experience for one level of one level group (master table).
	/// </summary>
	[Serializable]
	public class StudentLevelMasterData
	{
		public int id;
		public int levelGroupId;
		public int level;
		public int nextExp;			// exp to the next level; 0 at the top
	}
}
