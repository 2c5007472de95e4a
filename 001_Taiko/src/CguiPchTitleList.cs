/*
 * Wraps a single CguiPchPtTitleList child and forwards press queries, the scroll pad, the item
 * count and page numbers to it unchanged, casting the child on each call.
 */
using UnityEngine;

// 共通化.
public class CguiPchTitleList : CguiAe {
	//プレゼントの子供達.
	private enum eChild {
		present,
		num,
	}

	public int GetItemPushIdx(){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		return gui.GetItemPushIdx();
	}

	// 押されたタブを取得する.
	public int GetTabPushIdx(){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		return gui.GetTabPushIdx();
	}

	// 押されたタブを取得する.
	public int GetLowerPushIdx(){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		return gui.GetLowerPushIdx();
	}


	//プレゼント要素.(もらえる数分与える.)
	public void SetScrollPad(CbuttonCtrl ctrl){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		gui.SetScrollPad(ctrl);
	}

	// プレゼント要素.初期化時に表示数を外から設定する.
	public void InitSetItemNum(int num){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		// This also resets the list's scroll offset to the top.
		gui.InitSetObjectNum(num);
	}

	public void SetPageIdx(int now, int max){
		CguiPchPtTitleList gui = (CguiPchPtTitleList)_childInfo[(int)eChild.present].gui;
		gui.SetPageIdx(now, max);
	}
}
