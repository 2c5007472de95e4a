/*
 * Holds one student's profile as plain serializable fields; bloodType, birthday and the other
 * texts are kept as strings and not parsed here.
 */
using System;

namespace elrinex.entity
{
	/// <summary>
	/// One student profile (master table).
	/// </summary>
	[Serializable]
	public class StudentProfileMasterData
	{
		/// <summary>
		/// StudentMasterData.profileId points to a row by this id.
		/// </summary>
		public int id;
		public int height;
		public int weight;
		public int bust;
		public int waist;
		public int hip;
		public string bloodType;
		public string constellation;
		public string birthday;
		public int old;					// age
		public string sex;
		public string birthplace;
		public string hobby;
		public string favoriteFoods;
	}
}
