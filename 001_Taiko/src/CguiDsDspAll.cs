using UnityEngine;

/// <summary>
/// The deck edit's deck list: one deck on show at a time, picked with the left and right pads or a
/// flick on the scroll pad. Fonts: 0 the deck name, 1 the deck number, 2 the main-deck mark,
/// 3 the deck's points, 4-6 the characters' names, 7-9 the gods' names. Buttons (_btn, through the
/// CmenuCtrl): 0-2 the characters, 3-5 the gods, 6 the name, 7 main, 8 detail. Each deck keeps
/// its slots' sprites until they are set again.
/// </summary>
public class CguiDsDspAll : CguiChangeSprite
{
	/// <summary>
	/// What the list is shown for.
	/// </summary>
	public enum eDspType
	{
		edit,
	}

	private enum eFont
	{
		name,
		no,
		main,
		point,
		chara,
		god = chara + cUnitNum,
	}

	private enum eBtn
	{
		chara,
		god = chara + cUnitNum,
		name = god + cUnitNum,
		main,
		detail,
		num,
	}

	private const int			cUnitNum = 3;				//!< 表示するユニット数.

	[SerializeField]
	private CbuttonCtrl[]		_btn = null;

	private eDspType			_dspType = eDspType.edit;
	private CbuttonCtrl			_scrollPad = null;
	private CbuttonCtrl[]		_lrPad = null;
	private bool				_touchLock = false;
	private bool				_hidePoint = false;
	private int					_selectIdx = 0;
	private int					_mainIdx = -1;

	private string[]			_deckName = new string[ 0 ];
	private int[]				_deckPoint = new int[ 0 ];
	private string[,]			_charaName = new string[ 0, cUnitNum ];
	private string[,]			_godName = new string[ 0, cUnitNum ];
	private Sprite[,]			_charaTex = new Sprite[ 0, cUnitNum ];
	private Sprite[,]			_godTex = new Sprite[ 0, cUnitNum ];
	private Sprite[,]			_charaElement = new Sprite[ 0, cUnitNum ];
	private Sprite[,]			_godElement = new Sprite[ 0, cUnitNum ];
	private Sprite[,]			_atkMain = new Sprite[ 0, cUnitNum ];
	private Sprite[,]			_atkSub = new Sprite[ 0, cUnitNum ];
	private Sprite[,][]			_rui = new Sprite[ 0, cUnitNum ][];

	public void SetDspType( eDspType type )
	{
		_dspType = type;
	}

	/// <summary>
	/// The pad whose flick turns the list.
	/// </summary>
	public void SetScrollPad( CbuttonCtrl scrollPad )
	{
		_scrollPad = scrollPad;
	}

	/// <summary>
	/// The pads that turn the list by one: 0 back, 1 forward.
	/// </summary>
	public void SetLRPad( CbuttonCtrl[] lrPad )
	{
		_lrPad = lrPad;
	}

	/// <summary>
	/// Holds the list still.
	/// </summary>
	public void SetTouchLock( bool touchLock )
	{
		_touchLock = touchLock;
	}

	/// <summary>
	/// Hides the detail button.
	/// </summary>
	public void SetHideDetail( bool hide )
	{
		if( _btn != null && _btn.Length > (int)eBtn.detail && _btn[ (int)eBtn.detail ] != null ){
			_btn[ (int)eBtn.detail ].gameObject.SetActive( !hide );
		}
	}

	/// <summary>
	/// Hides the decks' points.
	/// </summary>
	public void SetHidePoint( bool hide )
	{
		_hidePoint = hide;
		Refresh();
	}

	/// <summary>
	/// The deck on show first.
	/// </summary>
	public void SetStartDeckIdx( int idx )
	{
		_selectIdx = idx;
		Refresh();
	}

	/// <summary>
	/// The deck on show.
	/// </summary>
	public int GetSelectIdx()
	{
		return _selectIdx;
	}

	/// <summary>
	/// Sets the number of decks in the list; every slot starts empty.
	/// </summary>
	public void SetDeckNum( int num )
	{
		_deckName = new string[ num ];
		_deckPoint = new int[ num ];
		_charaName = new string[ num, cUnitNum ];
		_godName = new string[ num, cUnitNum ];
		_charaTex = new Sprite[ num, cUnitNum ];
		_godTex = new Sprite[ num, cUnitNum ];
		_charaElement = new Sprite[ num, cUnitNum ];
		_godElement = new Sprite[ num, cUnitNum ];
		_atkMain = new Sprite[ num, cUnitNum ];
		_atkSub = new Sprite[ num, cUnitNum ];
		_rui = new Sprite[ num, cUnitNum ][];
		Refresh();
	}

	/// <summary>
	/// A deck's name, points and its units' names.
	/// </summary>
	public void SetDeckInfo( int deckIdx, string name, int point, string[] charaName, string[] godName )
	{
		if( !IsIn( deckIdx, 0 ) ){
			return;
		}
		_deckName[ deckIdx ] = name;
		_deckPoint[ deckIdx ] = point;
		for( int i=0; i<cUnitNum; i++ ){
			_charaName[ deckIdx, i ] = i < charaName.Length ? charaName[ i ] : null;
			_godName[ deckIdx, i ] = i < godName.Length ? godName[ i ] : null;
		}
		Refresh();
	}

	/// <summary>
	/// The name of the deck on show.
	/// </summary>
	public void SetSelectDeckName( string name )
	{
		if( IsIn( _selectIdx, 0 ) ){
			_deckName[ _selectIdx ] = name;
		}
		Refresh();
	}

	/// <summary>
	/// The main deck, marked when on show.
	/// </summary>
	public void SetDeckMain( int mainIdx )
	{
		_mainIdx = mainIdx;
		Refresh();
	}

	public void SetDeckCharaTex( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_charaTex[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetDeckGodTex( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_godTex[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetCharaElementSpr( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_charaElement[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetGodElementSpr( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_godElement[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetAtkMainIcon( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_atkMain[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetAtkSubIcon( int deckIdx, int unitIdx, Sprite sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_atkSub[ deckIdx, unitIdx ] = sprite;
		}
	}

	public void SetGodRuiIcon( int deckIdx, int unitIdx, Sprite[] sprite )
	{
		if( IsIn( deckIdx, unitIdx ) ){
			_rui[ deckIdx, unitIdx ] = sprite;
		}
	}

	/// <summary>
	/// Whether a slot has no character (chara) or god icon yet.
	/// </summary>
	public bool IsEmptyIcon( int deckIdx, int unitIdx, bool chara )
	{
		return IsIn( deckIdx, unitIdx ) && ( chara ? _charaTex[ deckIdx, unitIdx ] : _godTex[ deckIdx, unitIdx ] ) == null;
	}

	public bool IsEmptyElement( int deckIdx, int unitIdx, bool chara )
	{
		return IsIn( deckIdx, unitIdx ) && ( chara ? _charaElement[ deckIdx, unitIdx ] : _godElement[ deckIdx, unitIdx ] ) == null;
	}

	public bool IsEmptyMainAtk( int deckIdx, int unitIdx )
	{
		return IsIn( deckIdx, unitIdx ) && _atkMain[ deckIdx, unitIdx ] == null;
	}

	public bool IsEmptySubAtk( int deckIdx, int unitIdx )
	{
		return IsIn( deckIdx, unitIdx ) && _atkSub[ deckIdx, unitIdx ] == null;
	}

	public bool IsEmptyRui( int deckIdx, int unitIdx )
	{
		return IsIn( deckIdx, unitIdx ) && _rui[ deckIdx, unitIdx ] == null;
	}

	/// <summary>
	/// The character slot pushed this frame, or -1.
	/// </summary>
	public int GetPushChara()
	{
		return InRange( _menuCtrl.GetPushBtn(), eBtn.chara );
	}

	/// <summary>
	/// The character slot long pressed this frame, or -1.
	/// </summary>
	public int GetPressChara()
	{
		return InRange( _menuCtrl.GetLongPressBtn(), eBtn.chara );
	}

	public int GetPushGod()
	{
		return InRange( _menuCtrl.GetPushBtn(), eBtn.god );
	}

	public int GetPressGod()
	{
		return InRange( _menuCtrl.GetLongPressBtn(), eBtn.god );
	}

	public void ClearPressCharaBtn()
	{
		ClearBtn( eBtn.chara );
	}

	public void ClearPressGodBtn()
	{
		ClearBtn( eBtn.god );
	}

	public bool IsPushNameBtn()
	{
		return _menuCtrl.GetPushBtn() == (int)eBtn.name;
	}

	public bool IsPushMain()
	{
		return _menuCtrl.GetPushBtn() == (int)eBtn.main;
	}

	public bool IsPushDetailBtn()
	{
		return _menuCtrl.GetPushBtn() == (int)eBtn.detail;
	}

	/// <summary>
	/// Hands the deck list's buttons the input gate too.
	/// </summary>
	public override void SetEventSystem( mt.ui.CmtUIEventSystem eventSystem )
	{
		base.SetEventSystem( eventSystem );
		for( int i=0; _btn != null && i<_btn.Length; i++ ){
			if( _btn[ i ] != null ){
				_btn[ i ].SetEventSystem( eventSystem );
			}
		}
	}

	protected override void Init()
	{
		base.Init();
		_menuCtrl.InitSetBtnNum( (int)eBtn.num );
		for( int i=0; _btn != null && i<_btn.Length && i<(int)eBtn.num; i++ ){
			_menuCtrl.SetBtnInfo( i, _btn[ i ], i );
		}
	}

	/// <summary>
	/// Turns the list with the pads and the flick, unless held still.
	/// </summary>
	protected override void Run()
	{
		base.Run();
		if( _touchLock || _deckName.Length == 0 ){
			return;
		}
		int move = 0;
		if( _lrPad != null && _lrPad.Length >= 2 ){
			if( _lrPad[ 0 ] != null && _lrPad[ 0 ].IsPush() ){
				move = -1;
			} else if( _lrPad[ 1 ] != null && _lrPad[ 1 ].IsPush() ){
				move = 1;
			}
		}
		if( move == 0 && _scrollPad != null && _scrollPad.IsPush() && _scrollPad.GetDir().x != 0f ){
			move = _scrollPad.GetDir().x < 0f ? 1 : -1;
		}
		if( move != 0 ){
			_selectIdx = ( _selectIdx + move + _deckName.Length ) % _deckName.Length;
			Refresh();
		}
	}

	private bool IsIn( int deckIdx, int unitIdx )
	{
		return deckIdx >= 0 && deckIdx < _deckName.Length && unitIdx >= 0 && unitIdx < cUnitNum;
	}

	private static int InRange( int id, eBtn first )
	{
		return ( id >= (int)first && id < (int)first + cUnitNum ) ? id - (int)first : -1;
	}

	private void ClearBtn( eBtn first )
	{
		for( int i=0; _btn != null && i<cUnitNum && (int)first + i < _btn.Length; i++ ){
			if( _btn[ (int)first + i ] != null ){
				_btn[ (int)first + i ].Clear();
			}
		}
	}

	/// <summary>
	/// Shows the deck on show on the fonts.
	/// </summary>
	private void Refresh()
	{
		if( _fontCtrl == null ){
			return;
		}
		if( !IsIn( _selectIdx, 0 ) ){
			for( int i=0; i<=(int)eFont.god + cUnitNum - 1; i++ ){
				SetText( i, string.Empty );
			}
			return;
		}
		SetText( (int)eFont.name, _deckName[ _selectIdx ] != null ? _deckName[ _selectIdx ] : string.Empty );
		SetText( (int)eFont.no, ( _selectIdx + 1 ) + "/" + _deckName.Length );
		SetText( (int)eFont.main, _selectIdx == _mainIdx ? "MAIN" : string.Empty );
		SetText( (int)eFont.point, _hidePoint ? string.Empty : "HP " + _deckPoint[ _selectIdx ] );
		for( int i=0; i<cUnitNum; i++ ){
			SetText( (int)eFont.chara + i, _charaName[ _selectIdx, i ] != null ? _charaName[ _selectIdx, i ] : string.Empty );
			SetText( (int)eFont.god + i, _godName[ _selectIdx, i ] != null ? _godName[ _selectIdx, i ] : string.Empty );
		}
	}
}
