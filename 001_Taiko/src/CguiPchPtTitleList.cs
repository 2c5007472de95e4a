/*
 * Shows a scrolling list of plain text names. Init rebuilds the children as a scroll bar, upper
 * and lower frames and 27 copies of one text row. Each refresh writes the text list into those
 * rows from the current top index. SetTextList supplies the names and resets scrolling, and the
 * window frame is laid out for 20 rows when opened. Pressed rows, tabs and lower buttons are
 * reported as indexes, and page numbers are passed on to the lower frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CguiPchPtTitleList : CguiScrollBase {
	//====基本処理====
	private const float cCenterScale = 3.03f;
	private const float cSideScale = 2.23f;

	/// <summary>
	/// 27 row children, matching m_endScrChildIdx - m_startScrChildIdx + 1 = 29 - 3 + 1.
	/// </summary>
	private const int cDispNum = 27;
	private const int cBtnNum = 27;
	private const float cInfoY = 30.0f;

	private enum eChild {
		scrbar,
		upper,
		lower,
		item,
	}

	private enum eUpdateFlg {
		info = 0x01,
		setting = 0x02,
	}

	private enum eFont{
		nonItem,
		num,
	}

	private enum eLayer {
		l,
		r,
		c,
		info,
	}
	private enum eOriginChild {
		scrbar,
		item,
		upper,
		lower,
	}
	private int _updateFlg;

	// アイテムの名称情報.
	private string[] _textList;

	/// <summary>
	/// Returns the entry index (row number plus top index) of the first row for which
	/// ChangeButtonState(fix) returns true, or -1 when no row does. Rows without a button are
	/// skipped.
	/// </summary>
	public int GetItemPushIdx(){
		int ret = -1;
		int i;
		for(i = 0; i < m_endScrChildIdx - m_startScrChildIdx + 1; i++){
			CbuttonCtrl btn = _childInfo[i + m_startScrChildIdx].gui.GetButtonCtrl();
			if(btn == null){
				continue;
			}
			//詳細窓開きっぱ対処
			if(btn.ChangeButtonState(eButtonState.fix)){
				ret = i + GetOfsBtnIdx(Offset);
				break;
			}
		}
		return ret;
	}

	// 押されたタブを取得する.
	public int GetTabPushIdx(){
		int ret = -1;
		// The frame may have no menu control, in which case -1 is returned, the same as for no
		// press.
		CmenuCtrl tabCtrl = _childInfo[(int)eChild.upper].gui.GetMenuCtrl();
		if(tabCtrl != null){
			ret = tabCtrl.GetPushBtn();
		}

		return ret;
	}

	// 押されたタブを取得する.
	public int GetLowerPushIdx(){
		int ret = -1;
		CmenuCtrl tabCtrl = _childInfo[(int)eChild.lower].gui.GetMenuCtrl();
		if(tabCtrl != null){
			ret = tabCtrl.GetPushBtn();
		}

		return ret;
	}


	public void SetPageIdx(int now, int max){
		// The lower child is a CguiPchFrmLower, which updates the page text and the arrows.
		CguiPchFrmLower gui = (CguiPchFrmLower)_childInfo[(int)eChild.lower].gui;
		gui.SetPageIdx(now, max);
	}

	// OpenとClose用の表示オブジェクト数の設定をオーバーロードする.
	public override void InitSetObjectNum(int num){
		base.InitSetObjectNum(num);
		// Each new object count starts scrolled to the top.
		Offset = 0.0f;
	}

	public void SetTextList(string[] text){
		// Must come before any refresh, since UpdateText reads _textList.
		this._textList = text;
		InitSetObjectNum(_textList.Length);
	}

	private void UpdateText(){
		for(int i = 0; i < cDispNum; i++){
			CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.item + i].gui;

			int arrayNum;
			// The scroll index already counts the buffer row above the top, so child i shows
			// entry top+i, as GetItemPushIdx reports it; indexes outside the range are left blank.
			arrayNum = GetScrIdx() + i;
			if(arrayNum > -1 && arrayNum < _textList.Length){
				gui.SetText((int)eFont.nonItem, _textList[arrayNum]);
			}else{
				gui.SetText((int)eFont.nonItem, string.Empty);
			}
		}
	}


	// 配列の中身をオブジェクトに反映させる.
	protected override void UpdateMenuIdx(){
		UpdateText();
	}

	protected override void UpdateChildDisp(int childIdx, bool isDisp){
		base.UpdateChildDisp(childIdx, isDisp);

		// Rows that become visible are opened again at once, with no transition time.
		if(isDisp){
			_childInfo[childIdx].gui.Open(0.0f);
		}
	}




	// 現状オリジナル設定も読んでいるため、このままにしていますが、
	// 共通部分だけ分散させても良いと思います.
	public override void Open(float time = 0.0f){
		base.Open(time);

		// 窓のスケールを調整する.
		SetupWindowScale(20);
		// After layout, the scroll bar is placed at a fixed offset below the centre.
		_childInfo[(int)eChild.scrbar].gui.SetPositionXY(new Vector3(0.0f, -267.0f, 0.0f));
	}

	// 窓のスケールを調整する.
	private void SetupWindowScale(int num){
		// ±10は、中心と上下の突き合わせ分.
		Vector3 ofsInfo = Vector3.zero;

		// 指定数が最大数を上回らないように制限する.
		int dispNum = num;
		if(dispNum > cDispNum){
			dispNum = cDispNum;
		}

		// 窓の上位置を計算.
		ofsInfo.y = (dispNum - 1) * cInfoY / 2.0f + 10.0f;
		// For the 20 rows that Open asks for, 19 * 30 / 2 + 10 = 295, so the info layer sits at
		// 285 and the frames at +295 and -295.
		ofsInfo.y -= 10.0f;

		// サイズを調整する.
		_ae.SetLayerPosition(this.ConvLayerIdx((int)eLayer.info), ofsInfo);
		ofsInfo.y += 10.0f;
		// 調整した位置を与えて、窓の上下を調整する.
		_childInfo[(int)eChild.upper].gui.SetPositionXY(ofsInfo);
		_childInfo[(int)eChild.lower].gui.SetPositionXY(-ofsInfo);

		// スケールを調整する.
		float scale = 0.0f;
		Vector3 vec = Vector3.one;
		scale = _ae.GetLayer(this.ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * cCenterScale;
		// Scales the layer so its height gains 2 * ofsInfo.y. A centre sprite 100 high gives (303
		// + 590) / 303, about 2.95.
		scale = (scale + ofsInfo.y * 2.0f) / scale;
		vec.y = scale;
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.c), vec);

		scale = _ae.GetLayer(this.ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * cSideScale;
		scale = (scale + ofsInfo.y * 2.0f) / scale;
		vec.y = scale;
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.l), vec);
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.r), vec);
	}


	protected override void Init(){
		// 子供の情報を作る.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();

		// スクロールバー以外を復帰させる.
		list.Add(_childInfo[(int)eOriginChild.scrbar]);
		list.Add(_childInfo[(int)eOriginChild.upper]);
		list.Add(_childInfo[(int)eOriginChild.lower]);

		// z is set on the template before it is copied into every row slot.
		SetChildPosZ((int)eOriginChild.item, -40.0f);
		// 子供リストを設定する.
		for(int i = 0; i < cDispNum; i++){
			// The new order is scroll bar, upper, lower, then the rows from index 3, which matches
			// eChild.
			list.Add(_childInfo[(int)eOriginChild.item]);
		}

		SetChildInfoArray(list.ToArray());


		base.Init();

		// 行追加型か列追加型か.
		this.m_objScrType = eScrollType.vertical;

		// 一行毎に出すアイテムの数.
		this.m_dispObjColumn = 1;
		// 表示アイテムの行数.
		this.m_dispObjRow = 25;

		// 子供のインデックス(3～29).
		this.m_startScrChildIdx = (int)eChild.item;
		// 3 + 25 + 1 = 29, so children 3 to 29 scroll.
		this.m_endScrChildIdx = m_startScrChildIdx + m_dispObjRow + 1;
		// 複製した子供を作成する.
		this.m_duplicateChild = true;
		// 各アイテムの縦と横.
		this.m_objSize = new Vector2(512.0f, cInfoY);

		// スクロール開始位置.
		this.m_initObjPos = new Vector3(-255.0f, 370, 0.0f);
		// スクロールの反応開始位置.
		this.m_scrStartDragOfsX = 10;
		this.m_scrStartDragOfsY = 10;
		// 何番目に操作ボタンが来るか.
		this.m_startSetBtn = 1;
		// スクロールの終端位置との差.
		this.m_ofsScrEnd = cInfoY;


		// 基本スクロールバーにコントロールさせる.
		// 中身のボタンは問わず、スクロールバーのみ動かしたい場合に使用する.
		SetScrollBar(_childInfo[(int)eChild.scrbar].gui);
	}

	protected override void Begin(){
		base.Begin();

		// 見た目の操作上、クリックできた方がよい.
		CguiScrollBarBase gui = (CguiScrollBarBase)_childInfo[(int)eChild.scrbar].gui;

		// The bar size here is fixed at 700 rather than derived from the row count.
		gui.SetScrollBarSize(700);
		gui.SetScrollType(false);

		// Every row's text is anchored middle-left, at size 22, in grey.
		for(int i = 0; i < cDispNum; i++){
			CguiChangeSprite gui_cs = (CguiChangeSprite)_childInfo[(int)eChild.item + i].gui;
			CfontObject font = gui_cs.GetFontObject((int)eFont.nonItem);
			font.SetAnchor(eFontAnchor.ml);
			font.SetFontSize(22.0f);
			font.SetColor(new Color32(85,85,85,255));
		}
	}

	protected override void Run(){
		base.Run();
	}

	/// <summary>
	/// Entry index of the top row, used both for laying out text and for reporting presses.
	/// </summary>
	public int GetScrIdx(){
		return GetOfsBtnIdx(Offset);
	}
}
