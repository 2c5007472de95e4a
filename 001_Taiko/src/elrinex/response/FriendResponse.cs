using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the friend requests.
	/// </summary>
	[Serializable]
	public class FriendResponse : ResponseBase
	{
		public List<FriendData> friendData;
	}
}
