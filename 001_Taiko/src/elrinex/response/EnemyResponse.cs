using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the enemy list request.
	/// </summary>
	[Serializable]
	public class EnemyResponse : ResponseBase
	{
	}
}
