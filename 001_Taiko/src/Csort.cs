/// <summary>
/// The sort and filter window over a box. It works on a copy of the screen's choices
/// (CsortState) and writes them back on OK. GUIs: 0 the panel (CguiChangeSprite; fonts 0 the
/// hit count, 1 the sort key), 1 OK, 2 cancel, 3 the next sort key, 4 the next element filter.
/// </summary>
public class Csort : CcoverBase
{
	/// <summary>
	/// What the window offers.
	/// </summary>
	public enum eType
	{
		sort,
	}

	private enum eGui
	{
		panel,
		ok,
		cancel,
		sortKey,
		element,
	}

	private CsortParam _param;
	private eType _windowType;
	private bool[] _ele = new bool[ 0 ];
	private bool[] _abi = new bool[ 0 ];
	private int _sortNo;
	private bool _filterUpdate;
	private bool _change;

	/// <summary>
	/// The element filter being chosen (0: every element).
	/// </summary>
	public bool[] eleFlags
	{
		get { return _ele; }
	}

	/// <summary>
	/// The ability filter being chosen (0: every ability).
	/// </summary>
	public bool[] abiFlags
	{
		get { return _abi; }
	}

	/// <summary>
	/// The screen whose choices the window edits.
	/// </summary>
	public void SetType( CsortState.eType type )
	{
		_param = CsortState.GetParam( type );
	}

	public void SetWindowType( eType type )
	{
		_windowType = type;
	}

	/// <summary>
	/// How many of all the box's entries the chosen filter lets through.
	/// </summary>
	public void SetHitNum( int hit, int all )
	{
		Panel().SetText( 0, hit + "/" + all );
	}

	/// <summary>
	/// True once after the filter being chosen has changed.
	/// </summary>
	public bool GetFilterUpdate()
	{
		bool update = _filterUpdate;
		_filterUpdate = false;
		return update;
	}

	/// <summary>
	/// Whether the window closed with OK on choices other than before.
	/// </summary>
	public bool IsChange()
	{
		return _change;
	}

	public override void Open()
	{
		_ele = (bool[])_param.filterEleTable.Clone();
		_abi = (bool[])_param.filterAbiTable.Clone();
		_sortNo = _param.sortNo;
		_change = false;
		_filterUpdate = false;
		ShowSortKey();
		base.Open();
	}

	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.ok ) ){
			return;
		}
		if( IsPush( eGui.ok ) ){
			_change = _sortNo != _param.sortNo || !Same( _ele, _param.filterEleTable ) || !Same( _abi, _param.filterAbiTable );
			_param.filterEleTable = _ele;
			_param.filterAbiTable = _abi;
			_param.sortNo = _sortNo;
			Close();
		}else if( IsPush( eGui.cancel ) ){
			Close();
		}else if( IsPush( eGui.sortKey ) ){
			_sortNo = ( _sortNo + 1 ) % _param.sortTable.Length;
			ShowSortKey();
		}else if( IsPush( eGui.element ) ){
			// Every element, then each element alone in turn.
			int now = System.Array.IndexOf( _ele, true );
			for( int i = 0; i < _ele.Length; i++ ){
				_ele[ i ] = i == ( now + 1 ) % _ele.Length;
			}
			_filterUpdate = true;
		}
	}

	private bool IsPush( eGui gui )
	{
		return _stateMgr[ 0 ].GetGui( (int)gui ).GetButtonCtrl().IsPush();
	}

	private void ShowSortKey()
	{
		Panel().SetText( 1, _param.sortTable[ _sortNo ].ToString() );
	}

	private CguiChangeSprite Panel()
	{
		return _stateMgr[ 0 ].GetGui( (int)eGui.panel ) as CguiChangeSprite;
	}

	private static bool Same( bool[] a, bool[] b )
	{
		if( a.Length != b.Length ){
			return false;
		}
		for( int i = 0; i < a.Length; i++ ){
			if( a[ i ] != b[ i ] ){
				return false;
			}
		}
		return true;
	}
}
