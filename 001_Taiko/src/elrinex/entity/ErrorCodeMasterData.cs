using System;

namespace elrinex.entity
{
	/// <summary>
	/// One error message (master table).
	/// </summary>
	[Serializable]
	public class ErrorCodeMasterData
	{
		public int id;
		public string message;
	}
}
