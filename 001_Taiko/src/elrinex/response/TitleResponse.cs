using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the title (player honour) requests.
	/// </summary>
	[Serializable]
	public class TitleResponse : ResponseBase
	{
	}
}
