/*
 * Shows a scrolling ranking list of players inside a framed window with a tab header, a bottom bar
 * and a centre caption. SetPlayerList stores the list, sizes the scroll range to its count, jumps
 * to a start index and fills the row children. UpdatePlayer rewrites six reusable row children
 * from the data at the current scroll index. Run repeats that refill whenever the resource manager
 * reports it has finished, and re-enables or disables row buttons when scrolling starts or stops.
 * GetPush polls the rows and leaves the chosen action in btnType and the row slot in btnIdx.
 */
using UnityEngine;
using System.Collections.Generic;
using elrinex.entity;

public class CguiIEWrankingSet : CguiScrollBase
{
	/// <summary>
	/// Child order after Init: scrollbar, upper, lower, six player rows at 3..8, then the caption
	/// at 9.
	/// </summary>
	private enum eChild
	{
		scrbar,
		upper,
		lower,

		player = 3,
		font = 3 + 6,
		num = 3 + 6 + 1,
	};
	/// <summary>
	/// Child order of the asset as authored, with a single player template at 3 that Init copies.
	/// </summary>
	private enum eOriginChild
	{
		scrbar,
		upper,
		lower,

		player = 3,
		font = 3 + 1,
		num = 3 + 1 + 1,
	};
	private enum eLayer
	{
		l,
		r,
		c,

		info,
	};

	private const int		cDispNum		= 5;
	private const int		cBtnNum			= 6;

	private System.Collections.Generic.List<CrankingData>	_playerList;

	/// <summary>
	/// Clamps to five rows and derives frame positions from the row count. With 5: sc.y =
	/// 4*120/2+10 = 250, so the info layer sits at 240, the upper bar at +250 and the lower bar at
	/// -250. Each side layer is then stretched vertically so its scaled sprite height grows by
	/// 2*sc.y.
	/// </summary>
	private void SetupWindowScale(int num)
	{
		Vector3 sc = Vector3.zero;

		int disp = num;
		if (disp > cDispNum) disp = cDispNum;
		// 上下の枠
		sc.y = (disp - 1) * cInfoY / 2 + 10;
		sc.y -= 10;			// 10pxずらす処理
		_ae.SetLayerPosition(ConvLayerIdx((int)eLayer.info), sc);
		sc.y += 10;
		_childInfo[(int)eChild.upper].gui.SetPositionXY(sc);
		_childInfo[(int)eChild.lower].gui.SetPositionXY(-sc);

		// 左右
		float baseSize = 0;
		Vector3 scale = Vector3.one;
		baseSize = _ae.GetLayer(ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * cCenterScale;
		// Ratio of the wanted height to the current one; for a scaled height h this is (h + 500) /
		// h when sc.y is 250.
		baseSize = (baseSize + (sc.y * 2)) / baseSize;
		scale.y = baseSize;
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.c), scale);

		baseSize = _ae.GetLayer(ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * cSideScale;
		baseSize = (baseSize + (sc.y * 2)) / baseSize;
		scale.y = baseSize;
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.l), scale);
		_ae.SetLayerScale(ConvLayerIdx((int)eLayer.r), scale);
	}

	public CguiIEWrankingSet() :
		base()
	{}
	
	public override void Open(float time = 0.0f)
	{
		// The frame is always laid out for the full five rows, whatever the list length.
		base.Open(time);
		SetupWindowScale(cDispNum);

		_childInfo[(int)eChild.scrbar].gui.SetPositionXY(new Vector3(0f, 760f - 1001f, 0f));
	}

	public void SetScrIdx(int idx)
	{
		// Converts an item index into the scroll offset in pixels, then re-lays the rows.
		Offset = GetHeightToIndexInfo(idx);
		UpdateSetInfo();
	}

	public override void InitSetObjectNum(int num)
	{
		base.InitSetObjectNum(num);
		UpdateSetInfo();
	}
	//------------------------------------------------------------
	public bool GetPush()
	{
		bool pushed = false;

		int push_btn = -1;
		if (IsScroll())
		{
			return false;
		}

		for (int ii = 0; ii < cBtnNum; ii++)
		{
			CguiIEWplayerData gui = _childInfo[(int)eChild.player + ii].gui as CguiIEWplayerData;

			push_btn = gui.GetMenuCtrl().GetLongPressBtn();
			if (push_btn != -1)
			{
				if (push_btn == 0)
				// 情報フォーカスだったら
				{
					push_btn = -1;	// 空振り
				}
			}

			// 長押しでなければ
			if (push_btn == -1)
			{
				push_btn = gui.GetMenuCtrl().GetPushBtn();
				if (push_btn != -1)
				// プッシュ
				{
					push_btn = 0;
				}
			}

			if (push_btn != -1)
			{
				_pushType = push_btn;
				_pushIdx = ii;
				return true;
			}

		}

		return pushed;
	}

	//------------------------------------------------------------

	protected override void Init()
	{
		// Rebuilds the child array before base.Init: the five original children are copied, then
		// the player template is inserted five more times at index 3. That yields six player rows
		// at 3..8 and moves the caption to 9, which is what eChild expects.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();

		for (int ii = 0; ii < (int)eOriginChild.num; ii++)
		{
			list.Add(_childInfo[ii]);
		}
		// プレイヤーの
		for (int ii = 0; ii < cDispNum; ii++)
		{
			list.Insert((int)eChild.player, _childInfo[(int)eOriginChild.player]);
		}

		SetChildInfoArray(list.ToArray());

		base.Init();

		m_objScrType				= eScrollType.vertical;

		// One column of five visible rows, each 512 by 130, scrolling vertically.
		m_dispObjColumn				= 1;
		m_dispObjRow				= cDispNum;
		m_startScrChildIdx			= (int)eChild.player;
		m_endScrChildIdx			= (int)eChild.player + cDispNum;
		m_duplicateChild			= true;
		m_objSize					= new Vector2(512f, 130f);

		m_initObjPos				= new Vector3(0f, 262f, 0f);

		m_scrStartDragOfsX			= 10;
		m_scrStartDragOfsY			= 10;

		// No leading rows are skipped when placing buttons; UpdateChildColor uses this to find the
		// fading last row.
		m_startSetBtn				= 0;

		m_ofsScrEnd					= 30f;

		SetScrollBar(_childInfo[(int)eChild.scrbar].gui);
	}

	protected override void Begin()
	{
		base.Begin();

		CguiIEWwindowUp gui_up = _childInfo[(int)eChild.upper].gui as CguiIEWwindowUp;
		gui_up.SetType(CguiIEWwindowUp.eType.ranking);

		CguiIEWwindowBottom gui_lower = _childInfo[(int)eChild.lower].gui as CguiIEWwindowBottom;
		gui_lower.SetType(CguiIEWwindowBottom.eType.ranking);


		CguiChangeSprite gui = _childInfo[(int)eChild.font].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject(0);
		font.SetColor(new Color32(85, 85, 85, 255));

		CguiScrollBarBase scrbar = _childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		scrbar.SetScrollBarSize(700);
		scrbar.SetScrollType(false);
	}

	/// <summary>
	/// Fades rows crossing the list edges using rt, the row's y offset from its start position in
	/// row heights. The first row fades out once rt passes 0.5: at 0.75 alpha is 0.5, at 1.0 it is
	/// 0. Rows from index 5 on fade in below 0.5: at 0.25 alpha is 0.5. Rows between are left as
	/// they are.
	/// </summary>
	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec)
	{
		int bodyIdx = childIdx - m_startScrChildIdx;

		int dispObjNum		= m_dispObjColumn*m_dispObjRow;
		int dispDuplicate	= m_dispObjColumn;
		int endObj			= dispObjNum + m_startSetBtn;

		float rt			= (ofsVec.y - m_initObjPos.y) / m_objSize.y;

		float a				= 1.0f;
		if (bodyIdx < dispDuplicate)
		{
			if (rt > 0.5f) a		= 1.0f - ((rt-0.5f)*2.0f);
			_childInfo[bodyIdx+m_startScrChildIdx].gui.SetMasterColor(new Color(1, 1, 1, a));
		}
		else if (endObj <= bodyIdx)
		{
			if (rt < 0.5f) a		= rt * 2.0f;
			_childInfo[bodyIdx+m_startScrChildIdx].gui.SetMasterColor(new Color(1, 1, 1, a));
		}
	}

	protected override void Run()
	{
		base.Run();

		// Refills the rows on every frame in which IsEnd(false) is true, so icons requested
		// earlier appear once loaded.
		if (CresourceManager.Instance.IsEnd(false))
		{
			UpdatePlayer();
		}

		bool is_scrl = IsScroll();
		// Acts only on a change of scroll state, not every frame. Rows holding data follow the
		// scroll state; rows past the end stay disabled.
		if (_prevScroll != is_scrl)
		{
			_prevScroll = is_scrl;

			for (int ii = 0; ii < cBtnNum; ii++)
			{
				CguiIEWplayerData gui = _childInfo[(int)eChild.player + ii].gui as CguiIEWplayerData;
				int idx = GetScrIdx() + ii;
				if (idx < ObjNum)
				{
					gui.GetMenuCtrl().SetBtnEnableAll(!is_scrl);
				}
				else
				{
					gui.GetMenuCtrl().SetBtnEnableAll(false);
				}
			}
		}
	}

	// スクロール開始地点に移動を開始する前の処理。
	// ひとまず、既存の子コントロールの移動を一時止める
	protected override void CalcStartMove()
	{
		// Clears any pending press and disables all six rows before the list moves.
		for (int ii = 0; ii < cBtnNum; ii++)
		{
			CguiIEWplayerData gui = _childInfo[(int)eChild.player + ii].gui as CguiIEWplayerData;
			gui.BtnClear();
			gui.GetMenuCtrl().SetBtnEnableAll(false);
		}
	}

	protected override void UpdateMenuIdx()
	{
		UpdatePlayer();
	}

	/// <summary>
	/// Index of the first visible item, derived from the current pixel offset.
	/// </summary>
	public int GetScrIdx()
	{
		return GetOfsBtnIdx(Offset);
	}

	public int GetUpPush()
	{
		return _childInfo[(int)eChild.upper].gui.GetMenuCtrl().GetPushBtn();
	}

	public int GetBottomPush()
	{
		return _childInfo[(int)eChild.lower].gui.GetMenuCtrl().GetPushBtn();
	}

	public void SetCenterText(string text)
	{
		CguiChangeSprite font = _childInfo[(int)eChild.font].gui as CguiChangeSprite;
		font.SetText(0, text);
	}

	public void SetArrow(bool prev, bool next)
	{
		CguiIEWwindowBottom gui = _childInfo[(int)eChild.lower].gui as CguiIEWwindowBottom;
		gui.SetArrow(prev, next);
	}
	
	/// <summary>
	/// Last seen scroll state for Run's change check; starts false, so the first scroll start is
	/// caught.
	/// </summary>
	private bool _prevScroll	= false;

	/// <summary>
	/// A null list becomes an empty one, which leaves every row disabled. InitSetObjectNum must run
	/// before SetScrIdx so the offset is computed from the new layout.
	/// </summary>
	public void SetPlayerList(System.Collections.Generic.List<CrankingData> playerList, int initIdx = 0)
	{
		if (playerList == null)
		{
			playerList = new System.Collections.Generic.List<CrankingData>();
		}

		_playerList = playerList;
		InitSetObjectNum(_playerList.Count);
		SetScrIdx(initIdx);
		UpdatePlayer();
	}

	const float cInfoY			= 120.0f;

	const float cCenterScale	= 3.03f;
	const float cSideScale		= 2.23f;

	/// <summary>
	/// Each row reads item di plus the scroll index. Rows with data get name, rank, ranking and
	/// points, then the god icon, level, rarity stars, element sprite and one sprite per rui kind,
	/// then the chara icon and its element. Rows past the end, or all rows when the list is empty,
	/// are disabled but keep their old contents.
	/// </summary>
	private void UpdatePlayer()
	{
		int di;
		if (_playerList != null && _playerList.Count > 0)
		{
			Sprite icon = null;
			Sprite element = null;
			for (di = 0; di < cBtnNum; di++)
			{
				int idx		= di + GetScrIdx();
				CguiIEWplayerData gui = _childInfo[di+(int)eChild.player].gui as CguiIEWplayerData;
				if (idx < _playerList.Count)
				{
					gui.SetRanking(_playerList[idx].name, _playerList[idx].rank, _playerList[idx].ranking, _playerList[idx].point);

					RarityMasterData rarity = Cserver.GetMasterRarity(_playerList[idx].gp.godRarityID);
					ElementMasterData god_element = Cserver.GetMasterElement(_playerList[idx].gp.elementID);
					icon = CresourceManager.Instance.GetAsset(_playerList[idx].gp.res_icon) as Sprite;
					// The element sprite comes from the first resource id of the element master
					// entry.
					element = CresourceManager.Instance.GetAsset((int)god_element.resourceId[0]) as Sprite;
					gui.SetGod(icon, _playerList[idx].gp.lv, rarity.starNum, element, _playerList[idx].gp.godID);

					Sprite[] rui = new Sprite[_playerList[idx].rui.Length];
					KindMasterData kind_data = null;
					for (int ri = 0; ri < _playerList[idx].rui.Length; ri++)
					{
						kind_data = Cserver.GetMasterKind(_playerList[idx].rui[ri]);
						// Each rui kind uses the second icon file id of its kind master entry.
						rui[ri] = CresourceManager.Instance.GetAsset((int)kind_data.iconFileId[1]) as Sprite;
					}
					gui.SetGodRui(rui);

					god_element = Cserver.GetMasterElement(_playerList[idx].cp.elementID);
					icon = CresourceManager.Instance.GetAsset(_playerList[idx].cp.res_icon) as Sprite;
					element = CresourceManager.Instance.GetAsset((int)god_element.resourceId[0]) as Sprite;
					gui.SetChara(_playerList[idx].cp.charaID, icon, _playerList[idx].cp.lv, element);

					gui.GetMenuCtrl().SetBtnEnableAll(true);
				}
				else
				{
					gui.GetMenuCtrl().SetBtnEnableAll(false);
				}
			}
		}
		else
		{
			for (di = 0; di < cBtnNum; di++)
			{
				CguiIEWplayerData gui = _childInfo[di+(int)eChild.player].gui as CguiIEWplayerData;
				gui.GetMenuCtrl().SetBtnEnableAll(false);
			}
		}
	}

	public void InitSetTabNum(int num)
	{
		CguiIEWwindowUp gui_up = _childInfo[(int)eChild.upper].gui as CguiIEWwindowUp;
		gui_up.InitSetTabNum(num);
	}

	public void SetTabText(int idx, string text)
	{
		CguiIEWwindowUp gui_up = _childInfo[(int)eChild.upper].gui as CguiIEWwindowUp;
		gui_up.SetTabStr(idx, text);
	}
	
	public int GetSelectTabIdx()
	{
		CguiIEWwindowUp gui_up = _childInfo[(int)eChild.upper].gui as CguiIEWwindowUp;
		return gui_up.GetSelectTabIdx();
	}

	/// <summary>
	/// Push type from GetPush: 0 for a tap, otherwise the long-pressed button index.
	/// </summary>
	private int		_pushType;
	public int btnType { get { return _pushType; } }

	private int		_pushIdx;
	public int btnIdx { get { return _pushIdx; } }
}
