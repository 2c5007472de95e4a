/// <summary>
/// The sort window's choices for one screen: the filters and the chosen sort key.
/// </summary>
public class CsortParam
{
	/// <summary>
	/// Element filter by element ID; entry 0 means every element.
	/// </summary>
	public bool[] filterEleTable;

	/// <summary>
	/// Ability filter by kind (rui) ID; entry 0 means no ability filter.
	/// </summary>
	public bool[] filterAbiTable;

	/// <summary>
	/// The sort keys offered (CcommonDefine.SORT_*), in the window's order.
	/// </summary>
	public int[] sortTable;

	/// <summary>
	/// Index into sortTable of the chosen key.
	/// </summary>
	public int sortNo;
}
