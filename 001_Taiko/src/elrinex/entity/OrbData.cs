using System;

namespace elrinex.entity
{
	/// <summary>
	/// One orb the player owns.
	/// </summary>
	[Serializable]
	public class OrbData
	{
		public long id;			// unique id
		public long orbId;		// OrbMasterData id
		public int quantity;
	}
}
