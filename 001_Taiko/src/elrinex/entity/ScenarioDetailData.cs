using System;

namespace elrinex.entity
{
	/// <summary>
	/// One chapter of a scenario.
	/// </summary>
	[Serializable]
	public class ScenarioDetailData
	{
		public bool playPossibleFlag;	// true when the chapter can be played
	}
}
