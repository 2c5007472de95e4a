using System.Collections.Generic;

/// <summary>
/// A box of params: a dictionary by unique ID, plus the list that screens walk by position.
/// AddParam appends to the list, so positions follow the order of adding until Sort (or a
/// subclass) rebuilds the list.
/// </summary>
public abstract class CsortBox<T> where T : class
{
	/// <summary>
	/// Every param by its unique ID.
	/// </summary>
	protected Dictionary<long, T> _dic;

	/// <summary>
	/// The params in display order; GetParam(int) reads it by position.
	/// </summary>
	protected List<T> _sort;

	/// <summary>
	/// Counts the adds of the subclasses that keep count.
	/// </summary>
	protected long _uniqueCount;

	/// <summary>
	/// 生成処理
	/// </summary>
	public virtual void Create()
	{
		_dic = new Dictionary<long, T>();
		_sort = new List<T>();
		_uniqueCount = 0;
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	public virtual void Destroy()
	{
		Clear();
	}

	/// <summary>
	/// Empties the box, before it is filled again from a server answer.
	/// </summary>
	public void Clear()
	{
		_dic.Clear();
		_sort.Clear();
	}

	/// <summary>
	/// パラメータ追加. A param under an ID already held replaces the old one in its place.
	/// </summary>
	public virtual void AddParam(T param, long uniqueID)
	{
		T old;
		if (_dic.TryGetValue(uniqueID, out old)) {
			int idx = _sort.IndexOf(old);
			if (idx >= 0) {
				_sort[idx] = param;
			} else {
				_sort.Add(param);
			}
		} else {
			_sort.Add(param);
		}
		_dic[uniqueID] = param;
	}

	/// <summary>
	/// パラメータ取得 by unique ID; null when the box has none under it.
	/// </summary>
	public T GetParam(long uniqueID)
	{
		T param;
		_dic.TryGetValue(uniqueID, out param);
		return param;
	}

	/// <summary>
	/// パラメータ取得 by position in the sorted list; null outside it.
	/// </summary>
	public T GetParam(int index)
	{
		if (index < 0 || index >= _sort.Count) {
			return null;
		}
		return _sort[index];
	}

	/// <summary>
	/// Number of params in the box.
	/// </summary>
	public int GetParamCount()
	{
		return _dic.Count;
	}

	/// <summary>
	/// ソート: rebuilds the list from every param, ordered by CompareSort with sortType.
	/// </summary>
	public void Sort(int sortType, eSortOrder order)
	{
		_sort.Clear();
		_sort.AddRange(_dic.Values);
		if (order == eSortOrder.descending) {
			_sort.Sort((param1, param2) => { return CompareSort(param2, param1, sortType); });
		} else {
			_sort.Sort((param1, param2) => { return CompareSort(param1, param2, sortType); });
		}
	}

	/// <summary>
	/// ソートの比較処理関数: below zero when param1 goes first in ascending order.
	/// </summary>
	protected abstract int CompareSort(T param1, T param2, int sortType);
}
