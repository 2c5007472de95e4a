using UnityEngine;

/// <summary>
/// The gacha screen's carousel: a window per slot on show (the selected gacha in the middle, its
/// neighbours beside it), the arrows that turn it, the buy buttons and the buttons above it.
/// Children: 0 left arrow, 1 right arrow (the menu's buttons 0 and 1), 2 the buy buttons
/// (CguiGacBtnList), 3 the buttons above (CguiGacOtherBtnList), then the windows (CguiGacList).
/// Layers: 0 the selected gacha's banner, 1 the icon of an item payment.
/// </summary>
public class CguiGacMenu : CguiMenuBase
{
	private enum eChild
	{
		arrowLeft,
		arrowRight,
		btnList,
		otherBtnList,
		list,
	}

	private enum eLayer
	{
		banner,
		icon,
	}

	private int			_gachaNum;
	private int			_itemNum;
	private int			_scrIdx;
	private bool		_updateFlag;
	private CbuttonCtrl	_pad;
	private Sprite[]	_banner = new Sprite[ 0 ];

	/// <summary>
	/// Makes room for the banners of the gachas.
	/// </summary>
	public void SetGachaNum( int num )
	{
		_gachaNum = num;
		_banner = new Sprite[ num ];
	}

	/// <summary>
	/// Sets how many gachas the carousel turns through.
	/// </summary>
	public void SetItemNum( int num )
	{
		_itemNum = num;
		if( _scrIdx >= num ){
			SetScrOfs( 0 );
		}
	}

	/// <summary>
	/// Turns the carousel to a gacha.
	/// </summary>
	public void SetScrOfs( int idx )
	{
		_scrIdx = idx;
		_updateFlag = true;
		ShowBanner();
	}

	/// <summary>
	/// The pad whose flick turns the carousel.
	/// </summary>
	public void SetPad( CbuttonCtrl pad )
	{
		_pad = pad;
	}

	/// <summary>
	/// Shows or hides the arrows.
	/// </summary>
	public void SetArrowView( bool view )
	{
		_childInfo[ (int)eChild.arrowLeft ].gui.Hide( !view );
		_childInfo[ (int)eChild.arrowRight ].gui.Hide( !view );
		_menuCtrl.SetBtnEnable( (int)eChild.arrowLeft, view );
		_menuCtrl.SetBtnEnable( (int)eChild.arrowRight, view );
	}

	/// <summary>
	/// The arrow pushed this frame (0 left, 1 right), or -1.
	/// </summary>
	public int GetPushBtn()
	{
		return _menuCtrl.GetPushBtn();
	}

	/// <summary>
	/// The buy button pushed this frame (CguiGacBtnList.eBtn), or -1.
	/// </summary>
	public int GetPushPlayBtn()
	{
		return _childInfo[ (int)eChild.btnList ].gui.GetMenuCtrl().GetPushBtn();
	}

	/// <summary>
	/// The button above the carousel pushed this frame (CguiGacOtherBtnList.eBtn), or -1.
	/// </summary>
	public int GetPushTop()
	{
		return _childInfo[ (int)eChild.otherBtnList ].gui.GetMenuCtrl().GetPushBtn();
	}

	/// <summary>
	/// The carousel turns at once (its art has no frames), so it is never between two gachas.
	/// </summary>
	public bool IsScroll()
	{
		return false;
	}

	/// <summary>
	/// Turns the carousel by one gacha, to the previous one (left) or the next, round the ends.
	/// </summary>
	public void MoveScroll( bool left )
	{
		if( _itemNum <= 0 ){
			return;
		}
		SetScrOfs( ( _scrIdx + ( left ? -1 : 1 ) + _itemNum ) % _itemNum );
	}

	/// <summary>
	/// The gacha in the middle.
	/// </summary>
	public int GetScrIdx()
	{
		return _scrIdx;
	}

	/// <summary>
	/// Whether the carousel came to another gacha since the last call.
	/// </summary>
	public bool GetUpdataFlag()
	{
		bool updated = _updateFlag;
		_updateFlag = false;
		return updated;
	}

	/// <summary>
	/// Windows on show.
	/// </summary>
	public int GetViewMax()
	{
		return _childInfo.Length - (int)eChild.list;
	}

	/// <summary>
	/// The window of a slot (0 left, 1 middle, 2 right).
	/// </summary>
	public CguiGacList GetListClass( int slot )
	{
		return _childInfo[ (int)eChild.list + slot ].gui as CguiGacList;
	}

	/// <summary>
	/// Shows how many buy buttons the gacha has.
	/// </summary>
	public void SetupBtnNum( int num )
	{
		( _childInfo[ (int)eChild.btnList ].gui as CguiGacBtnList ).SetupBtnNum( num );
	}

	/// <summary>
	/// Shows one buy button.
	/// </summary>
	public void SetupBtnView( CguiGacBtnList.eBtn btn, int lotCnt, Cgacha.ePayType type, long itemID, Sprite icon, long cost, int publicity, bool soldOut )
	{
		( _childInfo[ (int)eChild.btnList ].gui as CguiGacBtnList ).SetupBtnView( btn, lotCnt, type, itemID, icon, cost, publicity, soldOut );
	}

	/// <summary>
	/// Shows the icon of an item payment; null hides it.
	/// </summary>
	public void SetIconTex( Sprite icon )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.icon ), icon );
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.icon ), icon != null );
	}

	/// <summary>
	/// Keeps a gacha's banner art, shown while it is in the middle.
	/// </summary>
	public void SetGachaRes( int idx, CgachaRes res )
	{
		if( idx < 0 || idx >= _banner.Length || res == null ){
			return;
		}
		_banner[ idx ] = res.banner;
		ShowBanner();
	}

	private void ShowBanner()
	{
		if( _scrIdx >= 0 && _scrIdx < _banner.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.banner ), _banner[ _scrIdx ] );
		}
	}

	protected override void Run()
	{
		base.Run();

		// A flick on the pad turns the carousel the way it went.
		if( _pad != null && _pad.IsPush() && _pad.GetPow() > 0f && !Mathf.Approximately( _pad.GetDir().x, 0f ) ){
			MoveScroll( _pad.GetDir().x > 0f );
		}
	}
}
