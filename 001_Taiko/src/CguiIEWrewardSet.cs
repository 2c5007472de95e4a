/*
 * Shows a scrolling list of rewards, each either a point threshold or a rank range, in a framed
 * window. A caller runs InitSetObjectNum to size and open the list, fills each entry with SetInfo
 * and SetIconParam, marks the current one with SetNow, then calls SetSize and SetOffsetNowReward
 * to set row heights and scroll to it. Entries live in _info; UpdateMenuIdx copies the visible
 * ones into eight reusable icon children. SetMainIcon and SetElement set _update, which Run
 * consumes to refresh the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using elrinex.entity;
using mt.ui;

public class CguiIEWrewardSet : CguiScrollBase
{
	/// <summary>
	/// Child order after ChildSetting: empty-message text, scrollbar, upper, lower, then eight item
	/// rows from 4.
	/// </summary>
	private enum eChild
	{
		empty = 0,
		scrbar,
		upper,
		lower,

		item,
	};

	/// <summary>
	/// Child order as authored, with one item template at 3 and the empty-message text last.
	/// </summary>
	private enum eOriginChild
	{
		scrbar,
		upper,
		lower,

		item,

		empty,
	};

    private enum eLayer
	{
		l,
		r,
		c,

		info,
	};


	private string _TitleEndOfWord;
   
    private sInfo[] _info;

	private bool[]	_btnAlpha;

	/// <summary>
	/// count at zero or above marks a points entry; a negative count means a rank range from min to
	/// max.
	/// </summary>
	private struct sInfo
	{
		public int count;
		public int min;
		public int max;
		public int num;
		public long masterId;
		public bool stamp;
		public string name;
		public string explain;
		public Sprite sp;
		public Sprite element;
		public bool title;
		public bool now;
		public int starNum;
		public int type;
	};

	protected bool _update = false;

	public void UpdateInfo()
	{
		Offset = 0;
		UpdateSetInfo();
		UpdateMenuIdx();
	}
	
	private float _time = 0f;
	protected const int cInfoNum		= 8;
	protected const int cDispNum		= 6;

	/// <summary>
	/// An entry shows its title only when it starts a new tier. It is hidden when its count equals
	/// the previous entry's count, or, for rank entries with a min of zero or more, when its min
	/// equals the previous min. Counts 100, 100, 200 give titles on, off, on. Entries must be set
	/// in ascending order, since the previous entry is read.
	/// </summary>
	public void SetInfo(int idx, int count, int num, Sprite sp, long id, bool stamp, string name, string explain, int min, int max)
	{
		_info[idx].count = count;
		_info[idx].num = num;
		_info[idx].sp = sp;
		_info[idx].masterId = id;
		_info[idx].stamp = stamp;
		_info[idx].name = name;
		_info[idx].explain = explain;
		_info[idx].title = true;

		_info[idx].min = min;
		_info[idx].max = max;

		int prev = idx - 1;
		// 複数スプライトみたいに表示される物について
		if(prev >= 0 )
		{
			if(_info[idx].count >= 0)
			{
				if(_info[idx].count == _info[prev].count)
				{
					_info[idx].title = false;
				}
			}
			else
			{
				if(_info[idx].min >= 0)
				{
					if(_info[idx].min == _info[prev].min)
					{
						_info[idx].title = false;
					}
				}
			}
		}
	}

	public void SetIconParam(int idx, int starNum , int type)
	{
		_info[idx].starNum = starNum;
		_info[idx].type = type;
	}

	public void SetNow(int idx)
	{
		_info[idx].now = true;
	}

	/// <summary>
	/// Scrolls so the first entry marked now is at the top, summing the heights of the entries
	/// before it. With heights 122.5 and 182.5 and now on entry 2, the offset is 305. With no entry
	/// marked, the offset is 0.
	/// </summary>
	public void SetOffsetNowReward()
	{
		int offIdx = 0;
		float offSize = 0f;
		for(int ii = 0; ii < _info.Length; ii++)
		{
			if (_info[ii].now)
			{
				offIdx = ii;
				break;
			}
		}

		for(int ii = 0; ii < offIdx; ii ++)
		{
			offSize += _objectInfo[ii].size.y;
		}
		Offset		= offSize;
		UpdateSetInfo();
		UpdateMenuIdx();
	}

	/// <summary>
	/// A row's height depends on whether the next entry shows a title: 182.5 if it does, otherwise
	/// 122.5 when this row has a title and 100 when it does not. From the 100, 100, 200 example:
	/// entry 0 gets 122.5 and entry 1 gets 182.5. The last entry, and rank entries with a negative
	/// min, keep their existing height.
	/// </summary>
	public void SetSize()
	{
		for(int ii = 0; ii < _info.Length; ii++)
		{
			int next = ii + 1;
			if(next < _info.Length)
			{
				if(_info[ii].count >= 0)
				{
					float size = 0f;
					if(_info[ii].title)
					{
						if(_info[next].title)
						{
							size = 182.5f;
						}
						else
						{
							size = 122.5f;
							
						}
					}
					else
					{
						if(_info[next].title)
						{
							size = 182.5f;
						}
						else
						{
							size = 100f;
							
						}
					}
					_objectInfo[ii].size.y = size;
				}
				else
				{
					if(_info[ii].min >= 0)
					{
						float size = 0f;
						if(_info[ii].title)
						{
							if(_info[next].title)
							{
								size = 182.5f;
							}
							else
							{
								size = 122.5f;
								
							}
						}
						else
						{
							if(_info[next].title)
							{
								size = 182.5f;
							}
							else
							{
								size = 100f;
								
							}
						}
						_objectInfo[ii].size.y = size;
					}
				}
			}
		}
		UpdateSetInfo();
	}

	/// <summary>
	/// Returns the data index of the first pressed row, which is the slot plus the first visible
	/// index, or -1.
	/// </summary>
	public virtual int GetPushBtn()
	{
		int select_btn = -1;
		for (int ii = 0; ii < cInfoNum; ii++)
		{
			CguiIEWrewardIcn gui = _childInfo[(int)eChild.item + ii].gui as CguiIEWrewardIcn;

			if (gui.GetMenuCtrl().GetPushBtn() != -1)
			{
				select_btn = ii + GetOfsBtnIdx(Offset);
				break;
			}
		}

		return select_btn;
	}

	public int GetPushLowerBtn()
	{
		CguiIEWwindowBottom gui = _childInfo[(int)eChild.lower].gui as CguiIEWwindowBottom;
		return gui.GetMenuCtrl().GetPushBtn();
	}

	public CguiIEWwindowUp GetTab()
	{
		return _childInfo[(int)eChild.upper].gui as CguiIEWwindowUp;
	}

	public int GetInfoNum()
	{
		return _info.Length;
	}

	/// <summary>
	/// True when btn is a valid index into the entries.
	/// </summary>
	public bool CheckGateLength(int btn)
	{
		if (_info.Length <= btn)
		{
			return false;
		}
		return true;
	}
	
	public void SetPadEventSystem(CmtUIEventSystem eventSystem)
	{
		m_pad.SetEventSystem(eventSystem);
	}

	/// <summary>
	/// CreateArray replaces all entries, so SetInfo must follow this call. InitOpen runs Open,
	/// which refreshes and scrolls using the fresh entries. Titles are then all turned on, and an
	/// empty list shows the master text 411 in the empty-message child.
	/// </summary>
	public override void InitSetObjectNum(int num)
	{
		base.InitSetObjectNum(num);

		CreateArray(num);

		Offset = 0f;
		SetAutoScrTime(-1f);

		InitOpen();
		for (int ii = 0; ii < num; ii++)
		{
			_info[ii].title = true;
		}

		FontSetting(num);
    }

	protected virtual void FontSetting(int num)
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.empty].gui as CguiChangeSprite;
		CfontObject gui_font = gui.GetFontObject(0);
		if (num == 0)
		{
			gui_font.SetAnchor(eFontAnchor.mc);
			gui_font.SetFontSize(20f);
			gui_font.SetColor(new Color(0.33f, 0.33f, 0.33f, 1f));
			gui_font.SetText(Cserver.GetMasterTextText(411));
		}
		else
		{
			gui_font.SetText(string.Empty);
		}
	}

	protected virtual void InitOpen()
	{
		Open();
	}

	protected virtual void CreateArray(int num)
	{
		_info = new sInfo[num];

	}
	
	public void SetScrollEnabled(bool enabled)
	{
		m_pad.SetBtnEnable(enabled);
	}

	public void SetBarLength(int length)
	{
		CguiScrollBarBase gui = _childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		gui.SetScrollBarSize(length);
	}

	/// <summary>
	/// Marks the rows for refresh only when the sprite actually changes.
	/// </summary>
	public void SetMainIcon(int idx, Sprite sp)
	{
		if (_info[idx].sp != sp)
		{
			_update = true;
		}
		_info[idx].sp = sp;
	}

	public void SetElement(int idx, Sprite sp)
	{
		if (_info[idx].element != sp)
		{
			_update = true;
		}
		_info[idx].element = sp;
	}

	public override void Open(float time = 0f)
	{
		// The time argument is not passed on to base.Open.
		base.Open();
		
		SetupWindowScale(cDispNum);
		SetPositionXY(new Vector3(0f, 100f - 130f, 0f));

		UpdateInfo();
		SetOffsetNowReward();
	}

	const float cInfoY		= 130.0f;

	const float cCenterScale	= 3.03f;
	const float cSideScale		= 2.23f;

	private const float cChangeTime = 1f;
	private const float cTitleSizeY = 145f;

	/// <summary>
	/// Clamps to six rows and sets the bar to 130 px per row. With 6: the bar is 780, sc.y =
	/// 5*130/2+10 = 335, the info layer sits at 305 with z 5, and the upper and lower bars sit at
	/// +335 and -335. The side layers are stretched as in the ranking window.
	/// </summary>
	protected virtual void SetupWindowScale(int num)
	{
		Vector3 sc = Vector3.zero;
		sc.z = 5f;

		int disp = num;
		if (disp > cDispNum) disp = cDispNum;
		SetBarLength(disp * 130);
		// 上下の枠
		sc.y = (disp - 1) * cInfoY / 2 + 10;
		sc.y -= 30;			// 30pxずらす処理
		_ae.SetLayerPosition(ConvLayerIdx((int)eLayer.info), sc);
		sc.y += 30;
		_childInfo[(int)eChild.upper].gui.SetPositionXY(sc);
		_childInfo[(int)eChild.lower].gui.SetPosition(-sc);

		// 左右
		float baseSize = 0;
		Vector3 scale = Vector3.one;
		baseSize = _ae.GetLayer(ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * cCenterScale;
		baseSize = (baseSize + (sc.y * 2)) / baseSize;
		scale.y = baseSize;
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.c), scale);

		baseSize = _ae.GetLayer(ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * cSideScale;
		baseSize = (baseSize + (sc.y * 2)) / baseSize;
		scale.y = baseSize;
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.l), scale);
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.r), scale);
	}

	protected virtual void SetBtnEnabled(bool enabled)
	{
	}

	/// <summary>
	/// Does nothing before InitSetObjectNum has created the entries. It fills up to eight slots
	/// from the first visible index and stops at the end of the list, leaving later slots as they
	/// were.
	/// </summary>
	protected override void UpdateMenuIdx()
	{
		if (_info == null)
		{
			return;
		}
		int index = GetOfsBtnIdx(Offset);

		int hi;
		for (hi = 0; hi < cInfoNum; hi++)
		{
			var idx = index + hi;
            if ((idx) >= _info.Length)
            {
				break;
            }
			UpdateInfo(hi, idx);
		}
	}

	/// <summary>
	/// Opens the row again on every refresh. The title reads "Npt達成" for point entries and "min位 ～
	/// max位" for rank ranges.
	/// </summary>
	protected virtual void UpdateInfo(int ii, int idx, int move = 0)
	{
		if (idx >= 0)
		{
			CguiIEWrewardIcn gui = _childInfo[(int)eChild.item + ii].gui as CguiIEWrewardIcn;

			gui.Open();

			gui.SetEnableTitle(_info[idx].title);
			gui.SetEnableStamp(_info[idx].stamp);
            string title = string.Empty;
			if (_info[idx].count >= 0 )
			{
				title = _info[idx].count + "pt達成";
			}
			else
			{
				title = _info[idx].min + "位 ～ " + _info[idx].max + "位";
			}

			gui.SetTitle(title);

			gui.SetText(_info[idx].name, _info[idx].explain);
			gui.SetItem(_info[idx].sp, (int)_info[idx].masterId, _info[idx].num, (CguiCoIcnAll.eIconType)_info[idx].type, _info[idx].starNum);
			gui.SetElement(_info[idx].element);

			gui.SetNowReward(_info[idx].now);
		}
	}

	/// <summary>
	/// Sets each row's alpha from rt, its y offset in 145 px row heights. Slot 0 stays at or below
	/// 0.5; slot 1 is 1.5 minus rt, so rt 0.6 gives 0.9. Slot 6 ramps up from 0.25; slots after it
	/// stay at 0.25; the rest are fully opaque. _btnAlpha records whether each slot has alpha of at
	/// least 0.8.
	/// </summary>
	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		int bodyIdx = childIdx - m_startScrChildIdx;

		int dispObjNum		= m_dispObjColumn*m_dispObjRow - 1;
		int dispDuplicate	= m_dispObjColumn;
		int endObj			= dispObjNum + m_startSetBtn;

		float rt			= ofsVec.y / m_objSize.y;

		float a				= 1.0f;
		if (bodyIdx < dispDuplicate)
		{
			a = 0.5f-(Clerp.LerpSub(rt, 0.25f) * 0.5f);
		}
		else if (bodyIdx == dispDuplicate)
		{
			a = 1.0f-rt + 0.5f;
		}
		else if (endObj == bodyIdx)
		{
			a = 0.25f + (Clerp.LerpAdd(rt, 1.0f) * 1.3f);
		}
		else if (endObj < bodyIdx)
		{
			a = 0.25f;
		}
		_childInfo[bodyIdx+m_startScrChildIdx].gui.SetMasterColor(new Color(1, 1, 1, a));

		if (_btnAlpha != null)
		{
			if (_btnAlpha[bodyIdx] != (a >= 0.8f))
			{
				_btnAlpha[bodyIdx] = (a >= 0.8f);
			}
		}
	}

	protected virtual void ChildSetting()
	{
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();

        list.Add(_childInfo[(int)eOriginChild.empty]);

		list.Add(_childInfo[(int)eOriginChild.scrbar]);

		list.Add(_childInfo[(int)eOriginChild.upper]);
		list.Add(_childInfo[(int)eOriginChild.lower]);

		for (int ii = 0; ii < cInfoNum; ii++)
		{
			list.Add(_childInfo[(int)eOriginChild.item]);
		}

		// Gives twelve children: four fixed ones plus eight item rows.
		SetChildInfoArray(list.ToArray());
	}

	protected override void Init()
	{
		ChildSetting();

		base.Init();

		m_objScrType				= eScrollType.vertical;

		m_dispObjColumn				= 1;
		m_dispObjRow				= cDispNum;
		m_startScrChildIdx			= (int)eChild.item;
		// Six visible rows plus one extra, ending at child 11, the last item row.
		m_endScrChildIdx			= m_startScrChildIdx + m_dispObjRow + 1;
		m_duplicateChild			= true;
		m_objSize					= new Vector2(512f, cTitleSizeY);

		m_scrStartDragOfsX			= 10;
		m_scrStartDragOfsY			= 10;

		// One leading row before the button rows, so the fading bottom slot is at index 6.
		m_startSetBtn				= 1;

		m_ofsScrEnd					= 100f;

		SetScrollBar(_childInfo[(int)eChild.scrbar].gui);
		// Created after base.Init, so UpdateChildColor calls made before this skip the alpha
		// record.
		_btnAlpha = new bool[cInfoNum];
	}

	protected override void Begin()
	{
		base.Begin();

		CguiScrollBarBase scrbar = _childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		scrbar.SetScrollType(false);
	}

	protected override void Run()
	{
		base.Run();

		if (_update)
		{
			UpdateMenuIdx();
			_update = false;
		}

		_time += Ctime.GetUpdate();
	}
}
