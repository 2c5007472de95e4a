using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the player profile requests.
	/// </summary>
	[Serializable]
	public class PlayerResponse : ResponseBase
	{
		public PlayerData playerData;	// profile and currencies
		public string birthday;	// ISO 8601 with zone, e.g. 2017-02-20T00:00:00Z
	}
}
