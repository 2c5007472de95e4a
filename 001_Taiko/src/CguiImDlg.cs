/*
 * Shows a vertically scrolling list of item rows, paged ten entries at a time, with a page footer
 * below. SetInfoNum allocates the _info array, so it must run before SetInfo, SetSprite,
 * SetQuantity, GetName or GetItemID, which all index that array directly. UpdateMenuIdx copies the
 * entries for the current page and scroll offset into the cPurNum row children through UpdateInfo.
 * Run reads the footer's page buttons, moves _current by ten, resizes the scroll list and
 * refreshes the page text. It redraws rows whenever _update has been set, either by a page change
 * or by a new sprite.
 */
using UnityEngine;
using System.Collections.Generic;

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
    /// Number of row children that Init adds and that GetPushUseBtn and UpdateMenuIdx scan.
    /// </summary>
    protected const int cPurNum = 9;
    /// <summary>
    /// Upper limit on visible rows: Init sets the scroll row count to cDispNum + 1, and
    /// SetupWindowScale clamps to it.
    /// </summary>
    protected const int cDispNum = 6;
    /// <summary>
    /// One entry per item. SetInfoNum replaces the whole array, which drops any data set earlier.
    /// </summary>
    private CguiImDlg.sInfo[] _info;
    /// <summary>
    /// Index of the first entry on the current page. Run keeps it at 0 or a multiple of 10 below
    /// _infoMax.
    /// </summary>
    private int _current;
    private int _infoMax;
    private bool _hideArrow;
    /// <summary>
    /// Set by SetSprite and by paging. Run clears it after calling UpdateMenuIdx.
    /// </summary>
    private bool _update;
    /// <summary>
    /// Row height in pixels. It is used for the scroll object size, the end offset, the bar length
    /// and the frame layout.
    /// </summary>
    private const float cInfoY = 130f;
    private const float cCenterScale = 3.03f;
    private const float cSideScale = 2.23f;

	/// <summary>
	/// Uses the as operator, so this returns null if the lower child is not a CguiImUnder.
	/// </summary>
	public CguiImUnder GetImUnder()
	{
		return this._childInfo[(int)eChild.lower].gui as CguiImUnder;
	}

	/// <summary>
	/// Scrolls back to the top before the rows are rebuilt, so every row maps to the start of the
	/// current page.
	/// </summary>
	public void Reload()
	{
		this.Offset = 0f;
		this.UpdateMenuIdx();
		this.UpdateSetInfo();
	}

	/// <summary>
	/// Every row is checked and the last pushed one wins. The result adds the scroll offset and the
	/// page start; for example, row 2 with an offset of 3 on the page starting at 10 gives 15.
	/// Returns -1 when no row is pushed.
	/// </summary>
	public int GetPushUseBtn()
	{
		int result = -1;
        for (int i = 0; i < CguiImDlg.cPurNum; i++)
		{
			if (this._childInfo[(int)eChild.pur + i].gui.GetMenuCtrl().GetPushBtn() == 1)
			{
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

	/// <summary>
	/// Does not set _update, so the row shows the new data only at the next UpdateMenuIdx call, for
	/// example through Reload or a page change.
	/// </summary>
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
		// Only a sprite that differs from the stored one requests a redraw, so setting the same
		// sprite again costs nothing.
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

	/// <summary>
	/// Resets to the first page and refreshes the footer. With zero entries, font object 0 instead
	/// shows a centred grey message saying the list is empty.
	/// </summary>
	public void SetInfoNum(int num)
	{
		this._info = new CguiImDlg.sInfo[num];
		this._current = 0;
		this._infoMax = num;
		this.SetPageText();
        if (num == 0)
        {
			CfontObject fontObject = this._fontCtrl.GetFontObject(0);
			fontObject.SetFontSize(20f);
			fontObject.SetAnchor(eFontAnchor.mc);
			fontObject.SetColor(new Color(0.33f, 0.33f, 0.33f, 1f));
			fontObject.SetText("未持有消耗道具。");
        }
	}

	/// <summary>
	/// Sizes the scroll bar and stretches the frame layers to fit dispNum rows, with dispNum capped
	/// at cDispNum.
	/// </summary>
	protected virtual void SetupWindowScale(int num)
	{
		Vector3 ofsInfo = Vector3.zero;
		ofsInfo.z = 5f;
		int dispNum = num;
        if (dispNum > CguiImDlg.cDispNum)
        {
            dispNum = CguiImDlg.cDispNum;
        }
        this.SetBarLength(dispNum * (int)CguiImDlg.cInfoY);
        // Half the height spanned by the row centres. With 6 rows: 5 * 130 / 2 + 10 = 335. The
        // info layer is placed at 325, and the upper and lower children at +335 and -335.
        ofsInfo.y = ((float)dispNum - 1) * CguiImDlg.cInfoY / 2f + 10f;
		ofsInfo.y -= 10f;
		this._ae.SetLayerPosition(this.ConvLayerIdx((int)eLayer.info), ofsInfo);
		ofsInfo.y += 10f;
		this._childInfo[(int)eChild.upper].gui.SetPositionXY(ofsInfo);
		this._childInfo[(int)eChild.lower].gui.SetPosition(-ofsInfo);
		float scale = 0f;
		Vector3 vec = Vector3.one;
		// The centre layer's scaled height h becomes (h + 2 * ofsInfo.y) / h, which stretches it
		// vertically by the extra span above and below.
		scale = this._ae.GetLayer(this.ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * CguiImDlg.cCenterScale;
		scale = (scale + ofsInfo.y * 2f) / scale;
		vec.y = scale;
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.c), vec);
        // The left and right layers share one scale, which is computed from the left layer's
        // sprite height.
        scale = this._ae.GetLayer(this.ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * CguiImDlg.cSideScale;
		scale = (scale + ofsInfo.y * 2f) / scale;
		vec.y = scale;
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.l), vec);
		this._ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.r), vec);
	}

	public void SetBarLength(int length)
	{
		CguiScrollBarBase scrollBar = this._childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		scrollBar.SetScrollBarSize(length);
	}

	/// <summary>
	/// Always lays out for cDispNum rows, whatever the entry count. It hides the footer arrows if
	/// the last SetPageText call found no entries.
	/// </summary>
	public override void Open(float time = 0f)
	{
		base.Open(time);
        this.SetupWindowScale(CguiImDlg.cDispNum);
		if (this._hideArrow)
		{
			CguiImUnder under = this._childInfo[(int)eChild.lower].gui as CguiImUnder;
			under.HideArrow();
		}
	}

	/// <summary>
	/// Row i shows entry GetOfsBtnIdx + i + _current. The loop stops at the first index past the
	/// array end, and rows after that keep their previous contents.
	/// </summary>
	protected override void UpdateMenuIdx()
	{
		if (this._info == null)
		{
			return;
		}
        int ofsBtnIdx = base.GetOfsBtnIdx(this.Offset);
        for (int i = 0; i < CguiImDlg.cPurNum; i++)
        {
            int idx = ofsBtnIdx + i + this._current;
            if (idx >= this._info.Length)
            {
                break;
            }
            this.UpdateInfo(i, idx);
        }
	}

	/// <summary>
	/// A negative idx leaves the row untouched. The item ID is narrowed to int for the icon.
	/// </summary>
	protected void UpdateInfo(int ii, int idx)
	{
		CguiImInfo row = this._childInfo[(int)eChild.pur + ii].gui as CguiImInfo;
		if (idx >= 0)
		{
			row.SetType(this._info[idx].type);
			row.SetName(this._info[idx].name);
			row.SetExplain(this._info[idx].explain);
			row.SetUseBtn(this._info[idx].use, this._info[idx].enable);
			row.SetSprite(this._info[idx].sp, (int)this._info[idx].itemID);
			row.SetQuantity(this._info[idx].quantity);
		}
	}

	private void SetPageText()
	{
		CguiImUnder under = this._childInfo[(int)eChild.lower].gui as CguiImUnder;
		int current = this._current;
		int infoMax = this._infoMax;
        // A _current that is an exact multiple of 10 (including 0) is nudged up by 1 so that the
        // ceiling still counts it as a page, and an empty list counts as one page. For example, a
        // _current of 0 shows page 1, and an _infoMax of 20 gives 2.
        if (current % 10 == 0)
		{
			current++;
		}
	
        if (infoMax == 0)
		{
			infoMax++;
		}
        string text = Mathf.CeilToInt((float)current / 10f).ToString() + " / " + Mathf.CeilToInt((float)infoMax / 10f).ToString();
		// Both page buttons are enabled only when there are entries. _hideArrow stores the
		// opposite state for Open to use.
		bool enable = this._infoMax > 0;
		under.GetMenuCtrl().SetBtnEnable(0, enable);
		under.GetMenuCtrl().SetBtnEnable(1, enable);
		under.SetPageText(text);
        // This method only ever turns the arrow layers off, and it does so when there are ten
        // entries or fewer.
        if (this._infoMax <= 10)
		{
			under.SetActiveArrow(false);
		}
		this._hideArrow = !enable;
	}

	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		int bodyIdx = childIdx - this.m_startScrChildIdx;
        // The scroll band is cDispNum+1 rows deep. The top row, the second row and the trailing
        // rows fade with the scroll fraction rt.
        int dispObjNum = this.m_dispObjColumn * this.m_dispObjRow - 1;
        int dispDuplicate = this.m_dispObjColumn;
        int endObj = dispObjNum + this.m_startSetBtn;
        // rt is the fraction of a row height already scrolled past.
        float rt = ofsVec.y / this.m_objSize.y;
        float a = 1f;
		if (bodyIdx < dispDuplicate)
		{
			a = 0.5f - Clerp.LerpSub(rt, 0.25f) * 0.5f;
		}
		else if (bodyIdx == dispDuplicate)
		{
			// For the second row, rt = 0.5 gives a = 1 - 0.5 + 0.5 = 1.
			a = 1f - rt + 0.5f;
		}
		else if (endObj == bodyIdx)
		{
			a = 0.25f + Clerp.LerpAdd(rt, 1f) * 0.75f;
		}
		else if (endObj < bodyIdx)
		{
			a = -1.5f + Clerp.Lerp(rt, 1f) * 1.75f;
		}
		else
		{
			a = 1f;
		}
		this._childInfo[bodyIdx + this.m_startScrChildIdx].gui.SetMasterColor(new Color(1f, 1f, 1f, a));
	}

	protected override void Init()
	{
		// Builds the child list as scrbar, upper and lower, followed by cPurNum copies of the
		// single row template. This matches eChild, where rows start at pur = 3. The list must be
		// installed before base.Init runs.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();
		list.Add(this._childInfo[(int)eChild.scrbar]);
		list.Add(this._childInfo[(int)eChild.upper]);
		list.Add(this._childInfo[(int)eChild.lower]);
        for (int i = 0; i < CguiImDlg.cPurNum; i++)
		{
			list.Add(this._childInfo[(int)eChild.pur]);
		}
		base.SetChildInfoArray(list.ToArray());
		base.Init();
        this.m_objScrType = eScrollType.vertical;
        this.m_dispObjColumn = 1;
        this.m_dispObjRow = CguiImDlg.cDispNum + 1;
        this.m_startScrChildIdx = (int)eChild.pur;
        // 3 + 7 + 1 = 11, which is the index of the last of the nine row children.
        this.m_endScrChildIdx = this.m_startScrChildIdx + this.m_dispObjRow + 1;
        this.m_duplicateChild = true;
        this.m_objSize = new Vector2(512f, CguiImDlg.cInfoY);
        this.m_scrStartDragOfsX = 10;
        this.m_scrStartDragOfsY = 10;
        // Also feeds endObj in UpdateChildColor.
        this.m_startSetBtn = 1;
        this.m_ofsScrEnd = CguiImDlg.cInfoY;
		this.SetScrollBar(this._childInfo[(int)eChild.scrbar].gui);
		this._current = 0;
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
        // Each frame, reports the absolute index of the first visible entry to CloadManager.
        CloadManager.Instance.SetCurrent(this.GetOfsBtnIdx(this.Offset) + this._current);
        // Paging runs only when there is more than one page of ten.
        if (this._infoMax > 10)
        {
			CguiImUnder under = this._childInfo[(int)eChild.lower].gui as CguiImUnder;
			int pushBtn = under.GetMenuCtrl().GetPushBtn();
			if (pushBtn != -1)
			{
				switch (pushBtn)
				{
				case 0:
	                this._current -= 10;
	                if (this._current < 0)
					{
						// Going back from the first page wraps to the start of the last page. For
						// example, _infoMax 25 gives floor(24 / 10) = 2, so _current becomes 20.
						float lastPage = Mathf.Floor((float)(this._infoMax - 1) / 10f);
	                    this._current = (int)lastPage * 10;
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
	            // Entries on the new page, at most ten. For example, _infoMax 25 with _current 20
	            // gives 5.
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
