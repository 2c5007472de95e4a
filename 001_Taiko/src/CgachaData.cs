using elrinex.entity;

/// <summary>
/// A gacha on sale as the gacha screens show it: its buttons, items, box state and resources.
/// </summary>
public class CgachaData
{
	/// <summary>
	/// Kind of gacha.
	/// </summary>
	public enum eGachaType
	{
		normal,
		box,
	}

	private long _id;
	private eGachaType _gachaType = eGachaType.normal;
	private CgachaBtn[] _btnData = new CgachaBtn[ 0 ];
	private int _btnNum;
	private long[] _itemID;
	private int _boxNum;
	private int _boxNumMax;
	private bool _resetView;
	private int _resetPlayNum;
	private int _fileId;
	private int _animRes;
	private int _urlId;
	private bool _lineup;

	public long id					{ get { return _id; } set { _id = value; } }
	public eGachaType gachaType		{ get { return _gachaType; } set { _gachaType = value; } }
	public CgachaBtn[] btnData		{ get { return _btnData; } set { _btnData = value; } }
	public int btnNum				{ get { return _btnNum; } set { _btnNum = value; } }
	/// <summary>Items the gacha is paid with (ItemMasterData ids), shown in its windows.</summary>
	public long[] itemID			{ get { return _itemID; } set { _itemID = value; } }
	/// <summary>Draws left in the box.</summary>
	public int boxNum				{ get { return _boxNum; } set { _boxNum = value; } }
	public int boxNumMax			{ get { return _boxNumMax; } set { _boxNumMax = value; } }
	/// <summary>The box can be reset.</summary>
	public bool resetView			{ get { return _resetView; } set { _resetView = value; } }
	/// <summary>Resets left; negative for unlimited.</summary>
	public int resetPlayNum			{ get { return _resetPlayNum; } set { _resetPlayNum = value; } }
	/// <summary>File id of the gacha's banner prefab (holds a CgachaRes).</summary>
	public int fileId				{ get { return _fileId; } set { _fileId = value; } }
	/// <summary>Resource id of the draw animation.</summary>
	public int animRes				{ get { return _animRes; } set { _animRes = value; } }
	/// <summary>Url master id of the gacha's summary page; 0 for none.</summary>
	public int urlId				{ get { return _urlId; } set { _urlId = value; } }
	/// <summary>The gacha has a line-up list to show.</summary>
	public bool lineup				{ get { return _lineup; } set { _lineup = value; } }

	/// <summary>
	/// Reads one gacha on sale.
	/// </summary>
	public void CreateGachaData( GachaRecieveData data )
	{
		GachaMasterData master = data.gachaMasterData;

		_id = master.id;
		_btnData = CgachaBtn.CreateGachaBtnData( data );
		_btnNum = _btnData.Length;
		_itemID = ( master.useItemId != 0 ) ? new long[]{ master.useItemId } : null;
		_fileId = master.fileId;
		_animRes = master.animResId;
		_urlId = master.urlId;
		_lineup = true;
		_gachaType = eGachaType.normal;
	}

	/// <summary>
	/// Whether a gacha on sale is shown: it has a master row with at least one button.
	/// </summary>
	public static bool CheckView( GachaRecieveData data )
	{
		return data != null && data.gachaMasterData != null && data.gachaMasterData.itemNum != null && data.gachaMasterData.itemNum.Length > 0;
	}

	/// <summary>
	/// Whether the menu marks the gacha: one of its buttons draws for nothing.
	/// </summary>
	public static bool CheckMenuMark( CgachaData gacha )
	{
		for( int i = 0; i < gacha.btnNum; i++ ){
			if( gacha.btnData[ i ].type == Cgacha.ePayType.free || gacha.btnData[ i ].cost == 0 ){
				return true;
			}
		}
		return false;
	}
}
