/// <summary>
/// What a menu entry opens. An area top's type (AreaTopMasterData.type) is one of these.
/// </summary>
public enum eMenuType
{
	/// <summary>
	/// An event area that is open now: its summon goes to the event flow.
	/// </summary>
	IKESU_EVENT_OPEN_ON = 3,
}
