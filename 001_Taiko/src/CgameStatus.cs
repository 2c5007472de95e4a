/// <summary>
/// The game's selections that screens hand to each other.
/// </summary>
public class CgameStatus
{
	private static int _deckNo;

	/// <summary>
	/// デッキ番号: the deck chosen for editing and play (index into CdeckStatus).
	/// </summary>
	public static int deckNo
	{
		get { return _deckNo; }
		set { _deckNo = value; }
	}
}
