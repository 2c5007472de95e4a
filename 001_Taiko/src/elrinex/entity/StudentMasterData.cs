using System;

namespace elrinex.entity
{
	/// <summary>
	/// One student (chara) (master table).
	/// </summary>
	[Serializable]
	public class StudentMasterData
	{
		public int id;
		public int profileId;		// StudentProfileMasterData id
		public int levelGroupId;	// StudentLevelMasterData group
		public string name;
		public int elementId;		// ElementMasterData id
	}
}
