using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the option requests.
	/// </summary>
	[Serializable]
	public class OptionResponse : ResponseBase
	{
		public OptionData optionData;	// option settings
	}
}
