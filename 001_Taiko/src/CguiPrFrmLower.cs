/*
 * Lower frame of the present list: a page counter, left and right arrows, and bulk, end and
 * history buttons. SetPageIdx writes the counter text and stores the page pair, and UpdateArrow
 * derives arrow visibility and enablement from that pair. SetHistory stores a flag that
 * UpdateDispBtn uses to hide and disable the bulk and history buttons. Open reapplies both
 * updates, so state set before the frame opens is still shown.
 */
using UnityEngine;

public class CguiPrFrmLower : CguiMenuBase
{
	private int		_now;							//!< 現在のページ数.
	private int		_max;							//!< 総ページ数.
	private bool	_history;						//!< 履歷表示.

	// 定数.
	public enum eBtnIdx {
		arrow_r		= eChild.arrow_r,
		arrow_l		= eChild.arrow_l,
		bulk		= eChild.bulk,
		end			= eChild.end,
		histroy		= eChild.histroy,
		num,
	};

	// 所有ボタンenum.
	private enum eChild {
		arrow_r,
		arrow_l,
		bulk,
		end,
		histroy,
		num,
	}
	private enum eFont {
		page,
		num,
	}
	private enum eEndBtnSprite {
		end,
		bulk,
		histroy,
		num,
	}
	private enum eEndBtnLayer {
		btn,
		num,
	}

	public CguiPrFrmLower(){}

	/*================================================================================*/
	/*! public.        */
	// 履歷状態の設定.
	public void SetHistory( bool history )
	{
		_history = history;
		UpdateDispBtn();
	}
	// ページインデックスの設定.
	public void SetPageIdx( int now, int max )
	{
		// For now 2 and max 5, the text is "2", then master text 14, then "5".
		string str = now.ToString() + Cserver.GetMasterTextText( 14 ) + max.ToString();
		SetFontText( (int)eFont.page, str );
		_now = now;
		_max = max;
		UpdateArrow();
	}

	/*================================================================================*/
	/*! protected.       */
	// 矢印の表示更新.
	private void UpdateArrow()
	{
		bool left = true;
		bool right = true;
		bool hideL = false;
		bool hideR = false;
		// Traces: now 1, max 3 hides and disables the left arrow only; now 3, max 3 hides the
		// right arrow only; now 1, max 1 hides both arrows.
		if ( _now == 1 && _max == 1 ) {
			hideL = true;
			hideR = true;
			left  = false;
			right = false;
		}
		if ( _now == 1 ) {
			hideL = true;
			left = false;
		}
		if ( _now == _max ) {
			hideR = true;
			right = false;
		}

		CbuttonCtrl btnCtrl;
		btnCtrl = _childInfo[(int)eChild.arrow_l].gui.GetButtonCtrl();
		// A child can return no button control, so enabling is skipped in that case while hiding
		// still happens.
		if (btnCtrl != null) { btnCtrl.SetBtnEnable( left ); }
		btnCtrl = _childInfo[(int)eChild.arrow_r].gui.GetButtonCtrl();
		if (btnCtrl != null) { btnCtrl.SetBtnEnable( right ); }

		_childInfo[(int)eChild.arrow_l].gui.Hide( hideL );
		_childInfo[(int)eChild.arrow_r].gui.Hide( hideR );
	}
	// 文言セット.
	private void SetFontText( int idx, string str )
	{
		CfontObject fontObj = _fontCtrl.GetFontObject(idx);
		fontObj.SetText( str );
	}
	// 履歷状態における、ボタンの表示更新.
	private void UpdateDispBtn()
	{
		_childInfo[(int)eChild.bulk].gui.Hide( _history );
		_childInfo[(int)eChild.histroy].gui.Hide( _history );

		// While history is on, bulk and history are both hidden and unpressable. The end button is
		// untouched.
		_menuCtrl.SetBtnEnable( (int)eBtnIdx.bulk, !_history );
		_menuCtrl.SetBtnEnable( (int)eBtnIdx.histroy, !_history );
	}

	/*================================================================================*/
	//! override.
	// 開く.
	public override void Open( float time = 0.0f )
	{
		base.Open( time );
		UpdateArrow();
		UpdateDispBtn();
	}
	// 初期設定.
	protected override void Begin()
	{
		base.Begin();

		CguiChangeSprite	cg = _childInfo[(int)eChild.bulk].gui as CguiChangeSprite;
		// All three buttons share the `btn` layer and differ only in the sprite chosen for their
		// role.
		cg.SetSprite( (int)eEndBtnLayer.btn, (int)eEndBtnSprite.bulk );
		cg = _childInfo[(int)eChild.end].gui as CguiChangeSprite;
		cg.SetSprite( (int)eEndBtnLayer.btn, (int)eEndBtnSprite.end );
		cg = _childInfo[(int)eChild.histroy].gui as CguiChangeSprite;
		cg.SetSprite( (int)eEndBtnLayer.btn, (int)eEndBtnSprite.histroy );

		CfontObject fontObj = _fontCtrl.GetFontObject((int)eFont.page);
		fontObj.SetFontSize( 16 );
		fontObj.SetColor( Color.white );
		fontObj.SetAnchor( eFontAnchor.mc );
		fontObj.SetAlignByGeometry( false );
	}
};
