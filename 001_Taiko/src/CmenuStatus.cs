using elrinex.entity;
using elrinex.response;

/// <summary>
/// The menu screens' selections that one screen leaves for the next.
/// </summary>
public class CmenuStatus
{
	private static long _selectGodBoxUniqueID;
	private static int _selectDeckGodIdx;
	private static int _selectSlotNo;
	private static CcharaParam _selectHelperCp;
	private static eFlowList _nextFlow = eFlowList.non;
	private static int _ikesuTopId;
	private static int _ikesuType;
	private static int _telopVersion;
	private static OptionData _option = new OptionData();
	private static HomeResponse _homeResponse;

	/// <summary>
	/// Unique ID of the character picked in a box; 0 for none.
	/// </summary>
	public static long SelectGodBoxUniqueID
	{
		get { return _selectGodBoxUniqueID; }
		set { _selectGodBoxUniqueID = value; }
	}

	/// <summary>
	/// Deck slot being edited.
	/// </summary>
	public static int SelectDeckGodIdx
	{
		get { return _selectDeckGodIdx; }
		set { _selectDeckGodIdx = value; }
	}

	/// <summary>
	/// Orb slot of the picked character being set.
	/// </summary>
	public static int SelectSlotNo
	{
		get { return _selectSlotNo; }
		set { _selectSlotNo = value; }
	}

	/// <summary>
	/// Helper student chosen for play; null for none.
	/// </summary>
	public static CcharaParam SelectHelperCp
	{
		get { return _selectHelperCp; }
		set { _selectHelperCp = value; }
	}

	/// <summary>
	/// Flow waiting for a pick from a box; non when the box is only for viewing.
	/// </summary>
	public static eFlowList NextFlow
	{
		get { return _nextFlow; }
		set { _nextFlow = value; }
	}

	/// <summary>
	/// AreaTopMasterData id of the special page last opened.
	/// </summary>
	public static int ikesuTopId
	{
		get { return _ikesuTopId; }
		set { _ikesuTopId = value; }
	}

	/// <summary>
	/// Type of the area button last picked.
	/// </summary>
	public static int ikesuType
	{
		get { return _ikesuType; }
		set { _ikesuType = value; }
	}

	/// <summary>
	/// Version of the telops last shown, sent with each telop request.
	/// </summary>
	public static int telopVersion
	{
		get { return _telopVersion; }
		set { _telopVersion = value; }
	}

	/// <summary>
	/// The player's option settings.
	/// </summary>
	public static OptionData option
	{
		get { return _option; }
		set { _option = value; }
	}

	/// <summary>
	/// The last home answer (campaigns).
	/// </summary>
	public static HomeResponse homeResponse
	{
		get { return _homeResponse; }
		set { _homeResponse = value; }
	}
}
