using System;

namespace elrinex.entity
{
	/// <summary>
	/// One deck of the player.
	/// </summary>
	[Serializable]
	public class UserDeckData
	{
		public long id;	// user deck id
	}
}
