using System;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the multiplayer room requests.
	/// </summary>
	[Serializable]
	public class RoomResponse : ResponseBase
	{
		public RoomData roomData;
	}
}
