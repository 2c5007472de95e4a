using System;

namespace elrinex.entity
{
	/// <summary>
	/// One item (master table).
	/// </summary>
	[Serializable]
	public class ItemMasterData
	{
		public long id;
		public string name;
		public string description;
		public int category;		// a CitemBox.eCategory value
		public long iconFileId;		// icon resource id; 0 for none
		public string startAddDate;	// empty unless limited-time
		public string endAddDate;
		public bool listupFlag;		// false hides it from the item list
		public bool allowUseFlag;	// true when it can be used from the item list
	}
}
