using System;
using System.Collections.Generic;

namespace elrinex.entity
{
	/// <summary>
	/// One scenario and its chapters.
	/// </summary>
	[Serializable]
	public class ScenarioData
	{
		public List<ScenarioDetailData> detailData;
	}
}
