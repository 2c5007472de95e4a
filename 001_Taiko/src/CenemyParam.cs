/// <summary>
/// One enemy (boss) as the player has met it.
/// </summary>
public class CenemyParam
{
	private long _uniqueID;
	private int _downCount;

	public long uniqueID
	{
		get { return _uniqueID; }
		set { _uniqueID = value; }
	}

	/// <summary>
	/// 撃破数: how many times the player has beaten it.
	/// </summary>
	public int downCount
	{
		get { return _downCount; }
		set { _downCount = value; }
	}
}
