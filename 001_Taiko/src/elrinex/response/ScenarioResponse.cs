using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the scenario requests.
	/// </summary>
	[Serializable]
	public class ScenarioResponse : ResponseBase
	{
		public List<ScenarioData> data;
	}
}
