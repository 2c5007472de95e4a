using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the present box requests.
	/// </summary>
	[Serializable]
	public class PresentResponse : ResponseBase
	{
		public List<PresentData> presentData;	// presents in the box
	}
}
