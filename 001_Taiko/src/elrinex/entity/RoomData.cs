using System;

namespace elrinex.entity
{
	/// <summary>
	/// One multiplayer room.
	/// </summary>
	[Serializable]
	public class RoomData
	{
		public long id;	// room id
	}
}
