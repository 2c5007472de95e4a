using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item storage grid of 5 columns. It recycles 40 icon children from index 3 to 42, with the sort
/// button at 43.
/// </summary>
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

	private enum eChildOrigin
	{
		change,
		arrowUp,
		arrowLow,
		item,
		scrollBar,
		num
	}

	private enum eChild
	{
		arrowUp,
		arrowLow,
		scrollBar,
		beginItem,
		/// <summary>
		/// Some runtime indices share values, with endItem and change both at 43. The origin enum
		/// describes the layout from the prefab before it is remapped.
		/// </summary>
		endItem = 43,
		itemNum = 40,
		change = 43,
		num = 44
	}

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

	private bool[] _alphaEnableBtn;

	private int _updateFlg;

	private int _longPress;

	private int _category;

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

	public int GetPushBoxIdx()
	{
		int num = this._menuCtrl.GetPushBtn();
		if (num != -1)
		{
			// The visible slot number is converted to an item index by adding the scroll offset.
			num += base.GetOfsBtnIdx(this.Offset);
		}
		return num;
	}

	public int GetPressBoxIdx()
	{
		int num = this._menuCtrl.GetLongPressBtn();
		if (num != -1)
		{
			num += base.GetOfsBtnIdx(this.Offset);
		}
		return num;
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

	public void BoxSort(int sort = 0)
	{
		List<CguiItemBox.sItemInfo> consignForSortingBox = new List<CguiItemBox.sItemInfo>();
		consignForSortingBox.AddRange(this._godInfo);
		if (sort == 0)
		{
			// orderNo is compared by subtraction, which assumes the values are small enough not to
			// overflow. Any sort value other than 0 keeps the current order.
			consignForSortingBox.Sort((CguiItemBox.sItemInfo a, CguiItemBox.sItemInfo b) => a.orderNo - b.orderNo);
		}
		this._godInfo = consignForSortingBox.ToArray();
	}

	public void EnableBtn(bool enable)
	{
		if (this._enableBtn != enable)
		{
			this._enableBtn = enable;
			this._updateFlg |= 1;
		}
		if (!enable)
		{
			// Disabling the buttons also clears any pending push so that a stale tap is not read
			// later.
			this._menuCtrl.ClearBtnAll();
		}
	}

	public void SetItemIcon(int index, Sprite sp)
	{
        // The bound is ObjNum, which InitSetObjectNum keeps in step with the _godInfo length.
        if (index < 0 || index >= this.ObjNum)
        {
            return;
        }
		if (this._godInfo[index].tex != sp)
		{
			this._updateFlg |= 2;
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
		this._godInfo = new CguiItemBox.sItemInfo[num];
	}

	private void UpdateArrow()
	{
	}

	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		// 75/125 = 0.6 is an alpha bias applied to the trailing rows. The first row fades out as
		// the scroll advances, and rows below the visible band fade in in steps.
		float num = 75f / this.m_objSize.y;
		int num2 = childIdx - this.m_startScrChildIdx;
        int num3 = this.m_dispObjColumn * this.m_dispObjRow;
		int num4 = this.m_dispObjColumn;
		int num5 = num3;
		float num6 = ofsVec.y / this.m_objSize.y;
		float a = 1f;
		if (num2 < num4)
		{
			a = 1f - num6;
			this._childInfo[num2 + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (num5 + this.m_dispObjColumn + this.m_dispObjColumn <= num2)
		{
			a = 0.5f * (num6 - num);
			this._childInfo[num2 + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (num5 + this.m_dispObjColumn <= num2)
		{
			a = 0.5f * (num6 + num);
			this._childInfo[num2 + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		else if (num5 <= num2)
		{
			a = 0.5f * (num6 + num) + 0.5f;
			this._childInfo[num2 + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
		}
		// Only fully opaque tiles take taps. A change in that state requests a button refresh in
		// Run.
		if (this._alphaEnableBtn[childIdx - this.m_startScrChildIdx] != (a >= 1f))
		{
			this._alphaEnableBtn[childIdx - this.m_startScrChildIdx] = (a >= 1f);
			this._updateFlg |= 1;
		}
	}

	protected override void UpdateChildDisp(int childIdx, bool isDisp)
	{
		base.UpdateChildDisp(childIdx, isDisp);
		this._updateFlg |= 1;
	}

	protected override void UpdateMenuIdx()
	{
		if (this.ObjNum <= 0)
		{
			return;
		}
		int ofsBtnIdx = base.GetOfsBtnIdx(this.Offset);
		CguiCoItemSet cguiCoItemSet = this._childInfo[3 + (this.m_startSetBtn * this.m_dispObjColumn + 1)].gui as CguiCoItemSet;
		for (int i = 0; i < this._dispItemNum; i++)
		{
			int num = ofsBtnIdx + i;
			// Indices wrap modulo ObjNum so that slots beyond either end map back into the data.
			// For example, with ObjNum 12, -1 maps to 11 and 13 maps to 1.
			if (num < 0)
			{
				num %= this.ObjNum;
				if (num != 0)
				{
					num += this.ObjNum;
				}
			}
			else if (num >= this.ObjNum)
			{
				num %= this.ObjNum;
			}
			cguiCoItemSet = (this._childInfo[3 + i].gui as CguiCoItemSet);
			if (cguiCoItemSet != null && cguiCoItemSet.GetAe().Visible)
			{
				switch (this._category)
				{
				// Category 2 shows icons as gifts and category 4 as gems. Every other category
				// shows them as materials.
				case 2:
					cguiCoItemSet.SetItem(this._godInfo[num].tex, this._godInfo[num].itemID, eItemCategory.gift);
					break;
				case 4:
					cguiCoItemSet.SetItem(this._godInfo[num].tex, this._godInfo[num].itemID, eItemCategory.gem);
					break;
				default:
					cguiCoItemSet.SetItem(this._godInfo[num].tex, this._godInfo[num].itemID, eItemCategory.mat);
					break;
				}
				cguiCoItemSet.SetType(this._godInfo[num].type);
				cguiCoItemSet.SetValue(this._godInfo[num].quantity);
			}
		}
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		this._childInfo[0].gui.Hide(true);
		this._childInfo[1].gui.Hide(true);
		this.UpdateArrow();
		this._updateFlg |= 1;
		this._childInfo[43].gui.Hide(true);
		this._childInfo[43].gui.GetMenuCtrl().SetBtnEnableAll(false);
	}

	protected override void Init()
	{
		// This must be set before ChildSetting, which sizes the icon slots from it.
		this._dispItemNum = 40;
		this.ChildSetting();
		base.Init();
		this.m_objScrType = eScrollType.vertical;
		this.m_dispObjColumn = 5;
		this.m_dispObjRow = 5;
		this.m_scrStartDragOfsX = 4;
		this.m_scrStartDragOfsY = 4;
		this.m_objSize = new Vector2(115f, 125f);
		this.m_duplicateChild = true;
		this.m_startScrChildIdx = 3;
		this.m_endScrChildIdx = 42;
		this._enableBtn = true;
	}

	protected virtual void ChildSetting()
	{
		int num = 44;
		CguiObject.sChild[] array = new CguiObject.sChild[num];
		for (int i = 0; i < this._dispItemNum; i++)
		{
			array[3 + i] = this._childInfo[3];
		}
		array[1] = this._childInfo[2];
		array[0] = this._childInfo[1];
		array[43] = this._childInfo[0];
		array[2] = this._childInfo[4];
		// The arrows are given an absolute z of -470 by cancelling out their parent's z.
		array[1].posZ = -470f - array[1].parent.localPosition.z;
		array[0].posZ = -470f - array[0].parent.localPosition.z;
		base.SetChildInfoArray(array);
	}

	protected override void Begin()
	{
		base.Begin();
		CguiCoMnScrollbar cguiCoMnScrollbar = this._childInfo[2].gui as CguiCoMnScrollbar;
		base.SetScrollBar(cguiCoMnScrollbar.GetScrollBar());
		cguiCoMnScrollbar.SetSize(700);
		if (this._menuCtrl != null)
		{
			this._alphaEnableBtn = new bool[this._dispItemNum];
			this._menuCtrl.InitSetBtnNum(this._dispItemNum);
			for (int i = 0; i < this._dispItemNum; i++)
			{
				this._alphaEnableBtn[i] = true;
				this._menuCtrl.SetBtnInfo(i, this._childInfo[3 + i].gui.GetButtonCtrl(), i);
				CguiCoItemSet cguiCoItemSet = this._childInfo[3 + i].gui as CguiCoItemSet;
				cguiCoItemSet.SetBtnUse(true);
				cguiCoItemSet.GetButtonCtrl().SetTimeToLongPress(0.4f);
			}
		}
		this.UniqueChildSetting();
	}

	protected virtual void UniqueChildSetting()
	{
		CguiCoBtnChange cguiCoBtnChange = this._childInfo[43].gui as CguiCoBtnChange;
		cguiCoBtnChange.SetType(CguiCoBtnChange.eType.sort);
	}

	protected override void Run()
	{
		base.Run();
		// While scrolling, every icon button is disabled so that a drag does not register as a
		// tap.
		bool flag = this.IsScroll();
		CloadManager.Instance.SetCurrent(this.GetOfsBtnIdx(this.Offset));
		this.UpdateArrow();
		if (this._preIsScroll != flag)
		{
			this._preIsScroll = flag;
			this._updateFlg |= 1;
		}
		if ((this._updateFlg & 1) != 0)
		{
			// Bit 1 (button enable) and bit 2 (sprite) are cleared separately. Clearing one leaves
			// the other pending.
			this._updateFlg &= -2;
			for (int i = 0; i < this._dispItemNum; i++)
			{
				CguiCoItemSet cguiCoItemSet = this._childInfo[3 + i].gui as CguiCoItemSet;
				if (cguiCoItemSet != null)
				{
					cguiCoItemSet.SetBtnUse(!this._preIsScroll && this._enableBtn && this._alphaEnableBtn[i] && cguiCoItemSet.GetAe().Visible);
				}
			}
		}
		if ((this._updateFlg & 2) != 0)
		{
			this._updateFlg &= -3;
			this.UpdateMenuIdx();
		}
	}
}
