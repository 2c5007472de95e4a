/*
 * Keeps one shared, sortable collection of character parameters. Initialize creates it once and
 * Instance exposes it. Terminate destroys it and clears the reference, so a later Initialize
 * builds a new one.
 */
using System;
using UnityEngine;

/// <summary>
/// キャラボックス
/// </summary>
public class CcharaBox : CsortBox<CcharaParam>
{
	public enum eSort
	{
		non = -1,
		id,
	}
	
	private static CcharaBox _charaBox;
	
	/// <summary>
	/// インスタンスプロパティ
	/// </summary>
	public static CcharaBox Instance
	{
		get{ return _charaBox; }
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize()
	{
		if(_charaBox == null)
		{
			_charaBox = new CcharaBox();
			_charaBox.Create();
		}
	}
			
	/// <summary>
	/// 終了
	/// </summary>
	public static void Terminate()
	{
		if(_charaBox != null)
		{
			_charaBox.Destroy();
			_charaBox = null;
		}
	}
	
	/// <summary>
	/// 生成処理
	/// </summary>
	public override void Create()
	{
		base.Create();
	}
			
	/// <summary>
	/// パラメータ追加
	/// </summary>
	/// <param name="param"></param>
	/// <param name="uniqueID"></param>
	public override void AddParam(CcharaParam param,long uniqueID)
    {
		// The unique counter is bumped once per call, before the base stores the entry, whatever
		// the base then does with it.
		_uniqueCount++;
		base.AddParam(param,uniqueID);
	}
	
	/// <summary>
	/// ボックス内にあるキャラのUniqueIDチェック
	/// </summary>
	/// <param name="charaID"></param>
	/// <returns>0:いない、他:いるUniqID</returns>
	public long CheckChara(int charaID)
	{
		// Scans keys in dictionary enumeration order and returns the first key whose param has the
		// given charaID, or 0 when none matches.
		long ret = 0;
		//----
		foreach(long key in _dic.Keys)
		{
			CcharaParam param = GetParam(key);
			if(charaID == param.charaID)
			{
				ret = key;
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// ソートの比較処理関数.
	/// ソートする条件を追加していく.
	/// </summary>
	protected override int CompareSort(CcharaParam param1, CcharaParam param2,int sortType)
    {
		int ret = 0;
		//----
		eSort type = (eSort)sortType;
		switch(type)
		{
		// Orders by uniqueID, not charaID. Any other sortType logs and leaves ret at 0, so those
		// pairs compare equal.
		case eSort.id:
			ret = param1.uniqueID.CompareTo(param2.uniqueID);
			break;
		default:
			Debug.Log("CcharaBox.CompareSort() ソートの種類が不正");
			break;
		}
		
		if(ret == 0)
		{		
		}
        return ret;
	}
}
