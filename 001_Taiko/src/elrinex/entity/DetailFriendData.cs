using System;

namespace elrinex.entity
{
	/// <summary>
	/// The friend's profile inside FriendData.
	/// </summary>
	[Serializable]
	public class DetailFriendData
	{
		public string friendCode;	// code others enter to find the player
	}
}
