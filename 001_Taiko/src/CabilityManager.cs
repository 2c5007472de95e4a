using elrinex.entity;

/// <summary>
/// Sums the bonuses that abilities give. An ability's master type names what it raises and its
/// value1 by how much; type 0 (rui) abilities name a kind instead and raise no stat.
/// </summary>
public class CabilityManager
{
	/// <summary>
	/// What an ability raises, as AbilityMasterData.type.
	/// </summary>
	public enum eType
	{
		rui = 0,		//!<種族特効 (value1 is a KindMasterData id)
		str_shot,		//!<攻撃力
		str_support,	//!<支援攻撃力
		hp,				//!<HP
		def,			//!<被ダメージ減少率
		speed,			//!<速さ
		element1,		//!<属性値1
		element2,
		element3,
		element4,
		element5,
		element6,
	}

	/// <summary>
	/// Sum of value1 over the abilities of this type; unknown or zero IDs add nothing, and a null
	/// array gives 0.
	/// </summary>
	public static int GetTypeValue(eType type, int[] abilityID)
	{
		int value = 0;
		if (abilityID == null) {
			return value;
		}
		for (int i = 0; i < abilityID.Length; i++) {
			AbilityMasterData aMd = Cserver.GetMasterAbility(abilityID[i]);
			if (aMd != null && aMd.type == (int)type) {
				value += (int)aMd.value1;
			}
		}
		return value;
	}

	/// <summary>
	/// Adds the element abilities' bonuses into element in place: element[i] gets the element(i+1)
	/// bonus. With isSub the bonuses are taken off instead.
	/// </summary>
	public static void AddElementValue(int[] element, int[] abilityID, bool isSub)
	{
		for (int i = 0; i < element.Length && i <= eType.element6 - eType.element1; i++) {
			int value = GetTypeValue(eType.element1 + i, abilityID);
			element[i] += isSub ? -value : value;
		}
	}
}
