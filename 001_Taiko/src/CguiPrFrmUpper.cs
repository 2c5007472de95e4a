/*
 * Upper frame of the present list: a title sprite and three tabs (money, item, other).
 * SetSelectIdx marks exactly the chosen tab as selected. `_selectIdx` starts at -1 in Init, so the
 * first call always repaints. SetPresent picks the title sprite, and SetUpdateIcon toggles the
 * update mark on one tab.
 */
using UnityEngine;

public class CguiPrFrmUpper : CguiMenuBase
{
	private int		_selectIdx;						//!< 選択インデックス.

	// 定数.
	public enum eBtnIdx {
		money		= eChild.money,
		item		= eChild.item,
		other		= eChild.other,
		num,
	};

	// 所有ボタンenum.
	private enum eChild {
		/// <summary>
		/// The tabs occupy children 0 to 2. tabNum = endTab − beginTab = 3, and num equals endTab.
		/// </summary>
		beginTab	= 0,
		money		= beginTab,
		item,
		other,
		endTab,
		tabNum		= endTab - beginTab,
		num			= endTab,
	}
	private enum eLayer {
		title,
	}
	private enum eSprite {
		present,
		rireki,
	}

	public CguiPrFrmUpper(){}

	/*================================================================================*/
	/*! public.        */
	// プレゼントフラグの設定.
	public void SetPresent( bool present )
	{
		// Defaults to the history sprite and uses the present sprite only when `present` is true.
		Sprite spr = _changeSprite[(int)eSprite.rireki];
		if ( present ) { spr = _changeSprite[(int)eSprite.present]; }

		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.title ), spr );
	}
	// 選択インデックスの設定.
	public void SetSelectIdx( int idx )
	{
		// Repeating the current index does nothing. Init's -1 makes sure the first real index
		// passes.
		if ( _selectIdx == idx ) { return; }
		_selectIdx = idx;

		for( int i=0; i<(int)(eChild.tabNum); i++ ) {
			CguiPrBtnTab tabObj = _childInfo[i].gui as CguiPrBtnTab;
			// Children that are not tabs are skipped rather than cast-failed.
			if ( tabObj == null ) { continue; }

			bool select = false;
			if ( i == _selectIdx ) { select = true; }
			tabObj.SetSelect( select );
		}
	}
	// update表示有無の設定.
	public void SetUpdateIcon( int idx, bool enable )
	{
		// Indices outside 0 to 2 are ignored.
		if ( idx < 0 || idx >= (int)eChild.tabNum ) { return; }

		CguiPrBtnTab tabObj = _childInfo[idx].gui as CguiPrBtnTab;
		tabObj.SetUpdateIcon( enable );
	}

	/*================================================================================*/
	//! override.
	// 開く.
	public override void Open( float time = 0.0f )
	{
		base.Open( time );
	}
	// 初期設定.
	protected override void Init()
	{
		base.Init();
		_selectIdx = -1;
	}
	// 初期設定.
	protected override void Begin()
	{
		base.Begin();
		CguiPrBtnTab tabObj = _childInfo[(int)eChild.money].gui as CguiPrBtnTab;
		tabObj.SetTabType( CguiPrBtnTab.eTabType.money );
		tabObj = _childInfo[(int)eChild.item].gui as CguiPrBtnTab;
		tabObj.SetTabType( CguiPrBtnTab.eTabType.item );
		tabObj = _childInfo[(int)eChild.other].gui as CguiPrBtnTab;
		tabObj.SetTabType( CguiPrBtnTab.eTabType.other );
	}
}
