/// <summary>
/// One player's row of an event ranking: the player, their place and points, and the god and
/// character they lead with.
/// </summary>
public class CrankingData
{
	/// <summary>Player name.</summary>
	public string name;
	/// <summary>Player rank.</summary>
	public int rank;
	/// <summary>Place in the ranking.</summary>
	public int ranking;
	/// <summary>Event points.</summary>
	public long point;
	/// <summary>The leading god.</summary>
	public CgodParam gp;
	/// <summary>Kind master ids of the god's kinds.</summary>
	public long[] rui;
	/// <summary>The leading character.</summary>
	public CcharaParam cp;
}
