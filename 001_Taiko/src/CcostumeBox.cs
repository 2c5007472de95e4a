/*
 * Keeps the shared list of costume parameters as one static instance, created by Initialize and
 * dropped by Terminate. It offers a lookup by costume master ID and sorting by unique ID.
 */
using UnityEngine;


/// <summary>コスチューム一覧</summary>
/// <remarks>
/// コスチューム情報の一覧です
/// </remarks>
public class CcostumeBox : CsortBox< CcostumeParam >
{
	public enum eSort
	{
		non = -1,
			
		id,
	}

	private static CcostumeBox	_costumeBox;


	public static CcostumeBox Instance
	{
		get{ return _costumeBox; }
	}
	/// <summary>初期化</summary>
	/// <remarks>
	/// 最初に行ってください
	/// </remarks>
	public static void Initialize()
	{
		// Repeat calls keep the existing instance; Instance is null until this runs and again
		// after Terminate.
		if( _costumeBox == null ){
			_costumeBox = new CcostumeBox();
			_costumeBox.Create();
		}
	}
	/// <summary>終了</summary>
	/// <remarks>
	/// 最後に行ってください
	/// </remarks>
	public static void Terminate()
	{
		if( _costumeBox != null ){
			_costumeBox.Destroy();
			_costumeBox = null;
		}
	}

	public override void Create()
	{
		base.Create();
	}

	public override void AddParam( CcostumeParam param, long uniqueID )
	{
		base.AddParam( param, uniqueID );
	}

	/// <summary>検索</summary>
	/// <remarks>検索です</remarks>
	public long CheckCostume( int costumeID )
	{
		long uniqueID = 0;

		CcostumeParam param;
		// A linear scan that returns the unique ID of the first entry whose costume ID matches, or
		// 0 when none matches.
		foreach( long key in _dic.Keys ){
			param = GetParam( key );
			if( costumeID == param.costumeID ){
				uniqueID = key;
				break;
			}
		}
		return uniqueID;
	}

	protected override int CompareSort( CcostumeParam param1, CcostumeParam param2, int sortType )
	{
		int	compare = 0;

		eSort	sort = (eSort)sortType;
			
		// Only eSort.id is handled; any other sort type leaves compare at 0, so those entries
		// count as equal.
		switch( sort ){
		case eSort.id:
			compare = param1.uniqueID.CompareTo( param2.uniqueID );
			break;
			
		}
			
		return compare;
	}

}
