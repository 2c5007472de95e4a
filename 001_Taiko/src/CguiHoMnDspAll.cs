using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of menu rows: child 0 is the scroll bar, child 1 the row button, copied once for
/// each row on show. Each row shows its title on its font 0; a pushed row reports its list index.
/// </summary>
public class CguiHoMnDspAll : CguiScrollBase
{
	private const int	cDispNum = 5;					//!< 表示行数.
	private const float	cRowY = 110.0f;					//!< 行の高さ.

	private string[]	_dispInfo = new string[ 0 ];	//!< 行の表示文字列.

	private enum eChild
	{
		scrBar,
		btn,
	}

	/// <summary>
	/// The list index of the row pushed this frame, or -1.
	/// </summary>
	public int GetPushBtn()
	{
		return _menuCtrl.GetPushBtn();
	}

	/// <summary>
	/// Sets a row's title and shows it if the row is on show.
	/// </summary>
	public void SetDispInfo( int idx, string title )
	{
		if( idx < 0 || idx >= _dispInfo.Length ){
			return;
		}
		_dispInfo[ idx ] = title;
		UpdateMenuIdx();
	}

	public override void InitSetObjectNum( int num )
	{
		base.InitSetObjectNum( num );
		_dispInfo = new string[ num ];
		Offset = 0f;
		UpdateSetInfo();
		UpdateMenuIdx();
	}

	/// <summary>
	/// Gives each row on show the title of the entry under it, and registers its button under that
	/// entry's index.
	/// </summary>
	protected override void UpdateMenuIdx()
	{
		int top = GetOfsBtnIdx( Offset );
		for( int i=0; i<=m_endScrChildIdx - m_startScrChildIdx; i++ ){
			CguiObject row = _childInfo[ m_startScrChildIdx + i ].gui;
			int idx = top + i;
			bool disp = idx >= 0 && idx < _dispInfo.Length;
			_menuCtrl.SetBtnInfo( i, row.GetButtonCtrl(), disp ? idx : -1 );
			CguiChangeSprite btn = row as CguiChangeSprite;
			if( disp && btn != null ){
				btn.SetText( 0, _dispInfo[ idx ] != null ? _dispInfo[ idx ] : string.Empty );
			}
		}
	}

	protected override void Init()
	{
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();
		list.Add( _childInfo[(int)eChild.scrBar] );
		for( int i=0; i<cDispNum + 1; i++ ){
			list.Add( _childInfo[(int)eChild.btn] );
		}
		SetChildInfoArray( list.ToArray() );
		base.Init();
		m_objScrType = eScrollType.vertical;
		m_dispObjColumn = 1;
		m_dispObjRow = cDispNum;
		m_startScrChildIdx = (int)eChild.btn;
		m_endScrChildIdx = m_startScrChildIdx + cDispNum;
		m_duplicateChild = true;
		m_objSize = new Vector2( 512f, cRowY );
		m_initObjPos = new Vector3( 0f, cRowY * 2f, 0f );
		m_scrStartDragOfsY = 10;
		SetScrollBar( _childInfo[(int)eChild.scrBar].gui );
		_menuCtrl.InitSetBtnNum( cDispNum + 1 );
	}
}
