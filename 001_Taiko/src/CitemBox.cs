using System.Collections.Generic;
using elrinex.entity;

/// <summary>
/// アイテムボックス: the items the player holds, by item ID. RequestItem picks one category's
/// items into a list that GetItem then reads by position, until the next RequestItem.
/// </summary>
public class CitemBox
{
	/// <summary>
	/// Item categories, as ItemMasterData.category.
	/// </summary>
	public enum eCategory
	{
		ticket_god = 1,		//!<召喚チケット
		ticket_cos,			//!<衣装チケット
		ap,					//!<AP回復
		mat_mix,			//!<強化素材
		mat_limit,			//!<限界突破素材
		mat_virtue,			//!<徳素材
		mat_release,		//!<解放素材
		evolve_element,		//!<属性進化素材
		evolve_fish,		//!<進化素材
		mat_skill,			//!<技素材
		consume_battle,		//!<バトル消費アイテム
		bp,					//!<BP回復
		play_ikesu,			//!<いけす
		npc,				//!<NPC
		point,				//!<ポイント
		sonar,				//!<ソナー
		voice,				//!<ボイス
		title,				//!<称号
		story,				//!<ストーリー
		eat,				//!<食べ物
		drink,				//!<飲み物
	}

	private static CitemBox _itemBox;

	private Dictionary<long, CitemParam> _dic;
	private List<sItem> _request;

	/// <summary>
	/// Single shared box; null until Initialize runs and again after Terminate.
	/// </summary>
	public static CitemBox Instance
	{
		get { return _itemBox; }
	}

	/// <summary>
	/// 初期化: repeated calls keep the box and its contents.
	/// </summary>
	public static void Initialize()
	{
		if (_itemBox == null) {
			_itemBox = new CitemBox();
			_itemBox._dic = new Dictionary<long, CitemParam>();
			_itemBox._request = new List<sItem>();
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	public static void Terminate()
	{
		_itemBox = null;
	}

	/// <summary>
	/// Empties the box, before it is filled again from a server answer.
	/// </summary>
	public void Clear()
	{
		_dic.Clear();
		_request.Clear();
	}

	/// <summary>
	/// パラメータ追加: the param replaces any held under the same item ID.
	/// </summary>
	public void AddParam(CitemParam param)
	{
		_dic[param.itemID] = param;
	}

	/// <summary>
	/// The held item of this ID, or null when none is held.
	/// </summary>
	public CitemParam GetParam(long itemID)
	{
		CitemParam param;
		_dic.TryGetValue(itemID, out param);
		return param;
	}

	/// <summary>
	/// How many of this item are held; 0 when none.
	/// </summary>
	public int GetItemNum(int itemID)
	{
		CitemParam param = GetParam(itemID);
		return param != null ? param.count : 0;
	}

	/// <summary>
	/// Lists the held items of this category, by item ID, for GetItem; returns how many there are.
	/// Items with no master row are left out.
	/// </summary>
	public int RequestItem(eCategory category)
	{
		_request.Clear();
		foreach (CitemParam param in _dic.Values) {
			ItemMasterData iMd = Cserver.GetMasterItem(param.itemID);
			if (iMd != null && iMd.category == (int)category) {
				sItem item;
				item.itemID = (int)param.itemID;
				item.count = param.count;
				_request.Add(item);
			}
		}
		_request.Sort((item1, item2) => { return item1.itemID.CompareTo(item2.itemID); });
		return _request.Count;
	}

	/// <summary>
	/// Entry idx of the latest RequestItem's list.
	/// </summary>
	public sItem GetItem(int idx)
	{
		return _request[idx];
	}
}
