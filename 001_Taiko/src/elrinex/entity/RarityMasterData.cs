using System;

namespace elrinex.entity
{
	/// <summary>
	/// One rarity (master table).
	/// </summary>
	[Serializable]
	public class RarityMasterData
	{
		public int id;
		public int starNum;				// stars shown
		public int orbYen;				// cost of setting an orb
		public int[] getOverYen;		// limit-break cost per limit-break count
		public int evolPossibleLevel;	// level needed to evolve
		public int[] levelMax;			// level cap per limit-break count
	}
}
