using System;

namespace elrinex.entity
{
	/// <summary>
	/// One student the player owns.
	/// </summary>
	[Serializable]
	public class StudentData
	{
		public long id;
		public int studentId;
		public int level;
		public long exp;
		public bool favoriteFlag;
		public long costumeId;
	}
}
