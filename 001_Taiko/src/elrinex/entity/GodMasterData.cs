using System;

namespace elrinex.entity
{
	/// <summary>
	/// One character (god) (master table).
	/// </summary>
	[Serializable]
	public class GodMasterData
	{
		public int id;
		public int elementId;	// ElementMasterData id
		public int rarityId;	// RarityMasterData id
		public int orderNo;		// display order
		public int moveType;
		public string name;
		public string kana;
		public int hp;
		public int def;
		public int[] str;			// 0:shot 1:support
		public float throwSpeed;
		public int strId;			// AttackMasterData id of the shot
		public int coopStrId;		// AttackMasterData id of the support
		public int skillId;
		public int gemSlot;			// orb slots
		public int[] abilityId;		// AbilityMasterData ids, unlocked in order
	}
}
