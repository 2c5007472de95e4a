/*
 * Builds the scrolling list of purchasable entries. The caller sizes it with InitSetObjectNum,
 * fills each entry through the Set methods, and the class copies the entries into a fixed pool of
 * row children, starting at the top visible index. Setters raise _update, and on the next Run the
 * rows are rebuilt. Each Run also lets row buttons work only while the list is not scrolling, and
 * flips limited entries between two displays on a timer. Chosen quantities are remembered per item
 * ID in _multiplDic, so UpdatePur can restore them after the entry array is rebuilt, and Close
 * forgets them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パートスクロール特殊処理.
/// </summary>
public class CguiPcPurchasePt : CguiScrollBase {
	// --------------------------------------------------
	// 列挙的な意味のあるローカル変数用クラスを作る.
	// --------------------------------------------------
	private enum eLayer {
		l,
		r,
		c,
		info,
	}

	private enum eChild {
		scrbar,
		upper,
		lower,
		text,
		pur,
	}

	private enum eOriginChild {
		text,
		scrbar,
		upper,
		lower,
		pur,
	}

	/// <summary>
	/// One purchasable entry. A negative nokori means no remaining-count cap, because clamping and
	/// the limited display both require nokori &gt;= 0. When btn is set, price and item count are
	/// shown multiplied by multipl.
	/// </summary>
	private struct sPur{
		public string name;
		public int val;
		public bool bonus;
		public int pay;
		public bool stamp;
		public int num;
		public bool enable;
		public Sprite sp;
		public bool yen;
		public int nokori;
		public bool limit;
		public string explain;
		public string explain2;

		public bool btn;
		public int multipl;
		public int max;
		public int itemID;
		public float playBackPos;
	};
	/// <summary>
	/// Chosen multiplier per itemID. SetNum fills it, UpdatePur reads it back and Close clears it.
	/// CreateArray does not replace it, so choices survive a new entry array.
	/// </summary>
	private Dictionary<int, int> _multiplDic;
	private sPur[] _purInfo;
	/// <summary>
	/// Per visible row, whether the row's alpha in UpdateChildColor reached 0.8. A row's buttons
	/// work only when this flag and _enabled hold and the list is not scrolling.
	/// </summary>
	private bool[] _btnAlpha;
	private bool _enabled;
	/// <summary>
	/// Dirty flag raised by setters. Run rebuilds the rows and clears it.
	/// </summary>
	protected bool _update = false;
	private bool _purchase;

	/// <summary>
	/// Time accumulated from Ctime.GetUpdate since the last flip of _limit.
	/// </summary>
	private float _time = 0f;
	/// <summary>
	/// Which of the two displays limited entries show. It is flipped each time _time reaches
	/// cChangeTime.
	/// </summary>
	private bool _limit = false;
	/// <summary>
	/// Top entry index from the previous UpdateMenuIdx, used to work out how many rows the list has
	/// moved.
	/// </summary>
	private int _end = 0;

	/// <summary>
	/// Number of row children and of rows counted for the bar. InitSetObjectNum switches these to 6
	/// and 3 for the LiBao layout, with cInfoY 260 instead of 130.
	/// </summary>
	protected int cPurNum = 9;
	protected int cDispNum = 6;
	private float cInfoY = 130f;

	//====基本処理====
	private const float cCenterScale = 3.03f;
	private const float cSideScale = 2.23f;
	private const float cChangeTime = 1.0f;

	/// <summary>
	/// Stores the flag that SetBtnEnabled folds into every row on each Run, and applies it to all
	/// lower-frame buttons at once.
	/// </summary>
	public void SetEnabled(bool enabled){
		_enabled = enabled;
		_childInfo[(int)eChild.lower].gui.GetMenuCtrl().SetBtnEnableAll(enabled);
	}

	/// <summary>
	/// Restores the multiplier for every entry whose itemID was recorded by SetNum, then caps it at
	/// nokori when a cap exists. For example, a stored 5 with nokori 2 becomes 2. The rows are then
	/// refreshed directly instead of waiting for Run.
	/// </summary>
	public void UpdatePur(){
		for(int i=0; i<_purInfo.Length; i++){
			if(_multiplDic.ContainsKey(_purInfo[i].itemID)){
				_purInfo[i].multipl = _multiplDic[_purInfo[i].itemID];
			}
		}
		for(int i=0; i<_purInfo.Length; i++){
			if(_purInfo[i].nokori >= 0){
				if(_purInfo[i].multipl > _purInfo[i].nokori){
					_purInfo[i].multipl = _purInfo[i].nokori;
				}
			}
		}

		UpdateSetInfo();
		UpdateMenuIdx();
	}

	/// <summary>
	/// Fills the base fields of entry idx. InitSetObjectNum replaces the array, so these calls must
	/// come after it. This setter does not raise _update.
	/// </summary>
	public void SetPurInfo(
		int idx,
		string name, int val, bool bonus,
		int num, int itemID = 0, int pay = 0){
			_purInfo[idx].name = name;
			_purInfo[idx].val = val;
			_purInfo[idx].bonus = bonus;
			_purInfo[idx].pay = pay;

			_purInfo[idx].num = num;

			_purInfo[idx].itemID = itemID;
	}

	/// <summary>
	/// Sets the limit flag and the remaining count. A negative nokori turns off both the cap and
	/// the limit animation.
	/// </summary>
	public void SetPurInfo2(
		int idx,
		bool limit, int nokori){
			_purInfo[idx].limit = limit;
			_purInfo[idx].nokori = nokori;
	}

	public void SetStamp(int idx, bool stamp){
		// Only a real change raises _update, so repeating the same value costs no refresh.
		if(stamp != _purInfo[idx].stamp){
			_update = true;
		}
		_purInfo[idx].stamp = stamp;
	}

	public void SetEnable(int idx, bool enable){
		if(enable != _purInfo[idx].enable){
			_update = true;
		}
		_purInfo[idx].enable = enable;
	}

	/// <summary>
	/// Clamps the quantity to nokori when nokori &gt;= 0: num 5 with nokori 3 stores 3, while
	/// nokori -1 leaves 5. It always requests a refresh and records the result under itemID so
	/// UpdatePur can reapply it. Entries with itemID 0 are not recorded.
	/// </summary>
	public void SetNum(int idx, int num){
		if(_purInfo[idx].nokori >= 0){
			if(num > _purInfo[idx].nokori){
				num = _purInfo[idx].nokori;
			}
		}
		_purInfo[idx].multipl = num;
		_update = true;

		if(_purInfo[idx].itemID != 0){
			if (!_multiplDic.ContainsKey(_purInfo[idx].itemID)) {
				_multiplDic.Add(_purInfo[idx].itemID, _purInfo[idx].multipl);
			} else {
				_multiplDic[_purInfo[idx].itemID] = _purInfo[idx].multipl;
			}
		}
	}

	/// <summary>
	/// Turning the plus button on resets the quantity to 1. Turning it off keeps multipl, which
	/// UpdateInfo then ignores for price and count.
	/// </summary>
	public void SetPlusBtn(int idx, bool btn){
		if(btn != _purInfo[idx].btn){
			_update = true;
		}
		_purInfo[idx].btn = btn;
		if(btn){
			_purInfo[idx].multipl = 1;
		}
	}

	public void SetSprite(int idx, Sprite sp){
		// Indexes past the entry array are ignored here, unlike in the other setters.
		if(idx >= _purInfo.Length){
			return;
		}
		if(sp != _purInfo[idx].sp){
			_update = true;
		}
		_purInfo[idx].sp = sp;
	}

	/// <summary>
	/// SetYen and the explain setters do not raise _update, so their values appear on the next row
	/// refresh.
	/// </summary>
	public void SetYen(int idx, bool yen){
		_purInfo[idx].yen = yen;
	}

	public void SetExplain(int idx, string explain){
		_purInfo[idx].explain = explain;
	}

	public void SetExplain2(int idx, string explain2){
		_purInfo[idx].explain2 = explain2;
	}

	public void SetTitle(CpurchaseView.eType type){
		CguiPcGemInfo gui = (CguiPcGemInfo)_childInfo[(int)eChild.upper].gui;
		gui.SetTitle(type);
		// _purchase is passed to each row's SetValue. It is true only for the purchase and LiBao
		// types.
		_purchase = (type==CpurchaseView.eType.purchase)
					|| (type==CpurchaseView.eType.LiBao);
	}

	/// <summary>
	/// pushBtn is an entry index as returned by GetPushBtn, not a row index.
	/// </summary>
	public int GetPayGem(int pushBtn){
		return _purInfo[pushBtn].val;
	}

	public bool GetEnable(int pushBtn){
		return _purInfo[pushBtn].enable;
	}

	public bool GetYen(int pushBtn){
		return _purInfo[pushBtn].yen;
	}

	public int GetMultipl(int pushBtn){
		return _purInfo[pushBtn].multipl;
	}

	public int GetLowerBtn(){
		return _childInfo[(int)eChild.lower].gui.GetMenuCtrl().GetPushBtn();
	}

	public int GetUpBtn(){
		return _childInfo[(int)eChild.upper].gui.GetMenuCtrl().GetPushBtn();
	}

	public bool GetBtnEnable(){
		CguiPcLaw gui = (CguiPcLaw)_childInfo[(int)eChild.lower].gui;
		return gui.GetBtnEnable();
	}

	// 押されたボタンのインデックスを取得する.
	public virtual int GetPushBtn(ref int type){
		// Checks the row children in order and takes the first with a pushed button. The row
		// number plus the top entry index from GetOfsBtnIdx gives the entry index; for example,
		// row 2 with top 4 is entry 6. type receives the button index inside that row. When
		// nothing was pushed, the method returns -1 and leaves type untouched.
		int ret = -1;
		for(int i = 0; i < cPurNum; i++){
			CguiPcPurInfo child = (CguiPcPurInfo)_childInfo[i + (int)eChild.pur].gui;

			int pushBtn = child.GetMenuCtrl().GetPushBtn();
			if(pushBtn != -1){
				ret = i + GetOfsBtnIdx(Offset);
				type = pushBtn;
				break;
			}
		}
		return ret;
	}

	// 押されたボタンのインデックスを取得する.
	public virtual int GetPushBtn(){
		// Same scan as the overload above, without reporting which button in the row was pushed.
		int ret = -1;
		for(int i = 0; i < cPurNum; i++){
			CguiPcPurInfo child = (CguiPcPurInfo)_childInfo[i + (int)eChild.pur].gui;

			if(child.GetMenuCtrl().GetPushBtn() != -1){
				ret = i + GetOfsBtnIdx(Offset);
				break;
			}
		}
		return ret;
	}

	//押されたボタンの種類を取得（0で購入ボタン,1+でアイテム使用）
	public int GetPushBtnType(int idx){
		return 0;
	}

	public bool CheckGateLength(int btn){
		// True when btn is below the entry count.
		if(_purInfo.Length <= btn){
			return false;
		}
		return true;
	}

	// 子コントロールのイベントシステムを設定する.
	// 親のCguiのCmtUIEventSystemでは親子が逆のため、Initにて読んで設定する処理を用意しました.
	public void SetPadEventSystem(mt.ui.CmtUIEventSystem eventSystem){
		// バーの方を使用する.
		this.m_pad.SetEventSystem(eventSystem);
	}

	public void InitSetObjectNum(int num, CpurchaseView.eType type = CpurchaseView.eType.purchase){
		// 初期化したオブジェクト数をセットする.
		base.InitSetObjectNum(num);
		// A new array drops all entry data set earlier, so the Set methods must be called after
		// this.
		CreateArray(num);

		Offset = 0;

		// LiBao uses six taller rows (260) with three shown. Every other type uses nine rows 130
		// high, with six shown.
		if(type== CpurchaseView.eType.LiBao){
			cPurNum = 6;
			cDispNum = 3;
			cInfoY = 260;
		}else{
			cPurNum = 9;
			cDispNum = 6;
			cInfoY = 130;
		}

		// The row count and size set in Init are overwritten here for the chosen layout.
		m_dispObjRow = cPurNum - 2;
		m_objSize = new Vector2(512.0f, cInfoY);

		//背景の登録
		SetBacktype (type);

		// InitOpen opens the window, which also runs SetupWindowScale.
		InitOpen ();

		FontSetting (num);
	}

	protected virtual void SetBacktype(CpurchaseView.eType type = CpurchaseView.eType.purchase){
		//背景の登録ｘ９
		for(int i = 0; i < cPurNum; i++){
			// Guards against a child array that holds fewer than cPurNum rows.
			if(i < _childInfo.Length - (int)eChild.pur){
				CguiPcPurInfo child = _childInfo[i + (int)eChild.pur].gui as CguiPcPurInfo;
				if(child != null){
					child.SetBacktype(type);
				}
			}
			
		}
	}

	protected virtual void FontSetting(int num){
		//０表記にフォント追加.
		CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.text].gui;

		//改めて正しいのを持ってくる.
		CfontObject font = gui.GetFontObject(0);

		// An empty list shows a master text message, centred and grey. Otherwise the message is
		// cleared.
		if(num == 0){
			//(属性の変更)
			font.SetAnchor(eFontAnchor.mc);
			font.SetFontSize(20.0f);
			font.SetColor(new Color(0.33f,0.33f,0.33f));

			//文言変更.
			font.SetText(Cserver.GetMasterTextText(411));
		}else{
			font.SetText(string.Empty);
		}
	}

	//このクラスを継承したものが初期化の設定をしやすいようにオープン直接前関数に処理を用意した.
	//(継承先で新規の初期化..追加して利用できるように.)
	protected virtual void InitOpen(){
		//特別な初期化設定は無い.
		//中身がカラの場合はここ....
		Open (0.0f);
	}

	// 配列を生成する.
	protected virtual void CreateArray(int num){
		this._purInfo = new sPur[num];
	}

	// 全スクロールを一時的に使用不可にする.
	public void SetScrollEnabled(bool enabled){
		m_pad.SetBtnEnable(enabled);
	}

	public void SetLaw(CpurchaseView.eType type){
		CguiPcLaw gui = (CguiPcLaw)_childInfo[(int)eChild.lower].gui;
		// Only the purchase type passes true. Every other type, LiBao included, passes false.
		if (type != CpurchaseView.eType.purchase ) {
			//特別扱いに切り替える.
			gui.SetLaw(false);
		} else {
			//特別扱い更新.
			gui.SetLaw(true);
		}
	}

	// 詳しくはの表示/非表示を切り替える
	public void SetDetail(bool visible){
		CguiPcLaw gui = (CguiPcLaw)_childInfo[(int)eChild.lower].gui;
		gui.SetDetail( visible );
	}

	// スクロールバーの大きさを設定する.
	public void SetBarLength(int length){
		// Child 0 is taken as the scroll bar here and in Begin.
		CguiScrollBarBase gui = (CguiScrollBarBase)_childInfo[0].gui;
		gui.SetScrollBarSize(length);
	}

	public override void Open(float time = 0.0f){
		// 現状オリジナル設定も読んでいるため、このままにしていますが、
		// 共通部分だけ分散させても良いと思います.
		base.Open(time);

		// 窓のスケールを調整する.
		SetupWindowScale(6);

		// 60式詰め対処.
		SetPositionXY( new Vector3(0,-30) );
	}

	// ギフトボタンを作る.
	public void SetLibao(bool btn){
		CguiPcGemInfo gui = (CguiPcGemInfo)_childInfo[(int)eChild.upper].gui;
		gui.setLibao( btn );
	}

	public override void Close(){
		base.Close();
		_multiplDic.Clear ();
	}

	// 窓のスケールを調整する.
	protected virtual void SetupWindowScale(int num){
		// ±10は、中心と上下の突き合わせ分.
		Vector3 ofsInfo = Vector3.zero;
		ofsInfo.z = 5.0f;

		// 指定数が最大数を上回らないように制限する.
		int dispNum = num;
		// num only sets the bar length. Open passes 6, giving 6 * 130 or 3 * 260, which is 780 in
		// both layouts.
		if(dispNum > cDispNum){
			dispNum = cDispNum;
		}

		//スクロールバーの指定数の設定.
		SetBarLength(dispNum * (int)cInfoY);

		// 窓の上位置を計算（上位置が基本となり、あとは封緘に計算した値を適応する）.
		ofsInfo.y = 335.0f;
		// The info layer sits 10 below the fixed top of 335. The upper and lower frames sit at
		// +335 and -335 once the 10 is added back.
		ofsInfo.y -= 10.0f;

		// サイズを調整する.
		_ae.SetLayerPosition(this.ConvLayerIdx((int)eLayer.info), ofsInfo);
		ofsInfo.y += 10.0f;
		// 調整した位置を与えて、窓の上下を調整する.
		_childInfo[(int)eChild.upper].gui.SetPositionXY(ofsInfo);
		_childInfo[(int)eChild.lower].gui.SetPosition(-ofsInfo);

		// スケールを調整する.
		float scale = 0.0f;
		Vector3 vec = Vector3.one;
		scale = _ae.GetLayer(this.ConvLayerIdx((int)eLayer.c)).GetSpriteSize().y * cCenterScale;
		// Stretches the layer so its scaled height grows by the full frame span, 2 * ofsInfo.y.
		// For a centre sprite 100 high, the 303 base becomes (303 + 670) / 303, about 3.21.
		scale = (scale + ofsInfo.y * 2.0f) / scale;
		vec.y = scale;
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.c), vec);

		// Side layers use the smaller base factor, and the left and right layers share one y
		// scale.
		scale = _ae.GetLayer(this.ConvLayerIdx((int)eLayer.l)).GetSpriteSize().y * cSideScale;
		scale = (scale + ofsInfo.y * 2.0f) / scale;
		vec.y = scale;
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.l), vec);
		_ae.SetLayerScale(this.ConvLayerIdx((int)eLayer.r), vec);
	}


	// ボタン操作の可否を設定する.
	protected virtual void SetBtnEnabled(bool enabled){
		for(int i = 0; i < cPurNum; i++){
			// 中身の配置を埋め込みで設定する.
			CguiPcPurInfo child = (CguiPcPurInfo)_childInfo[i + (int)eChild.pur].gui;

			// A row accepts presses only when the caller allows it (not scrolling), the row is
			// nearly opaque and the whole list is enabled.
			child.SetBtnEnabled(enabled && _btnAlpha[i] && _enabled);
		}
	}

	// 配列の中身をオブジェクトに反映させる.
	protected override void UpdateMenuIdx(){
		// NULLでは処理しない.
		if(_purInfo == null){
			return;
		}

		// btnTop can be below zero for the row above the top, and UpdateInfo skips negative
		// indexes. The loop stops at the end of the entry array.
		float ofs = Offset;
		int btnTop = GetOfsBtnIdx(ofs);
		int cnt;
		for(cnt = 0; cnt < cPurNum; cnt++){
			// btnTop - _end is how far the list moved since the last refresh. UpdateInfo uses it
			// to find the row that showed the same entry before.
			int arrayNum = btnTop + cnt;
			if(arrayNum >= _purInfo.Length){
				break;
			}

			// アイテム情報反映.
			UpdateInfo(cnt, arrayNum, btnTop - _end);
		}
		// Saved after the loop so that the next refresh measures movement from here.
		_end = btnTop;
	}

	protected virtual void UpdateInfo(int ii, int idx, int move = 0){
		// 参照する情報を設定（アイテムX,3）
		CguiPcPurInfo child = (CguiPcPurInfo)_childInfo[(int)eChild.pur + ii].gui;

		//情報更新
		if(idx >= 0){
			child.SetBonus(_purInfo[idx].bonus);
			child.SetName(_purInfo[idx].name);
			child.SetEnable(_purInfo[idx].enable);

			child.SetItem(_purInfo[idx].sp);

			// With the plus button, price and count scale by the quantity, taking 0 as 1. For
			// example, val 100, num 5 and multipl 3 show 300 and 15.
			if(_purInfo[idx].btn){
				int mult = _purInfo[idx].multipl;
				if(mult == 0){
					mult = 1;
				}

				child.SetValue(_purInfo[idx].val * mult, _purchase, _purInfo[idx].yen);

				child.SetItemNum(mult * _purInfo[idx].num);
			}else{
				child.SetValue(_purInfo[idx].val, _purchase, _purInfo[idx].yen);
				child.SetItemNum(_purInfo[idx].num);
			}

			if (_purInfo[idx]. explain != null) {
				// Literal backslash-n pairs in the text become line breaks. The result is written
				// back into the entry, so later refreshes find nothing to replace.
				if(_purInfo[idx]. explain. Contains( "\\n" )){
					_purInfo[idx].explain = _purInfo[idx].explain.Replace( "\\n", "\n" );
				}
			}

			child.SetExplain(_purInfo[idx].explain);

			if (_purInfo[idx].explain2 != null) {
				if(_purInfo[idx]. explain2. Contains( "\\n" )){
					_purInfo[idx].explain2 = _purInfo[idx].explain2.Replace( "\\n", "\n" );
				}
			}
			child.SetExplain2(_purInfo[idx].explain2);

			child.SetPlusBtn(_purInfo[idx].btn, _purInfo[idx].multipl, _purInfo[idx].nokori);

			// 再生位置を考えて切り替える.
			float pos = 0.0f;
			// For a limited entry, the animation position is read from the row that showed it
			// before the move. After scrolling one row down, move is 1, so row 0 reads row 1. If
			// that row lies outside the pool, pos stays 0.
			if(((ii + move) < cPurNum) && ((ii + move) >= 0)){
				CguiPcPurInfo prev = (CguiPcPurInfo)_childInfo[(int)eChild.pur + ii + move].gui;
				if(_purInfo[idx].limit && (_purInfo[idx].nokori >= 0)){
					pos = prev.GetPlayBackPos(_limit);
				}
			}

			child.SetActiveLimit(_purInfo[idx].limit, pos);

			child.SetNokori(_purInfo[idx].nokori, pos);

			// Applies the current phase of _limit at once instead of waiting for the next timer
			// flip.
			if(_purInfo[idx].limit && (_purInfo[idx].nokori >= 0)){
				child.ChangeDisp(_limit, pos);
			}
		}
	}

	//---  ここから ---
	protected override void UpdateChildColor(int childIdx, Vector3 ofsVec){
		// Alpha depends on where a row sits: rows before top fade out, the top row runs down from
		// 1.5 as val grows, rows from under onward fade in, and the rest stay opaque. val is the
		// row's offset measured in row heights. With 9 rows, m_dispObjRow is 7, so halfRow is 6,
		// top is 1 and under is 7.
		int idx = childIdx - m_startScrChildIdx;

		int halfRow = m_dispObjColumn * m_dispObjRow - 1;

		int top = m_dispObjColumn;

		int under = halfRow + m_startSetBtn;

		float val = ofsVec.y/ m_objSize.y;

		float alp = 1.0f;
		if(idx < top){
			alp = 0.5f - Clerp.LerpSub(val, 0.25f) * 0.5f;
		}else if(idx == top){
			// For example, val 0.5 gives 1.0, while val 0.8 gives 0.7. That falls below 0.8, which
			// turns off the row's buttons.
			alp = 1.0f - val + 0.5f;
		}else if(under == idx){
			alp = 0.25f + Clerp.LerpAdd(val, 1.0f) * 0.75f;
		}else if(under < idx){
			alp = -1.5f + Clerp.Lerp(val, 1.0f) * 1.75f;
		}else{
			alp = 1.0f;
		}

		alp = Mathf.Clamp01(alp);
		_childInfo[idx + m_startScrChildIdx].gui.SetMasterColor(new Color(1.0f, 1.0f, 1.0f, alp));

		//追加.
		//ここでボタンの押下可能かどうかに関わる色の変調用データをとってくる（ボタンが押下可能に関わる値を変更する）
		if(_btnAlpha != null){
			// Rows with alpha 0.8 or more count as usable in SetBtnEnabled.
			if(_btnAlpha[idx] != (alp >= 0.8f)){
				_btnAlpha[idx] = (alp >= 0.8f);
			}
		}
	}
	//---  ここまで ---

	// 子供のチャイルド設定を作る.
	protected virtual void ChildSetting(){
		// 子供の情報を作る.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();

		// 上下の中身とスクロールバーを復帰させる.
		list.Add(_childInfo[(int)eChild.upper]);
		list.Add(_childInfo[(int)eChild.lower]);
		list.Add(_childInfo[(int)eChild.text]);
		list.Add(_childInfo[(int)eChild.scrbar]);

		// The same row entry is added once per row after the four fixed children, which is why
		// m_startScrChildIdx is 4.
		for(int i = 0; i < cPurNum; i++){
			list.Add(_childInfo[(int)eChild.pur]);
		}

		SetChildInfoArray(list.ToArray());
	}

	protected override void Init(){
		// ChildSetting runs before base.Init. _btnAlpha takes its size from cPurNum as it stands
		// at this point.
		ChildSetting();

		base.Init();

		// 行追加型か列追加型か.
		this.m_objScrType = eScrollType.vertical;

		// 一行毎に出すアイテムの数.
		this.m_dispObjColumn = 1;
		// 表示アイテムの行数.
		this.m_dispObjRow = cPurNum-2;

		// 子供のインデックス(0～1はスクロールバー).
		this.m_startScrChildIdx = 4;
		// The end index is start plus rows plus one: 4 + 7 + 1 = 12 with the default nine rows.
		this.m_endScrChildIdx = m_startScrChildIdx + m_dispObjRow + 1;
		// 複製した子供を作成する.
		this.m_duplicateChild = true;
		// 各アイテムの縦と横.
		this.m_objSize = new Vector2(512.0f, cInfoY);

		// スクロールの反応開始位置.
		this.m_scrStartDragOfsX = 10;
		this.m_scrStartDragOfsY = 10;
		// 何番目に操作ボタンが来るか.
		this.m_startSetBtn = 1;
		// スクロールの終端位置との差.
		this.m_ofsScrEnd = 130.0f;

		// 基本スクロールバーにコントロールさせる.
		// 中身のボタンは問わず、スクロールバーのみ動かしたい場合に使用する.
		SetScrollBar(_childInfo[(int)eChild.scrbar].gui);

		_btnAlpha = new bool[cPurNum];
		_enabled = true;

		// Created here and cleared only by Close, so remembered quantities last as long as the
		// object.
		_multiplDic = new Dictionary<int, int>();
	}

	protected override void Begin(){
		base.Begin();

		// 見た目の操作上、クリックできた方がよい.
		CguiScrollBarBase gui = (CguiScrollBarBase)_childInfo[0].gui;
		gui.SetScrollType(false);
	}

	protected override void Run(){
		base.Run();
		// ボタン操作の可否を更新する(全体を没収できるかを調べる).
		SetBtnEnabled(!IsScroll());

		// Rows are rebuilt at most once per Run, however many setters raised the flag.
		if(_update){
			// パーパフォーマンスの向上のために、必用になったときだけ行う.
			UpdateMenuIdx();
			_update = false;
		}

		// 制限が存在する場合の作業を行う.
		if(_purInfo != null){
			// Each time the accumulated time reaches cChangeTime, the limited entries on screen
			// switch display together, restarting at position 0. _time keeps growing even before
			// any entries exist.
			if(_time >= CguiPcPurchasePt.cChangeTime)
			{
				_limit = !_limit;
				int cnt;
				float ofs = Offset;
				int btnTop = GetOfsBtnIdx(ofs);
				for(cnt = 0; cnt < cPurNum; cnt++){
					int arrayNum = btnTop + cnt;
					if(arrayNum >= _purInfo.Length){
						break;
					}

					// 兼用項目の儀エラーが発生したりする.
					if(arrayNum >= 0){
						// 制限者用項目だけ適応する.
						if (_purInfo[arrayNum].limit && (_purInfo[arrayNum].nokori >= 0) ){
							CguiPcPurInfo child = (CguiPcPurInfo)_childInfo[(int)eChild.pur + cnt].gui;
							child.ChangeDisp(_limit, 0.0f);
						}
					}
				}
				_time = 0;
			}
		}
		_time += Ctime.GetUpdate();
	}
}
