/// <summary>
/// One item the player holds.
/// </summary>
public class CitemParam
{
	private long _itemID;
	private int _count;

	/// <summary>
	/// ItemMasterData id.
	/// </summary>
	public long itemID
	{
		get { return _itemID; }
		set { _itemID = value; }
	}

	/// <summary>
	/// 所持数
	/// </summary>
	public int count
	{
		get { return _count; }
		set { _count = value; }
	}
}
