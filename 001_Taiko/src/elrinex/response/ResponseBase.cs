using System;

namespace elrinex.response
{
	/// <summary>
	/// Fields every game-server answer carries. error is set when the server refused the request.
	/// </summary>
	[Serializable]
	public class ResponseBase
	{
		public ErrorData error;
	}
}
