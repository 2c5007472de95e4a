using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the work (mission) requests.
	/// </summary>
	[Serializable]
	public class WorkResponse : ResponseBase
	{
		public List<WorkData> workData;
	}
}
