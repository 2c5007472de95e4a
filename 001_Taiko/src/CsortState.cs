using System.Collections.Generic;
using elrinex.entity;

/// <summary>
/// The sort and filter choices of each sort window, kept across screens.
/// </summary>
public class CsortState
{
	/// <summary>
	/// The screens that keep their own choices.
	/// </summary>
	public enum eType
	{
		god_list = 0,		//!<キャラボックス
		god_dictionary,		//!<図鑑
	}

	/// <summary>
	/// Entries of the element filter: 0 for all, then the element IDs.
	/// </summary>
	private const int c_eleFilterNum = 7;

	/// <summary>
	/// Entries of the ability filter: 0 for all, then the kind IDs.
	/// </summary>
	private const int c_abiFilterNum = 11;

	private static Dictionary<eType, CsortParam> _params = new Dictionary<eType, CsortParam>();

	/// <summary>
	/// The choices of this screen; the first read makes them, with every filter open and the first
	/// sort key.
	/// </summary>
	public static CsortParam GetParam(eType type)
	{
		CsortParam param;
		if (!_params.TryGetValue(type, out param)) {
			param = new CsortParam();
			param.filterEleTable = new bool[c_eleFilterNum];
			param.filterEleTable[0] = true;
			param.filterAbiTable = new bool[c_abiFilterNum];
			param.filterAbiTable[0] = true;
			param.sortTable = new int[] {
				CcommonDefine.SORT_ID,
				CcommonDefine.SORT_STAR,
				CcommonDefine.SORT_RARELITY,
				CcommonDefine.SORT_ELEMENT,
				CcommonDefine.SORT_STR,
				CcommonDefine.SORT_COOPSTR,
				CcommonDefine.SORT_HP,
				CcommonDefine.SORT_DEF,
				CcommonDefine.SORT_SPEED,
				CcommonDefine.SORT_RARER,
				CcommonDefine.SORT_LV,
				CcommonDefine.SORT_MOVETYPE,
				CcommonDefine.SORT_ORDERNO,
			};
			param.sortNo = 0;
			_params[type] = param;
		}
		return param;
	}

	/// <summary>
	/// Whether the element filter lets this element through.
	/// </summary>
	public static bool ElementCheck(int elementID, bool[] table)
	{
		if (elementID <= 0 || elementID >= table.Length) {
			return false;
		}
		return table[elementID];
	}

	/// <summary>
	/// Whether the ability filter lets these abilities through: entry 0 lets everything through,
	/// otherwise one rui ability of a checked kind is needed.
	/// </summary>
	public static bool AbilityCheck(int[] abilityID, bool[] table)
	{
		if (table[0]) {
			return true;
		}
		if (abilityID == null) {
			return false;
		}
		for (int i = 0; i < abilityID.Length; i++) {
			AbilityMasterData aMd = Cserver.GetMasterAbility(abilityID[i]);
			if (aMd != null && aMd.type == (int)CabilityManager.eType.rui &&
				aMd.value1 > 0 && aMd.value1 < table.Length && table[aMd.value1]) {
				return true;
			}
		}
		return false;
	}
}
