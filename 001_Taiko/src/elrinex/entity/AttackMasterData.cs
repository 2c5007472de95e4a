using System;

namespace elrinex.entity
{
	/// <summary>
	/// One attack (master table).
	/// </summary>
	[Serializable]
	public class AttackMasterData
	{
		public int id;
		public int hitNum;			// hits per attack
		public long gameResourceId;	// icon resource id
	}
}
