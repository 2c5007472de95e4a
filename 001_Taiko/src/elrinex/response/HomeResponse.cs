using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the home screen requests.
	/// </summary>
	[Serializable]
	public class HomeResponse : ResponseBase
	{
	}
}
