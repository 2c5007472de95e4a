using System;

namespace elrinex.entity
{
	/// <summary>
	/// One friend of the player.
	/// </summary>
	[Serializable]
	public class FriendData
	{
		public DetailFriendData detailFriendData;
	}
}
