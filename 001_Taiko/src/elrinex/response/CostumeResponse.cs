using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the costume requests.
	/// </summary>
	[Serializable]
	public class CostumeResponse : ResponseBase
	{
	}
}
