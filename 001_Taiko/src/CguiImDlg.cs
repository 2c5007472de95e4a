using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paged, scrolling list of consumable items. Pages hold 10 entries, and cPurNum rows are recycled
/// across them.
/// </summary>
public class CguiImDlg : CguiScrollBase
{
	private enum eChild
	{
		scrbar,
		upper,
		lower,
		pur
	}

	private enum eLayer
	{
		l,
		r,
		c,
		info
	}

	private struct sInfo
	{
		public string name;

		public string explain;

		public int type;

		public bool use;

		public int quantity;

		public Sprite sp;

		public long itemID;

		public bool enable;
	}

    /// <summary>
    /// cPurNum is the number of row instances. cDispNum is the number of rows visible at once.
    /// </summary>
    protected const int cPurNum = 9;
    protected const int cDispNum = 6;
    private CguiImDlg.sInfo[] _info;
    private int _current;
    private int _infoMax;
    private bool _hideArrow;
    private bool _update;
    private const float cInfoY = 130f;
    private const float cCenterScale = 3.03f;
    private const float cSideScale = 2.23f;

	public CguiImUnder GetImUnder()
	{
		return this._childInfo[2].gui as CguiImUnder;
	}

	public void Reload()
	{
		this.Offset = 0f;
		this.UpdateMenuIdx();
		this.UpdateSetInfo();
	}

	public int GetPushUseBtn()
	{
		int result = -1;
        for (int i = 0; i < CguiImDlg.cPurNum; i++)
		{
			if (this._childInfo[3 + i].gui.GetMenuCtrl().GetPushBtn() == 1)
			{
                // The row slot is converted to an absolute item index by adding the scroll offset
                // and the page start. If several rows report a push, the last one wins.
                result = i + base.GetOfsBtnIdx(this.Offset) + this._current;
			}
		}
		return result;
	}

	public string GetName(int idx)
	{
		return this._info[idx].name;
	}

	public long GetItemID(int idx)
	{
		return this._info[idx].itemID;
	}

	public void SetInfo(int idx, long itemID, int type, string name, string explain, bool use, bool enable)
	{
		this._info[idx].itemID = itemID;
		this._info[idx].type = type;
		this._info[idx].name = name;
		this._info[idx].explain = explain;
		this._info[idx].use = use;
		this._info[idx].enable = enable;
	}

	public void SetSprite(int idx, Sprite sp)
	{
		// Changing the sprite marks the list dirty so that Run refreshes the rows on the next
		// frame.
		if (this._info[idx].sp != sp)
		{
			this._update = true;
		}
		this._info[idx].sp = sp;
	}

	public void SetQuantity(int idx, int quantity)
	{
		this._info[idx].quantity = quantity;
	}

	public void SetTitle(eItemCategory btn)
	{
	}

	public void SetInfoNum(int num)
	{
		// Replacing the array discards all earlier entries. The caller must fill them again with
		// SetInfo, SetSprite and SetQuantity.
		this._info = new CguiImDlg.sInfo[num];
		this._current = 0;
		this._infoMax = num;
		this.SetPageText();
        // With no items, font 0 shows a centred grey empty-list message instead.
        if (num == 0)
        {
			CfontObject fontObject = this._fontCtrl.GetFontObject(0);
			fontObject.SetFontSize(20f);
			fontObject.SetAnchor(eFontAnchor.mc);
			fontObject.SetColor(new Color(0.33f, 0.33f, 0.33f, 1f));
			fontObject.SetText("未持有消耗道具。");
        }
	}

	protected virtual void SetupWindowScale(int num)
	{
		Vector3 zero = Vector3.zero;
		zero.z = 5f;
		int num2 = num;
        // The window height is capped at cDispNum rows.
        if (num2 > CguiImDlg.cDispNum)
        {
            num2 = CguiImDlg.cDispNum;
        }
        this.SetBarLength(num2 * (int)CguiImDlg.cInfoY);
        // The half-height of the visible rows sets the positions. For example, 6 rows give
        // (6-1)*130/2 = 325.
        zero.y = ((float)num2 - 1) * CguiImDlg.cInfoY / 2f + 10f;
		zero.y -= 10f;
		this._ae.SetLayerPosition(this.ConvLayerIdx(3), zero);
		zero.y += 10f;
		this._childInfo[1].gui.SetPositionXY(zero);
		this._childInfo[2].gui.SetPosition(-zero);
		float num3 = 0f;
		Vector3 one = Vector3.one;
		// The centre and side frame layers are stretched vertically so that their scaled sprite
		// height grows by twice the half-height.
		num3 = this._ae.GetLayer(this.ConvLayerIdx(2)).GetSpriteSize().y * 3.03f;
		num3 = (num3 + zero.y * 2f) / num3;
		one.y = num3;
		this._ae.SetLayerScale(this.ConvLayerIdx(2), one);
        num3 = this._ae.GetLayer(this.ConvLayerIdx(0)).GetSpriteSize().y * CguiImDlg.cSideScale;
		num3 = (num3 + zero.y * 2f) / num3;
		one.y = num3;
		this._ae.SetLayerScale(this.ConvLayerIdx(0), one);
		this._ae.SetLayerScale(this.ConvLayerIdx(1), one);
	}

	public void SetBarLength(int length)
	{
		CguiScrollBarBase cguiScrollBarBase = this._childInfo[0].gui as CguiScrollBarBase;
		cguiScrollBarBase.SetScrollBarSize(length);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
        this.SetupWindowScale(CguiImDlg.cDispNum);
		if (this._hideArrow)
		{
			CguiImUnder cguiImUnder = this._childInfo[2].gui as CguiImUnder;
			cguiImUnder.HideArrow();
		}
	}

	protected override void UpdateMenuIdx()
	{
		if (this._info == null)
		{
			return;
		}
        int ofsBtnIdx = base.GetOfsBtnIdx(this.Offset);
        for (int i = 0; i < 9; i++)
        {
            // Rows past the end of the data are left untouched and keep whatever they showed
            // before.
            int num = ofsBtnIdx + i + this._current;
            if (num >= this._info.Length)
            {
                break;
            }
            this.UpdateInfo(i, num);
        }
	}

	protected void UpdateInfo(int ii, int idx)
	{
		CguiImInfo cguiImInfo = this._childInfo[3 + ii].gui as CguiImInfo;
		if (idx >= 0)
		{
			cguiImInfo.SetType(this._info[idx].type);
			cguiImInfo.SetName(this._info[idx].name);
			cguiImInfo.SetExplain(this._info[idx].explain);
			cguiImInfo.SetUseBtn(this._info[idx].use, this._info[idx].enable);
			cguiImInfo.SetSprite(this._info[idx].sp, (int)this._info[idx].itemID);
			cguiImInfo.SetQuantity(this._info[idx].quantity);
		}
	}

	private void SetPageText()
	{
		CguiImUnder cguiImUnder = this._childInfo[2].gui as CguiImUnder;
		int num = this._current;
		int num2 = this._infoMax;
        // A _current that is an exact multiple of 10 (including 0) is nudged up by 1 so that the
        // ceiling still counts it as a page, and an empty list counts as one page. For example, a
        // _current of 0 shows page 1, and an _infoMax of 20 gives 2.
        if (num % 10 == 0)
		{
			num++;
		}
	
        if (num2 == 0)
		{
			num2++;
		}
        string text = Mathf.CeilToInt((float)num / 10f).ToString() + " / " + Mathf.CeilToInt((float)num2 / 10f).ToString();
		bool enable = this._infoMax > 0;
		cguiImUnder.GetMenuCtrl().SetBtnEnable(0, enable);
		cguiImUnder.GetMenuCtrl().SetBtnEnable(1, enable);
		cguiImUnder.SetPageText(text);
        if (this._infoMax <= 10)
		{
			cguiImUnder.SetActiveArrow(false);
		}
		// The arrows are hidden on Open only when the list is empty.
		this._hideArrow = !enable;
	}

	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		int num = childIdx - this.m_startScrChildIdx;
        // The scroll band is cDispNum+1 rows deep. The top row, the second row and the trailing
        // rows fade with the scroll fraction num5.
        int num2 = this.m_dispObjColumn * this.m_dispObjRow - 1;
        int num3 = this.m_dispObjColumn;
        int num4 = num2 + this.m_startSetBtn;
        float num5 = ofsVec.y / this.m_objSize.y;
        float a = 1f;
		if (num < num3)
		{
			a = 0.5f - Clerp.LerpSub(num5, 0.25f) * 0.5f;
		}
		else if (num == num3)
		{
			a = 1f - num5 + 0.5f;
		}
		else if (num4 == num)
		{
			a = 0.25f + Clerp.LerpAdd(num5, 1f) * 0.75f;
		}
		else if (num4 < num)
		{
			a = -1.5f + Clerp.Lerp(num5, 1f) * 1.75f;
		}
		else
		{
			a = 1f;
		}
		this._childInfo[num + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
	}

	protected override void Init()
	{
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();
		list.Add(this._childInfo[0]);
		list.Add(this._childInfo[1]);
		list.Add(this._childInfo[2]);
        for (int i = 0; i < CguiImDlg.cPurNum; i++)
		{
			list.Add(this._childInfo[3]);
		}
		base.SetChildInfoArray(list.ToArray());
		base.Init();
        this.m_objScrType = eScrollType.vertical;
        this.m_dispObjColumn = 1;
        this.m_dispObjRow = CguiImDlg.cDispNum + 1;
        this.m_startScrChildIdx = 3;
        // The recycled range runs from child 3 across the display rows plus one spare row.
        this.m_endScrChildIdx = this.m_startScrChildIdx + this.m_dispObjRow + 1;
        this.m_duplicateChild = true;
        this.m_objSize = new Vector2(512f, CguiImDlg.cInfoY);
        this.m_scrStartDragOfsX = 10;
        this.m_scrStartDragOfsY = 10;
        this.m_startSetBtn = 1;
        this.m_ofsScrEnd = CguiImDlg.cInfoY;
		this.SetScrollBar(this._childInfo[0].gui);
		this._current = 0;
	}

	protected override void Begin()
	{
		base.Begin();
		CguiScrollBarBase cguiScrollBarBase = this._childInfo[0].gui as CguiScrollBarBase;
		cguiScrollBarBase.SetScrollType(false);
	}

	protected override void Run()
	{
		base.Run();
        CloadManager.Instance.SetCurrent(this.GetOfsBtnIdx(this.Offset) + this._current);
        // Paging only applies when there are more than 10 items.
        if (this._infoMax > 10)
        {
			CguiImUnder cguiImUnder = this._childInfo[2].gui as CguiImUnder;
			int pushBtn = cguiImUnder.GetMenuCtrl().GetPushBtn();
			if (pushBtn != -1)
			{
				switch (pushBtn)
				{
				case 0:
	                this._current -= 10;
	                if (this._current < 0)
					{
						// Paging back from the first page wraps to the last page start. For
						// example, 25 items wrap to 20.
						float num = Mathf.Floor((float)(this._infoMax - 1) / 10f);
	                    this._current = (int)num * 10;
					}
					break;
				case 1:
	                this._current += 10;
	                // Paging forward wraps to 0 when _current reaches _infoMax.
	                if (this._current >= this._infoMax)
					{
						this._current = 0;
					}
					break;
				}
	            int objNum = 10;
	            if (this._current + 10 > this._infoMax)
				{
	                objNum = this._infoMax - this._current;
				}
				this.InitSetObjectNum(objNum);
				this.UpdateSetInfo();
				this.SetPageText();
				this._update = true;
			}
		}
		if (this._update)
		{
			this.UpdateMenuIdx();
			this._update = false;
		}
	}
}
