using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the character (god) and orb requests.
	/// </summary>
	[Serializable]
	public class GodResponse : ResponseBase
	{
		public List<GodData> godData;	// gods the player owns
		public List<OrbData> orbData;	// orbs the player owns
	}
}
