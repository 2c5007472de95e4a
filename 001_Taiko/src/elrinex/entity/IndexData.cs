using System;

namespace elrinex.entity
{
	/// <summary>
	/// One entry of the master-data index: a table file and its version.
	/// </summary>
	[Serializable]
	public class IndexData
	{
		public string name;	// table name
		public string path;	// file path on the server
		public int version;
	}
}
