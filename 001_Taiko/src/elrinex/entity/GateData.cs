using System;

namespace elrinex.entity
{
	/// <summary>
	/// One gate of an area, as the player has it.
	/// </summary>
	[Serializable]
	public class GateData
	{
		public long id;
	}
}
