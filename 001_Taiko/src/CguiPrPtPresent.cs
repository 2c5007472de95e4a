/*
 * Vertical scrolling list of presents, or of history, that shows six rows at once by reusing one
 * item child six times. Item data lives in `_itemInfo`, sized by InitSetObjectNum. Setters write
 * into it and raise bits in `_updateFlg`, and Run handles those bits on the next frame: `setting`
 * calls UpdateSetInfo, and `info` calls UpdateMenuIdx, which copies the entries visible at the
 * current offset into the row children. The class also forwards tab, update-icon and page calls to
 * the upper and lower frames, and stretches the background layers to the six-row layout in Open.
 */
using System.Collections.Generic;
using UnityEngine;

public class CguiPrPtPresent : CguiScrollBase
{
	/// <summary>
	/// Indexed by item number, not by row. It is replaced, not resized, whenever the count changes.
	/// </summary>
	private sItemInfo[]	_itemInfo;						//!< 保持情報.
	private bool		_history;						//!< 履歷状態.
	/// <summary>
	/// Bit set of eUpdateFlg values, cleared bit by bit in Run as each is handled.
	/// </summary>
	private int			_updateFlg;						//!< 更新フラグ.
	private const int	cDispNum = 6;					//!< 表示数.
	private const int	cBtnNum = cDispNum;				//!< ボタン有効数.
	/// <summary>
	/// Row height. It is used both as `m_objSize.y` and for positioning the frames.
	/// </summary>
	private const float	cInfoY = 130.0f;				//!< 情報Y.
	private const float	cCenterScale = 3.03f;			//!< 中央サイズ.
	private const float	cSideScale = 2.23f;				//!< サイドサイズ.
	// 定数.
	private enum eUpdateFlg {
		info		= 0x01,
		setting		= 0x02,
	};
	// 所有ボタンenum.
	private enum eChild {
		/// <summary>
		/// Indices into the child list. After Init rebuilds that list, 0 to 2 are still the bar and
		/// frames, and `item` (3) is the first of six rows.
		/// </summary>
		scrbar		= 0,
		upper		= 1,
		lower		= 2,
		item		= 3,
	}
	private enum eFont {
		nonItem,
		num,
	}
	private enum eLayer {
		l,
		r,
		c,
		info,
	}

	private struct sItemInfo
	{
		public CguiCoIcnAll.eIconType	type;
		public long				masterId;
		public Sprite			icon;
		public Sprite			subIcon;
		public Sprite[]			ruiIcon;
		public int				num;
		public int				starNum;
		public int				lv;
		public string			item;
		public string			name;
		public string			day;
		public string			time;
	}

	public CguiPrPtPresent(){}

	/*================================================================================*/
	/*! public.        */
	// ボタン入力Index取得.
	public int GetItemPushIdx()
	{
		int	i;
		int pushIdx = -1;
		// Scans the six rows, children 3 to 8 inclusive. A row counts as pushed when its menu
		// reports button 0; its row number plus the offset's first visible item becomes the item
		// index.
		for ( i=0; i<=(m_endScrChildIdx-m_startScrChildIdx); i++ ) {
			CmenuCtrl menu = _childInfo[i+m_startScrChildIdx].gui.GetMenuCtrl();
			if ( menu == null ) { continue; }

			// ボタンだけチェック.
			if ( menu.GetPushBtn() == 0 ) {
				pushIdx = i + GetOfsBtnIdx( Offset );
				break;
			}
		}
		return pushIdx;
	}
	// タブボタン入力Index取得.
	public int GetTabPushIdx()
	{
		int pushIdx = -1;
		CmenuCtrl menu = _childInfo[(int)eChild.upper].gui.GetMenuCtrl();
		if ( menu != null ) {
			pushIdx = menu.GetPushBtn();
		}
		return pushIdx;
	}
	// 下ボタン入力Index取得.
	public int GetLowerPushIdx()
	{
		int pushIdx = -1;
		CmenuCtrl menu = _childInfo[(int)eChild.lower].gui.GetMenuCtrl();
		if ( menu != null ) {
			pushIdx = menu.GetPushBtn();
		}
		return pushIdx;
	}
	// 履歷設定.
	public void SetHistory( bool history )
	{
		_history = history;

		CfontObject fontObj = _fontCtrl.GetFontObject((int)eFont.nonItem);
		// The "no items" text is visible only when the object count is 0.
		fontObj.Hide( ObjNum != 0 );
		// History and presents use different empty-list texts (364 and 127).
		if ( _history ) {
			fontObj.SetText( Cserver.GetMasterTextText(364) );
		} else{
			fontObj.SetText( Cserver.GetMasterTextText(127) );
		}

		for( int i=0; i<cDispNum; i++ ) {
			CguiPrDspItemInfo info = _childInfo[i+m_startScrChildIdx].gui as CguiPrDspItemInfo;
			info.SetHistory( history );
		}

		CguiPrFrmUpper upper = _childInfo[(int)eChild.upper].gui as CguiPrFrmUpper;
		// The title shows the present sprite only when not in history mode.
		upper.SetPresent( !history );

		CguiPrFrmLower lower = _childInfo[(int)eChild.lower].gui as CguiPrFrmLower;
		lower.SetHistory( history );
	}
	// アイテム情報の設定.
	public void SetItemInfo(
		int index,
		CguiCoIcnAll.eIconType	type,
		int		num,
		int		lv,
		int		starNum,
		string	item,
		string	name,
		string	day,
		string	time )
	{
		// Out-of-range or pre-allocation calls are dropped silently, so the count must be set
		// first.
		if ( _itemInfo == null || index < 0 || index >= _itemInfo.Length ) {
			return;
		}

		_itemInfo[index].num = num;
		_itemInfo[index].lv = lv;
		_itemInfo[index].starNum = starNum;
		_itemInfo[index].item = item;
		_itemInfo[index].name = name;
		_itemInfo[index].day = day;
		_itemInfo[index].time = time;
		_itemInfo[index].type = type;
		// This uses the `setting` bit, whereas the sprite setters use `info`.
		_updateFlg |= (int)eUpdateFlg.setting;
	}
	// アイテムアイコンの設定.
	public void SetItemSprite( int index, long masterId, Sprite spr )
	{
		if ( _itemInfo == null || index < 0 || index >= _itemInfo.Length ) {
			return;
		}
		// Reference comparison: passing the same sprite again raises no flag and keeps the old
		// masterId.
		if ( _itemInfo[index].icon != spr ) {
			_itemInfo[index].masterId = masterId;
			_itemInfo[index].icon = spr;
			_updateFlg |= (int)eUpdateFlg.info;
		}
	}
	// サブアイコン設定.
	public void SetSubSprite( int index, Sprite sub )
	{
		if ( _itemInfo == null || index < 0 || index >= _itemInfo.Length ) {
			return;
		}
		if ( _itemInfo[index].subIcon != sub ) {
			_itemInfo[index].subIcon = sub;
			_updateFlg |= (int)eUpdateFlg.info;
		}
	}
	// rui設定.
	public void SetRuiIcon( int index, Sprite[] ruiIcon )
	{
		if ( _itemInfo == null || index < 0 || index >= _itemInfo.Length ) {
			return;
		}
		if ( _itemInfo[index].ruiIcon != ruiIcon ) {
			_itemInfo[index].ruiIcon = ruiIcon;
			_updateFlg |= (int)eUpdateFlg.info;
		}
	}
	// 選択タブの設定.
	public void SetSelectTab( int idx )
	{
		CguiPrFrmUpper upper = _childInfo[(int)eChild.upper].gui as CguiPrFrmUpper;
		upper.SetSelectIdx( idx );
	}
	// update表示の設定.
	public void SetUpdateIcon( int idx, bool enable )
	{
		CguiPrFrmUpper upper = _childInfo[(int)eChild.upper].gui as CguiPrFrmUpper;
		upper.SetUpdateIcon( idx, enable );
	}
	// ページカウントの設定.
	public void SetPageIdx( int now, int max )
	{
		CguiPrFrmLower lower = _childInfo[(int)eChild.lower].gui as CguiPrFrmLower;
		lower.SetPageIdx( now, max );
	}
	// バーの表示設定.
	public void SetBarLength( int length )
	{
		CguiScrollBarBase barObj = _childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		barObj.SetScrollBarSize( length );
	}

	//! override.
	// アイテム数を設定(生成し直す).
	public override void InitSetObjectNum( int num )
	{
		base.InitSetObjectNum( num );
		CreateArray( num );
		// The scroll position goes back to the top after reallocation.
		Offset = 0;
	}
	// 配列確保.
	protected void CreateArray( int num )
	{
		// The previous entries are discarded. The new ones start with default values until the
		// setters fill them.
		_itemInfo = new sItemInfo[num];

		CfontObject fontObj = _fontCtrl.GetFontObject((int)eFont.nonItem);
		fontObj.Hide( ObjNum != 0 );

		_updateFlg |= (int)eUpdateFlg.setting;
	}
	// その他関数.
	protected override void UpdateMenuIdx()
	{
		// With no items the rows keep whatever they last showed.
		if ( ObjNum == 0 ) {
			return;
		}

		// Example: with 8 items and a first visible item of 4, rows 0 to 3 get items 4 to 7, and
		// the loop breaks before rows 4 and 5.
		int ofsNum = GetOfsBtnIdx(Offset);
		for( int i=0; i<cDispNum; i++ ) {
			int idx = ofsNum+i;
			if ( idx < 0 ) { continue; }
			if ( idx >= ObjNum ) { break; }

			CguiPrDspItemInfo info = _childInfo[i+m_startScrChildIdx].gui as CguiPrDspItemInfo;
			info.SetPresentStr( _itemInfo[idx].item, _itemInfo[idx].name, _itemInfo[idx].day, _itemInfo[idx].time );
			info.SetItemType( _itemInfo[idx].type );
			info.SetItem( _itemInfo[idx].masterId, _itemInfo[idx].icon );
			info.SetSubIcon( _itemInfo[idx].subIcon );
			info.SetItemNum( _itemInfo[idx].num );
			info.SetItemLv( _itemInfo[idx].lv );
			info.SetItemStarNum( _itemInfo[idx].starNum );
			info.SetRuiIcon( _itemInfo[idx].ruiIcon );
		}
	}
	// 項目の色設定.
	protected override void UpdateChildColor( int childIdx, Vector3 ofsVec )
	{
		int ofsIdx = childIdx - m_startScrChildIdx;

		// With one column and six rows: upDispNum is 6, upBtnNum is 1, and dwnBtnNum is 6.
		int upDispNum = m_dispObjColumn * m_dispObjRow;
		int upBtnNum = m_dispObjColumn;
		int dwnBtnNum = upDispNum;
		// 調整用変数.
		float rate = (ofsVec.y - m_initObjPos.y) / m_objSize.y;

		// `rate` is the scroll displacement measured in row heights. The first row's alpha is 1 −
		// rate (for example, rate 0.25 gives 0.75), rows at index dwnBtnNum or above take rate,
		// and other rows keep their colour.
		float colLv = 1.0f;
		if ( ofsIdx < upBtnNum ) {
			colLv = 1.0f - (rate);
			_childInfo[ofsIdx+m_startScrChildIdx].gui.
				SetMasterColor( new Color( 1.0f, 1.0f, 1.0f, colLv ) );
		} else if ( dwnBtnNum <= ofsIdx ) {
			colLv = rate;
			_childInfo[ofsIdx+m_startScrChildIdx].gui.
				SetMasterColor( new Color( 1.0f, 1.0f, 1.0f, colLv ) );
		}
	}
	// 表示の更新.
	protected override void UpdateChildDisp( int childIdx, bool isDisp )
	{
		base.UpdateChildDisp( childIdx, isDisp );
		if ( isDisp ) {
			// Each row is opened when it becomes displayed, on top of the base visibility
			// handling.
			_childInfo[childIdx].gui.Open();
		}
	}

	//! override.
	// 開く.
	public override void Open( float time = 0.0f )
	{
		base.Open( time );

		// Always uses six rows, so the frame size does not depend on the item count.
		SetupWindowScale( cDispNum );
		CfontObject fontObj = _fontCtrl.GetFontObject((int)eFont.nonItem);
		fontObj.Hide( ObjNum != 0 );
	}
	// ウィンドウスケールの調整.
	private void SetupWindowScale( int num )
	{
		Vector3	ofsPos = Vector3.zero;
		int		disp = num;
		// Layouts requesting more than six rows are capped at six.
		if ( disp > cDispNum ) { disp = cDispNum; }
		// サイズ.
		SetBarLength( disp * 130 );
		// 座標.
		ofsPos.y = ((disp-1) * cInfoY / 2.0f) + 10.0f;
		// For 6 rows the offset is 5 × 130 / 2 + 10 = 335. The info layer is placed 10 lower
		// (325), and the upper and lower frames sit at +335 and −335.
		ofsPos.y -= 10.0f;
		_ae.SetLayerPosition( ConvLayerIdx( (int)eLayer.info ), ofsPos );
		ofsPos.y += 10.0f;
		_childInfo[(int)eChild.upper].gui.SetPositionXY( ofsPos );
		_childInfo[(int)eChild.lower].gui.SetPositionXY( -ofsPos );

		// 調整用変数.
		float scale = 0.0f;
		Vector3 scaleVec = Vector3.one;

		// サイズ変更.
		scale = _ae.GetLayer( ConvLayerIdx((int)eLayer.c) ).GetSpriteSize().y * cCenterScale;
		// The layer is stretched so its height grows by the span between the two frames. For
		// example, a base of 670 gives (670 + 670) / 670 = 2.
		scale = (scale + ofsPos.y*2.0f) / scale;
		scaleVec.y = scale;
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.c ), scaleVec );

		// The left and right layers share one scale, computed from the left layer's size with the
		// side factor.
		scale = _ae.GetLayer( ConvLayerIdx((int)eLayer.l) ).GetSpriteSize().y * cSideScale;
		scale = (scale + ofsPos.y*2.0f) / scale;
		scaleVec.y = scale;
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.l ), scaleVec );
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.r ), scaleVec );
	}
	// 初期設定.
	protected override void Init()
	{
		// Rebuilds the child list: the bar, upper and lower frames, then the item template six
		// times as rows 3 to 8.
		List<CguiObject.sChild>	setList = new List<CguiObject.sChild>();
		setList.Add( _childInfo[(int)eChild.scrbar] );
		setList.Add( _childInfo[(int)eChild.upper] );
		setList.Add( _childInfo[(int)eChild.lower] );

		// 情報分.
		for ( int i=0; i<cDispNum; i++ ) {
			setList.Add( _childInfo[(int)eChild.item] );
		}
		SetChildInfoArray( setList.ToArray() );

		// The base class is initialised after the child list is replaced.
		base.Init();

		m_objScrType = eScrollType.vertical;	// 縦スクロール.
		m_dispObjColumn = 1;					// 表示列数.
		m_dispObjRow = cDispNum;				// 表示行数.
		m_startScrChildIdx = (int)eChild.item;	// ボタン開始.
		// The end index is inclusive: 3 + 5 = 8.
		m_endScrChildIdx = m_startScrChildIdx + (cDispNum-1);
		// 複数表示Child再使用.
		m_duplicateChild = true;
		// 表示オブジェクトサイズ.
		m_objSize = new Vector2( 512.0f, cInfoY );

		m_scrStartDragOfsX = 10;				// xドラッグ開始オフセット.
		m_scrStartDragOfsY = 10;				// yドラッグ開始オフセット.

		// Rows are set up with buttons, starting from button 0.
		m_startSetBtn = 0;						// ボタン有り設定.

		// Registers the rebuilt list's bar as the scroll bar.
		SetScrollBar( _childInfo[(int)eChild.scrbar].gui );
	}
	// 初期設定.
	protected override void Begin()
	{
		base.Begin();
		CguiScrollBarBase barObj = _childInfo[(int)eChild.scrbar].gui as CguiScrollBarBase;
		barObj.SetScrollType( false );

		// 配置フォント.
		CfontObject fontObj = _fontCtrl.GetFontObject( (int)eFont.nonItem );
		fontObj.SetText( Cserver.GetMasterTextText(127) );
		fontObj.SetFontSize( 20 );
		fontObj.SetAnchor( eFontAnchor.mc );
		fontObj.SetColor( new Color( 0.33f, 0.33f, 0.33f, 1.0f ) );
	}
	// アクティブ動作.
	protected override void Run()
	{
		base.Run();
		// 情報の設定.
		if ( (_updateFlg & (int)eUpdateFlg.setting) != 0 ) {
			_updateFlg &= ~(int)eUpdateFlg.setting;
			UpdateSetInfo();
		}
		// 各種入力データ更新.
		if ( (_updateFlg & (int)eUpdateFlg.info) != 0 ) {
			_updateFlg &= ~(int)eUpdateFlg.info;
			// Refills the visible rows from `_itemInfo` at the current offset.
			UpdateMenuIdx();
		}
	}
}
