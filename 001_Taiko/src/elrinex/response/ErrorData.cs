using System;

namespace elrinex.response
{
	/// <summary>
	/// The error part of a game-server answer.
	/// </summary>
	[Serializable]
	public class ErrorData
	{
		public int code;		// error code (ErrorCodeMasterData id)
		public string message;	// text to show
	}
}
