using System;

namespace elrinex.entity
{
	/// <summary>
	/// One web page the game opens (master table).
	/// </summary>
	[Serializable]
	public class UrlMasterData
	{
		public int id;
		public string path;	// empty when there is no page
		public int version;	// terms version, compared with the agreed one
	}
}
