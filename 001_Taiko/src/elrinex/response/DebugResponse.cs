using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the debug grant requests (money, items, titles, characters).
	/// </summary>
	[Serializable]
	public class DebugResponse : ResponseBase
	{
	}
}
