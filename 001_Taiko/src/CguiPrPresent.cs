/*
 * Thin wrapper around its single child, a CguiPrPtPresent. Every public method fetches child 0,
 * casts it, and forwards the call unchanged, so behaviour such as input indices and deferred
 * redraws comes from that child. Input getters return -1 when nothing was pushed.
 */
using UnityEngine;

public class CguiPrPresent : CguiAe
{
	// 定数.
	private enum eChild {
		present,
		num,
	}

	public CguiPrPresent(){}

	/*================================================================================*/
	/*! public.        */
	// ボタン入力Index取得.
	public int GetItemPushIdx()
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		return present.GetItemPushIdx();
	}
	// タブボタン入力Index取得.
	public int GetTabPushIdx()
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		return present.GetTabPushIdx();
	}
	// 下ボタン入力Index取得.
	public int GetLowerPushIdx()
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		return present.GetLowerPushIdx();
	}
	// スクロールパッド設定.
	public void SetScrollPad( CbuttonCtrl ctrl )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetScrollPad( ctrl );
	}
	// 件数を指定.
	public void InitSetItemNum( int num )
	{
		// Reallocates the item storage and scrolls back to the top. Call this before the per-item
		// setters, which ignore any index outside the new count.
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.InitSetObjectNum( num );
	}
	// アイテムID設定.
	public void SetItemSprite( int index, long masterId, Sprite icon )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetItemSprite( index, masterId, icon );
	}
	// サブアイコン設定.
	public void SetItemSubSprite( int index, Sprite icon )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetSubSprite( index, icon );
	}
	// rui設定.
	public void SetItemRuiIcon(int index, Sprite[] ruiIcon)
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetRuiIcon( index, ruiIcon );
	}
	// 履歷設定.
	public void SetHistory( bool history )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetHistory( history );
	}
	// アイテム情報の設定.
	public void SetItemInfo(
		int		index,
		CguiCoIcnAll.eIconType	type,
		int		num,
		int		lv,
		int		starNum,
		string	item,
		string	name,
		string	day,
		string	time )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetItemInfo( index, type, num, lv, starNum, item, name, day, time );
	}
	// 選択タブの設定.
	public void SetSelectTab( int idx )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetSelectTab( idx );
	}
	// アップデートアイコンの有無設定.
	public void SetUpdateIcon( int idx, bool enable )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetUpdateIcon( idx, enable );
	}
	// ページカウントの設定.
	public void SetPageIdx( int now, int max )
	{
		CguiPrPtPresent present = _childInfo[(int)eChild.present].gui as CguiPrPtPresent;
		present.SetPageIdx( now, max );
	}
}
