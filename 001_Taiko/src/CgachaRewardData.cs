using elrinex.entity;
using UnityEngine;

/// <summary>
/// One reward of a gacha draw, as the result screen shows it: its kind, id, count, rarity and badges.
/// </summary>
public class CgachaRewardData
{
	/// <summary>
	/// Kind of reward.
	/// </summary>
	public enum eRewType
	{
		god,
		item,
		orb,
		gift,
		cos,
		money,
		other,
	}

	private eRewType _type = eRewType.other;
	private long _rewID;
	private int _quantity;
	private int _rare;
	private bool _newFlg;
	private bool _overFlg;
	private bool _crystal;
	private Sprite _localSpr;

	public eRewType type			{ get { return _type; } set { _type = value; } }
	/// <summary>Master id of the reward (GodMasterData, ItemMasterData, CostumeMasterData…).</summary>
	public long rewID				{ get { return _rewID; } set { _rewID = value; } }
	public int quantity				{ get { return _quantity; } set { _quantity = value; } }
	/// <summary>Stars of a character reward; 0 for other kinds.</summary>
	public int rare					{ get { return _rare; } set { _rare = value; } }
	/// <summary>First of its kind for the player.</summary>
	public bool newFlg				{ get { return _newFlg; } set { _newFlg = value; } }
	/// <summary>A character that went over its limit (a limit break).</summary>
	public bool overFlg				{ get { return _overFlg; } set { _overFlg = value; } }
	/// <summary>A character turned into crystals.</summary>
	public bool crystal				{ get { return _crystal; } set { _crystal = value; } }
	/// <summary>Icon of an "other" reward, which has no master row.</summary>
	public Sprite localSpr			{ get { return _localSpr; } set { _localSpr = value; } }

	/// <summary>
	/// Reads one reward of the draw answer. The kind follows the id that is set: character,
	/// costume, then item.
	/// </summary>
	public void Convert(GachaAppearData data)
	{
		RewardData rew = (data != null) ? data.rewardData : null;

		_quantity = 1;
		if (rew == null) {
			_type = eRewType.other;
			return;
		}
		_quantity = rew.quantity;

		if (rew.godId != 0) {
			_type = eRewType.god;
			_rewID = rew.godId;
			_overFlg = rew.getOver > 0;
			// The answer gives items instead of a duplicate character.
			_crystal = data.itemId != null && data.itemId.Length > 0;
			// New when the box, which already holds what this draw gave, has no other copy.
			_newFlg = !_overFlg && !_crystal && CountGod( rew.godId ) <= 1;
			GodMasterData god = Cserver.GetMasterGod(rew.godId);
			RarityMasterData rarity = (god != null) ? Cserver.GetMasterRarity(god.rarityId) : null;
			_rare = (rarity != null) ? rarity.starNum : 0;
		} else if (rew.costumeId != 0) {
			_type = eRewType.cos;
			_rewID = rew.costumeId;
		} else if (rew.itemId != 0) {
			_type = eRewType.item;
			_rewID = rew.itemId;
		} else {
			_type = eRewType.other;
			_rewID = rew.id;
		}
	}

	private static int CountGod( long godId )
	{
		int count = 0;
		for( int i = 0; i < CgodBox.Instance.GetParamCount(); i++ ){
			if( CgodBox.Instance.GetParam( i ).godID == godId ){
				count++;
			}
		}
		return count;
	}
}
