using UnityEngine;

/// <summary>
/// 敵ボックス: the enemies the player has met, by enemy ID.
/// </summary>
public class CenemyBox : CsortBox<CenemyParam>
{
	public enum eSort
	{
		non = -1,
		id,
	}

	/// <summary>
	/// Single shared box; null until Initialize runs and again after Terminate.
	/// </summary>
	private static CenemyBox _enemyBox;

	public static CenemyBox Instance
	{
		get { return _enemyBox; }
	}

	/// <summary>
	/// 初期化: repeated calls keep the box and its contents.
	/// </summary>
	public static void Initialize()
	{
		if (_enemyBox == null) {
			_enemyBox = new CenemyBox();
			_enemyBox.Create();
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	public static void Terminate()
	{
		if (_enemyBox != null) {
			_enemyBox.Destroy();
			_enemyBox = null;
		}
	}

	/// <summary>
	/// ソートの比較処理関数
	/// </summary>
	protected override int CompareSort(CenemyParam param1, CenemyParam param2, int sortType)
	{
		int ret = 0;
		switch ((eSort)sortType) {
		case eSort.id:
			ret = param1.uniqueID.CompareTo(param2.uniqueID);
			break;
		default:
			Debug.Log("CenemyBox.CompareSort() ソートの種類が不正");
			break;
		}
		return ret;
	}
}
