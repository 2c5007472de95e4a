/*
 * Shows a 5 by 5 scrolling grid of item icons backed by _godInfo. Forty duplicated item children
 * are recycled as the grid scrolls, and list indices wrap modulo ObjNum. InitSetObjectNum
 * allocates _godInfo, so it must run before SetItemInfo, SetItemIcon or SetTypeIcon. Other methods
 * do not redraw right away; they set bits in _updateFlg, and Run applies them once per frame. The
 * sprite bit redraws icons through UpdateMenuIdx. The btnEnable bit sets each child's button from
 * the scroll state, EnableBtn, alpha and visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CguiItemBox : CguiScrollBase
{
	protected struct sItemInfo
	{
		public Sprite tex;

		public int type;

		public int quantity;

		public string name;

		public string explain;

		public int itemID;

		public int orderNo;

		public long uniqueId;
	}

	/// <summary>
	/// Order of the children as authored. ChildSetting remaps them into the eChild layout.
	/// </summary>
	private enum eChildOrigin
	{
		change,
		arrowUp,
		arrowLow,
		item,
		scrollBar,
		num
	}

	/// <summary>
	/// Items occupy indices 3 to 42, which is 40 slots. endItem and change share index 43, and num
	/// (44) is the array length.
	/// </summary>
	private enum eChild
	{
		arrowUp,
		arrowLow,
		scrollBar,
		beginItem,
		endItem = 43,
		itemNum = 40,
		change = 43,
		num = 44
	}

	/// <summary>
	/// Bit flags stored in _updateFlg: btnEnable is 1 and sprite is 2.
	/// </summary>
	private enum eFlg
	{
		btnEnable = 1,
		sprite
	}

	private const int c_dispItemNum = 40;

	protected int _dispItemNum;

	protected CguiItemBox.sItemInfo[] _godInfo;

	private bool _preIsScroll;

	private bool _enableBtn;

	/// <summary>
	/// One flag per item child, true only while that child's alpha is at least 1.
	/// </summary>
	private bool[] _alphaEnableBtn;

	private int _updateFlg;

	private int _longPress;

	private int _category;

	/// <summary>
	/// Scrolls to the top, then redraws the icons for the first rows.
	/// </summary>
	public void UpdateBox()
	{
		this.Offset = 0f;
		this.UpdateSetInfo();
		this.UpdateMenuIdx();
	}

	public void SetCategory(int category)
	{
		this._category = category;
	}

	public void SetPrevFlow(eFlowList prevFlow)
	{
	}

	public int GetDispInfoStartIdx()
	{
		return base.GetOfsBtnIdx(this.Offset);
	}

	/// <summary>
	/// Adds the scroll offset to the pushed button index, so button 7 at an offset of 10 gives 17.
	/// A result of -1 is passed through unchanged.
	/// </summary>
	public int GetPushBoxIdx()
	{
		int idx = this._menuCtrl.GetPushBtn();
		if (idx != -1)
		{
			idx += base.GetOfsBtnIdx(this.Offset);
		}
		return idx;
	}

	public int GetPressBoxIdx()
	{
		int idx = this._menuCtrl.GetLongPressBtn();
		if (idx != -1)
		{
			idx += base.GetOfsBtnIdx(this.Offset);
		}
		return idx;
	}

	public string GetName(int idx)
	{
		return this._godInfo[idx].name;
	}

	public string GetExplain(int idx)
	{
		return this._godInfo[idx].explain;
	}

	public long GetId(int idx)
	{
		return (long)this._godInfo[idx].itemID;
	}

	public long GetUniqueId(int idx)
	{
		return this._godInfo[idx].uniqueId;
	}

	/// <summary>
	/// Only sort 0 reorders the items, ascending by orderNo. Any other value rebuilds the same
	/// order. List.Sort is not stable, so items with equal orderNo may swap.
	/// </summary>
	public void BoxSort(int sort = 0)
	{
		List<CguiItemBox.sItemInfo> consignForSortingBox = new List<CguiItemBox.sItemInfo>();
		consignForSortingBox.AddRange(this._godInfo);
		if (sort == 0)
		{
			consignForSortingBox.Sort((CguiItemBox.sItemInfo a, CguiItemBox.sItemInfo b) => a.orderNo - b.orderNo);
		}
		this._godInfo = consignForSortingBox.ToArray();
	}

	/// <summary>
	/// Requests a button refresh only when the state changes. Disabling also clears the menu
	/// controller's buttons at once.
	/// </summary>
	public void EnableBtn(bool enable)
	{
		if (this._enableBtn != enable)
		{
			this._enableBtn = enable;
			this._updateFlg |= (int)eFlg.btnEnable;
		}
		if (!enable)
		{
			this._menuCtrl.ClearBtnAll();
		}
	}

	public void SetItemIcon(int index, Sprite sp)
	{
        // Indices outside 0 to ObjNum - 1 are ignored here and in the other setters.
        if (index < 0 || index >= this.ObjNum)
        {
            return;
        }
		// Only a different sprite sets the sprite bit, which makes Run call UpdateMenuIdx.
		if (this._godInfo[index].tex != sp)
		{
			this._updateFlg |= (int)eFlg.sprite;
		}
		this._godInfo[index].tex = sp;
	}

	public void SetTypeIcon(int index, int type)
	{
        if (index < 0 || index >= this.ObjNum)
        {
            return;
        }
		this._godInfo[index].type = type;
	}

	/// <summary>
	/// Sets no update bit, so the change shows at the next UpdateMenuIdx.
	/// </summary>
	public void SetItemInfo(int index, int num, string name, string explain, int itemID = 0, int orderNo = 0, long uniqueId = 0L)
	{
        if (index < 0 || index >= this.ObjNum)
        {
            return;
        }
		this._godInfo[index].quantity = num;
		this._godInfo[index].name = name;
		this._godInfo[index].explain = explain;
		this._godInfo[index].itemID = itemID;
		this._godInfo[index].orderNo = orderNo;
		this._godInfo[index].uniqueId = uniqueId;
	}

	public override void InitSetObjectNum(int num)
	{
		base.InitSetObjectNum(num);
		// Replaces the info array, discarding earlier entries.
		this._godInfo = new CguiItemBox.sItemInfo[num];
	}

	private void UpdateArrow()
	{
	}

	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		// 75 / 125 = 0.6. With 25 visible slots, slots 0 to 4 fade by 1 - rt, and slots 5 to 24
		// keep a = 1 without being recoloured. Slots 25 to 29, 30 to 34 and 35 and up use the
		// three lower branches. For example, rt = 0.4 gives 1.0, 0.5 and -0.1.
		float alphaBias = 75f / this.m_objSize.y;
		int bodyIdx = childIdx - this.m_startScrChildIdx;
        int dispObjNum = this.m_dispObjColumn * this.m_dispObjRow;
		int dispDuplicate = this.m_dispObjColumn;
		float rt = ofsVec.y / this.m_objSize.y;
		float a = 1f;
		if (bodyIdx < dispDuplicate)
		{
			a = 1f - rt;
			this._childInfo[bodyIdx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (dispObjNum + this.m_dispObjColumn + this.m_dispObjColumn <= bodyIdx)
		{
			a = 0.5f * (rt - alphaBias);
			this._childInfo[bodyIdx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (dispObjNum + this.m_dispObjColumn <= bodyIdx)
		{
			a = 0.5f * (rt + alphaBias);
			this._childInfo[bodyIdx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (dispObjNum <= bodyIdx)
		{
			a = 0.5f * (rt + alphaBias) + 0.5f;
			this._childInfo[bodyIdx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		// A child whose alpha crosses the value 1 in either direction triggers a button refresh.
		if (this._alphaEnableBtn[childIdx - this.m_startScrChildIdx] != (a >= 1f))
		{
			this._alphaEnableBtn[childIdx - this.m_startScrChildIdx] = (a >= 1f);
			this._updateFlg |= (int)eFlg.btnEnable;
		}
	}

	/// <summary>
	/// Any change in a child's visibility also requires a button refresh.
	/// </summary>
	protected override void UpdateChildDisp(int childIdx, bool isDisp)
	{
		base.UpdateChildDisp(childIdx, isDisp);
		this._updateFlg |= (int)eFlg.btnEnable;
	}

	protected override void UpdateMenuIdx()
	{
		if (this.ObjNum <= 0)
		{
			return;
		}
		// Indices are wrapped into 0 to ObjNum - 1. With ObjNum 12, -3 becomes 9, -12 becomes 0,
		// and 14 becomes 2.
		int ofsBtnIdx = base.GetOfsBtnIdx(this.Offset);
		CguiCoItemSet itemSet = this._childInfo[(int)eChild.beginItem + (this.m_startSetBtn * this.m_dispObjColumn + 1)].gui as CguiCoItemSet;
		for (int i = 0; i < this._dispItemNum; i++)
		{
			int idx = ofsBtnIdx + i;
			if (idx < 0)
			{
				idx %= this.ObjNum;
				if (idx != 0)
				{
					idx += this.ObjNum;
				}
			}
			else if (idx >= this.ObjNum)
			{
				idx %= this.ObjNum;
			}
			itemSet = (this._childInfo[(int)eChild.beginItem + i].gui as CguiCoItemSet);
			// Only visible children are redrawn.
			if (itemSet != null && itemSet.GetAe().Visible)
			{
				// Category 2 draws icons as gift and 4 as gem; every other value draws them as
				// mat.
				switch (this._category)
				{
				case 2:
					itemSet.SetItem(this._godInfo[idx].tex, this._godInfo[idx].itemID, eItemCategory.gift);
					break;
				case 4:
					itemSet.SetItem(this._godInfo[idx].tex, this._godInfo[idx].itemID, eItemCategory.gem);
					break;
				default:
					itemSet.SetItem(this._godInfo[idx].tex, this._godInfo[idx].itemID, eItemCategory.mat);
					break;
				}
				itemSet.SetType(this._godInfo[idx].type);
				itemSet.SetValue(this._godInfo[idx].quantity);
			}
		}
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		// Hides both arrows and the change child and disables its buttons, then requests a button
		// refresh.
		this._childInfo[(int)eChild.arrowUp].gui.Hide(true);
		this._childInfo[(int)eChild.arrowLow].gui.Hide(true);
		this.UpdateArrow();
		this._updateFlg |= (int)eFlg.btnEnable;
		this._childInfo[(int)eChild.change].gui.Hide(true);
		this._childInfo[(int)eChild.change].gui.GetMenuCtrl().SetBtnEnableAll(false);
	}

	protected override void Init()
	{
		// Must be set before ChildSetting, which builds one child per displayed item. ChildSetting
		// in turn runs before base.Init so the remapped array is in place.
		this._dispItemNum = CguiItemBox.c_dispItemNum;
		this.ChildSetting();
		base.Init();
		this.m_objScrType = eScrollType.vertical;
		this.m_dispObjColumn = 5;
		this.m_dispObjRow = 5;
		this.m_scrStartDragOfsX = 4;
		this.m_scrStartDragOfsY = 4;
		this.m_objSize = new Vector2(115f, 125f);
		this.m_duplicateChild = true;
		this.m_startScrChildIdx = (int)eChild.beginItem;
		// Index of the last item child: 3 + 40 - 1.
		this.m_endScrChildIdx = 42;
		this._enableBtn = true;
	}

	protected virtual void ChildSetting()
	{
		// Fills slots 3 to 42 with copies of the single item template and places the other
		// children at their eChild indices.
		CguiObject.sChild[] children = new CguiObject.sChild[(int)eChild.num];
		for (int i = 0; i < this._dispItemNum; i++)
		{
			children[(int)eChild.beginItem + i] = this._childInfo[(int)eChildOrigin.item];
		}
		children[(int)eChild.arrowLow] = this._childInfo[(int)eChildOrigin.arrowLow];
		children[(int)eChild.arrowUp] = this._childInfo[(int)eChildOrigin.arrowUp];
		children[(int)eChild.change] = this._childInfo[(int)eChildOrigin.change];
		children[(int)eChild.scrollBar] = this._childInfo[(int)eChildOrigin.scrollBar];
		// Places each arrow at a world depth of -470 by subtracting its parent's local z.
		children[(int)eChild.arrowLow].posZ = -470f - children[(int)eChild.arrowLow].parent.localPosition.z;
		children[(int)eChild.arrowUp].posZ = -470f - children[(int)eChild.arrowUp].parent.localPosition.z;
		base.SetChildInfoArray(children);
	}

	protected override void Begin()
	{
		base.Begin();
		CguiCoMnScrollbar scrollBar = this._childInfo[(int)eChild.scrollBar].gui as CguiCoMnScrollbar;
		base.SetScrollBar(scrollBar.GetScrollBar());
		scrollBar.SetSize(700);
		if (this._menuCtrl != null)
		{
			// Button index i maps to item slot i, with a long press after 0.4 seconds. The alpha
			// flags are allocated only when a menu controller exists.
			this._alphaEnableBtn = new bool[this._dispItemNum];
			this._menuCtrl.InitSetBtnNum(this._dispItemNum);
			for (int i = 0; i < this._dispItemNum; i++)
			{
				this._alphaEnableBtn[i] = true;
				this._menuCtrl.SetBtnInfo(i, this._childInfo[(int)eChild.beginItem + i].gui.GetButtonCtrl(), i);
				CguiCoItemSet itemSet = this._childInfo[(int)eChild.beginItem + i].gui as CguiCoItemSet;
				itemSet.SetBtnUse(true);
				itemSet.GetButtonCtrl().SetTimeToLongPress(0.4f);
			}
		}
		this.UniqueChildSetting();
	}

	protected virtual void UniqueChildSetting()
	{
		CguiCoBtnChange btnChange = this._childInfo[(int)eChild.change].gui as CguiCoBtnChange;
		btnChange.SetType(CguiCoBtnChange.eType.sort);
	}

	protected override void Run()
	{
		base.Run();
		bool isScroll = this.IsScroll();
		CloadManager.Instance.SetCurrent(this.GetOfsBtnIdx(this.Offset));
		this.UpdateArrow();
		// A change between scrolling and not scrolling forces a button refresh.
		if (this._preIsScroll != isScroll)
		{
			this._preIsScroll = isScroll;
			this._updateFlg |= (int)eFlg.btnEnable;
		}
		if ((this._updateFlg & (int)eFlg.btnEnable) != 0)
		{
			this._updateFlg &= ~(int)eFlg.btnEnable;
			for (int i = 0; i < this._dispItemNum; i++)
			{
				CguiCoItemSet itemSet = this._childInfo[(int)eChild.beginItem + i].gui as CguiCoItemSet;
				if (itemSet != null)
				{
					// A button is usable only while not scrolling, when EnableBtn allows it, with
					// full alpha, and while visible.
					itemSet.SetBtnUse(!this._preIsScroll && this._enableBtn && this._alphaEnableBtn[i] && itemSet.GetAe().Visible);
				}
			}
		}
		if ((this._updateFlg & (int)eFlg.sprite) != 0)
		{
			this._updateFlg &= ~(int)eFlg.sprite;
			this.UpdateMenuIdx();
		}
	}
}
