using UnityEngine;

/// <summary>
/// Thin wrapper that passes every call on to the title list panel in child 0.
/// </summary>
public class CguiTsTitleList : CguiAe
{
	/// <summary>
	/// Returns -1 when no board is pressed.
	/// </summary>
	public int GetItemPushIdx()
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		return cguiTsPtTitleList.GetItemPushIdx();
	}

	public int GetTabPushIdx()
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		return cguiTsPtTitleList.GetTabPushIdx();
	}

	public int GetLowerPushIdx()
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		return cguiTsPtTitleList.GetLowerPushIdx();
	}

	public void SetScrollPad(CbuttonCtrl ctrl)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetScrollPad(ctrl);
	}

	/// <summary>
	/// Must be called before SetTitleInfo, since it sets which board slots are enabled and resets
	/// the scroll to the top.
	/// </summary>
	public void InitSetItemNum(int num)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.InitSetObjectNum(num);
	}

	/// <summary>
	/// index is a visible board slot from 0 to 5, passed through unchanged.
	/// </summary>
	public void SetTitleInfo(int index, string name, string termsText, bool use)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetTitleInfo(index, name, termsText, use);
	}

	public void ChangeUse(int index, bool use)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.ChangeUse(index, use);
	}

	public void SetTitleSprite(int index, Sprite icon, Sprite board)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetTitleSprite(index, icon, board);
	}

	/// <summary>
	/// Selecting the current tab again does nothing in the tab frame.
	/// </summary>
	public void SetSelectTab(int idx)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetSelectTab(idx);
	}

	public void SetUpdateIcon(int idx, bool enable)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetUpdateIcon(idx, enable);
	}

	/// <summary>
	/// Pages count from 1; a single page hides both arrows.
	/// </summary>
	public void SetPageIdx(int now, int max)
	{
		CguiTsPtTitleList cguiTsPtTitleList = this._childInfo[0].gui as CguiTsPtTitleList;
		cguiTsPtTitleList.SetPageIdx(now, max);
	}

	private enum eChild
	{
		present,
		num
	}
}
