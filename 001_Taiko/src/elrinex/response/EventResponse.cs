using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the event requests.
	/// </summary>
	[Serializable]
	public class EventResponse : ResponseBase
	{
	}
}
