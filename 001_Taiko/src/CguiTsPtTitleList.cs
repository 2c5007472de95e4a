/*
 * A scrolling list of title boards, with an upper tab frame, a lower page frame and a scroll bar,
 * built on CguiScrollBase. Init rebuilds the child array as scroll bar, upper, lower, then the
 * item child six times, and sets up a vertical scroll of one column and six rows. InitSetObjectNum
 * enables only as many item buttons as there are entries and raises a setting flag, which Run
 * consumes on its next pass. The per-row setters add the first item child index to the caller's
 * slot index. The push queries return -1 when nothing was pressed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CguiTsPtTitleList : CguiScrollBase
{
	public int GetItemPushIdx()
	{
		int result = -1;
		// Loops over the visible item slots. The first one whose button reaches the fix state
		// returns its slot index plus GetOfsBtnIdx of the current Offset, which turns it into an
		// entry index.
		for (int i = 0; i < this.m_endScrChildIdx - this.m_startScrChildIdx + 1; i++)
		{
			CbuttonCtrl buttonCtrl = this._childInfo[i + this.m_startScrChildIdx].gui.GetButtonCtrl();
			if (buttonCtrl != null)
			{
				if (buttonCtrl.ChangeButtonState(eButtonState.fix))
				{
					result = i + base.GetOfsBtnIdx(this.Offset);
					break;
				}
			}
		}
		return result;
	}

	public int GetTabPushIdx()
	{
		int result = -1;
		// Returns the upper frame's pushed tab index, or -1 when that frame has no menu control.
		CmenuCtrl menuCtrl = this._childInfo[(int)eChild.upper].gui.GetMenuCtrl();
		if (menuCtrl != null)
		{
			result = menuCtrl.GetPushBtn();
		}
		return result;
	}

	public int GetLowerPushIdx()
	{
		int result = -1;
		CmenuCtrl menuCtrl = this._childInfo[(int)eChild.lower].gui.GetMenuCtrl();
		if (menuCtrl != null)
		{
			result = menuCtrl.GetPushBtn();
		}
		return result;
	}

	public void SetTitleInfo(int idx, string name, string termsText, bool use)
	{
		// idx is a visible slot from 0 to 5. Adding m_startScrChildIdx (3) maps it to children 3
		// to 8.
		CguiTsBoard titleBoard = this._childInfo[idx + this.m_startScrChildIdx].gui as CguiTsBoard;
		titleBoard.SetTitleData(name, termsText);
		titleBoard.SetUse(use);
	}

	public void ChangeUse(int idx, bool use)
	{
		CguiTsBoard titleBoard = this._childInfo[idx + this.m_startScrChildIdx].gui as CguiTsBoard;
		titleBoard.ChangeUse(use);
	}

	public void SetTitleSprite(int idx, Sprite icon, Sprite board)
	{
		CguiTsBoard titleBoard = this._childInfo[idx + this.m_startScrChildIdx].gui as CguiTsBoard;
		titleBoard.SetTitleSprite(icon, board);
	}

	public void SetSelectTab(int idx)
	{
		CguiTsFrmUpper upper = this._childInfo[(int)eChild.upper].gui as CguiTsFrmUpper;
		upper.SetSelectIdx(idx);
	}

	public void SetUpdateIcon(int idx, bool enable)
	{
		CguiTsFrmUpper upper = this._childInfo[(int)eChild.upper].gui as CguiTsFrmUpper;
		upper.SetUpdateIcon(idx, enable);
	}

	public void SetPageIdx(int now, int max)
	{
		CguiTsFrmLower lower = this._childInfo[(int)eChild.lower].gui as CguiTsFrmLower;
		lower.SetPageIdx(now, max);
	}

	public void SetBarLength(int length)
	{
		CguiScrollBarBase scrollBar = this._childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		scrollBar.SetScrollBarSize(length);
	}

	public override void InitSetObjectNum(int num)
	{
		base.InitSetObjectNum(num);
		this.CreateArray(num);
		// Offset is reset to 0, so each new entry count starts scrolled to the top.
		this.Offset = 0f;
	}

	protected void CreateArray(int num)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.nonItem);
		for (int i = 0; i < this.m_endScrChildIdx - this.m_startScrChildIdx + 1; i++)
		{
			CbuttonCtrl buttonCtrl = this._childInfo[i + this.m_startScrChildIdx].gui.GetButtonCtrl();
			// Example: with num 4, slots 0 to 3 are enabled and slots 4 and 5 are disabled.
			if (i < num)
			{
				buttonCtrl.SetBtnEnable(true);
			}
			else
			{
				buttonCtrl.SetBtnEnable(false);
			}
		}
		// The no-items text shows only while ObjNum is 0.
		fontObject.Hide(this.ObjNum != 0);
		// Run sees this flag on its next pass and calls UpdateSetInfo.
		this._updateFlg |= (int)eUpdateFlg.setting;
	}

	protected override void UpdateMenuIdx()
	{
		int ofsBtnIdx = base.GetOfsBtnIdx(this.Offset);
		if (this.ObjNum == 0)
		{
			return;
		}
		for (int i = 0; i < cBtnNum; i++)
		{
			int itemIdx = ofsBtnIdx + i;
			if (itemIdx >= 0)
			{
				if (itemIdx >= this.ObjNum)
				{
					break;
				}
			}
		}
	}

	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		int idx = childIdx - this.m_startScrChildIdx;
		int dispNum = this.m_dispObjColumn * this.m_dispObjRow;
		int column = this.m_dispObjColumn;
		// rate is how many rows the child sits below its starting position. Example: a top-row
		// child at rate 0.25 gets alpha 0.75. Children at index dispNum or beyond take alpha equal
		// to rate, and the rows in between keep their colour.
		float rate = (ofsVec.y - this.m_initObjPos.y) / this.m_objSize.y;
		float alpha = 1f;
		if (idx < column)
		{
			alpha = 1f - rate;
			this._childInfo[idx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, alpha));
		}
		else if (dispNum <= idx)
		{
			alpha = rate;
			this._childInfo[idx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, alpha));
		}
	}

	protected override void UpdateChildDisp(int childIdx, bool isDisp)
	{
		base.UpdateChildDisp(childIdx, isDisp);
		if (isDisp)
		{
			// A child that becomes visible is opened with time 0.
			this._childInfo[childIdx].gui.Open(0f);
		}
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		// The window is always sized for six rows, whatever the entry count.
		this.SetupWindowScale(6);
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.nonItem);
		fontObject.Hide(this.ObjNum != 0);
	}

	private void SetupWindowScale(int num)
	{
		Vector3 ofsInfo = Vector3.zero;
		int dispNum = num;
		// Example: num 6 gives a bar length of 780 and an offset of 5 * 130 / 2 + 10 = 335. The
		// info layer gets 325, the upper frame gets +335 and the lower frame gets -335.
		if (dispNum > cDispNum)
		{
			dispNum = cDispNum;
		}
		this.SetBarLength(dispNum * 130);
		ofsInfo.y = (dispNum - 1) * cInfoY / 2f + 10f;
		ofsInfo.y -= 10f;
		this._ae.SetLayerPosition(this.ConvLayerIdx((int)eLayer.info), ofsInfo);
		ofsInfo.y += 10f;
		this._childInfo[(int)eChild.upper].gui.SetPositionXY(ofsInfo);
		this._childInfo[(int)eChild.lower].gui.SetPositionXY(-ofsInfo);
		float scale = 0f;
		Vector3 localScale = Vector3.one;
		// Each frame layer's y scale stretches its scaled base height by twice the offset.
		// Example: a scaled height of 100 with an offset of 335 gives (100 + 670) / 100 = 7.7.
		scale = this._ae.GetLayer(this.ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * cCenterScale;
		scale = (scale + ofsInfo.y * 2f) / scale;
		localScale.y = scale;
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.c), localScale);
		scale = this._ae.GetLayer(this.ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * cSideScale;
		scale = (scale + ofsInfo.y * 2f) / scale;
		localScale.y = scale;
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.l), localScale);
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.r), localScale);
	}

	protected override void Init()
	{
		// The child array is rebuilt before base.Init, so the base sees the scroll bar, upper and
		// lower frames at 0 to 2 and the item child added six times at 3 to 8.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();
		list.Add(this._childInfo[(int)eChild.scrbar]);
		list.Add(this._childInfo[(int)eChild.upper]);
		list.Add(this._childInfo[(int)eChild.lower]);
		for (int i = 0; i < cDispNum; i++)
		{
			list.Add(this._childInfo[(int)eChild.item]);
		}
		base.SetChildInfoArray(list.ToArray());
		base.Init();
		this.m_objScrType = CguiScrollBase.eScrollType.vertical;
		this.m_dispObjColumn = 1;
		this.m_dispObjRow = 6;
		this.m_startScrChildIdx = (int)eChild.item;
		// 8 is the last of the six item entries (3 + 6 - 1).
		this.m_endScrChildIdx = 8;
		this.m_duplicateChild = true;
		this.m_objSize = new Vector2(512f, cInfoY);
		this.m_scrStartDragOfsX = 10;
		this.m_scrStartDragOfsY = 10;
		this.m_startSetBtn = 0;
		base.SetScrollBar(this._childInfo[(int)eChild.scrbar].gui);
	}

	protected override void Begin()
	{
		base.Begin();
		CguiScrollBarBase scrollBar = this._childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		scrollBar.SetScrollType(false);
	}

	protected override void Run()
	{
		base.Run();
		// Each flag is cleared before its handler runs, so a handler that raises the flag again
		// schedules one more pass.
		if ((this._updateFlg & (int)eUpdateFlg.setting) != 0)
		{
			this._updateFlg &= ~(int)eUpdateFlg.setting;
			this.UpdateSetInfo();
		}
		if ((this._updateFlg & (int)eUpdateFlg.info) != 0)
		{
			this._updateFlg &= ~(int)eUpdateFlg.info;
			this.UpdateMenuIdx();
		}
	}

	private const int cDispNum = 6;

	private const int cBtnNum = 6;

	private const float cInfoY = 130f;

	private const float cCenterScale = 3.03f;

	private const float cSideScale = 2.23f;

	private int _updateFlg;

	private enum eChild
	{
		scrbar,
		upper,
		lower,
		item
	}

	private enum eFont
	{
		nonItem,
		num
	}

	private enum eLayer
	{
		l,
		r,
		c,
		info
	}

	/// <summary>
	/// Bit flags, with info as 1 and setting as 2.
	/// </summary>
	private enum eUpdateFlg
	{
		info = 1,
		setting
	}
}
