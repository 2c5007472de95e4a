using System;

namespace elrinex.entity
{
	/// <summary>
	/// One gacha on sale (gacha list).
	/// </summary>
	[Serializable]
	public class GachaRecieveData
	{
		public GachaMasterData gachaMasterData;
	}
}
