/*
 * An outer wrapper that forwards every call to its single child, a CguiTsPtTitleList, so screens
 * can reach the list without touching it directly. Push queries pass back the child's values,
 * including -1 when nothing was pressed. Index arguments pass through unchanged as visible slot
 * numbers. The child is cast with as and used directly, so it must be of that type.
 */
using UnityEngine;

public class CguiTsTitleList : CguiAe
{
	public int GetItemPushIdx()
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		return titleList.GetItemPushIdx();
	}

	public int GetTabPushIdx()
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		return titleList.GetTabPushIdx();
	}

	public int GetLowerPushIdx()
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		return titleList.GetLowerPushIdx();
	}

	public void SetScrollPad(CbuttonCtrl ctrl)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetScrollPad(ctrl);
	}

	/// <summary>
	/// Resets the list to num entries and scrolls it back to the top.
	/// </summary>
	public void InitSetItemNum(int num)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.InitSetObjectNum(num);
	}

	public void SetTitleInfo(int index, string name, string termsText, bool use)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetTitleInfo(index, name, termsText, use);
	}

	public void ChangeUse(int index, bool use)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.ChangeUse(index, use);
	}

	public void SetTitleSprite(int index, Sprite icon, Sprite board)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetTitleSprite(index, icon, board);
	}

	public void SetSelectTab(int idx)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetSelectTab(idx);
	}

	public void SetUpdateIcon(int idx, bool enable)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetUpdateIcon(idx, enable);
	}

	public void SetPageIdx(int now, int max)
	{
		CguiTsPtTitleList titleList = this._childInfo[(int)eChild.present].gui as CguiTsPtTitleList;
		titleList.SetPageIdx(now, max);
	}

	private enum eChild
	{
		present,
		num
	}
}
