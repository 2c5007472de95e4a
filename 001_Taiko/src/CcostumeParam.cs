/*
 * Holds one costume's data as plain get/set properties over private fields, with no checks or
 * derived values. The class is marked System.Serializable.
 */
using UnityEngine;

[System.Serializable]
public class CcostumeParam
{
	private long	_uniqueID;		///< キャラを管理するユニークＩＤ
	private int		_costumeID;		///< コスチュームマスターＩＤ
	private string	_name;			///< コスチューム名
	private string	_description;	///< コスチューム説明
	private int		_useType;		///< 使用型　チャラや学園　使用できる画面によって異なれや
	private int[]	_abilityID;		///< アビリティマスターＩＤ
	private long	_cosFileID;		///< 外見をイジルファイル
	private int		_orderNo;		///< 並び順
	private int		_dictionaryNo;	///< 図鑑登録NO
	private int		_haveType;		///< 所持型　論理所持、物理所持
	private int		_charaID;		///< 属しているキャラ
	private int		_res_icon;		///< アイコンのリソース

	/// <summary>
	/// The key CcostumeBox compares for eSort.id and returns from CheckCostume.
	/// </summary>
	public long uniqueID
	{
		get{ return _uniqueID; }
		set{ _uniqueID = value; }
	}
	/// <summary>
	/// The value CcostumeBox.CheckCostume matches against.
	/// </summary>
	public int costumeID
	{
		get{ return _costumeID; }
		set{ _costumeID = value; }
	}
	public string name
	{
		get{ return _name; }
		set{ _name = value; }
	}
	public string description
	{
		get{ return _description; }
		set{ _description = value; }
	}
	public int useType
	{
		get{ return _useType; }
		set{ _useType = value; }
	}
	/// <summary>
	/// Returns and stores the array itself, not a copy, so edits through the returned array change
	/// this object.
	/// </summary>
	public int[] abilityID
	{
		get{ return _abilityID; }
		set{ _abilityID = value; }
	}
	public long cosFileID
	{
		get{ return _cosFileID; }
		set{ _cosFileID = value; }
	}
	public int orderNo
	{
		get{ return _orderNo; }
		set{ _orderNo = value; }
	}
	public int dictionaryNo
	{
		get{ return _dictionaryNo; }
		set{ _dictionaryNo = value; }
	}
	public int haveType
	{
		get{ return _haveType; }
		set{ _haveType = value; }
	}
	public int charaID
	{
		get{ return _charaID; }
		set{ _charaID = value; }
	}
	public int res_icon
	{
		get{ return _res_icon; }
		set{ _res_icon = value; }
	}
}
