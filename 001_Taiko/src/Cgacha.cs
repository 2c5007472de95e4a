/*
 * Runs the draw (gacha) screen as one flow: it fetches the draw list and the telop from the
 * server, builds a sorted list of draws, preloads their art and item icons, and shows them in a
 * wrapping carousel. Run is a per-frame state machine: start shows the carousel, main handles
 * input and confirmation dialogs, connect sends the purchase, and end hands off to the next flow.
 * Inside each state, the `_wait` counter tracks sub-steps, and SetState resets it. Two static
 * fields carry the chosen draw between visits, and SetGachaId selects a draw before the screen
 * opens.
 */
using UnityEngine;
using mt.ui;
using System.Collections.Generic;
using elrinex.entity;


/// <summary>
/// ガチャ画面.
/// </summary>
public class Cgacha : CflowBase
{
	// States.
	private enum eState
	{
		/// <summary>
		/// States of the Run state machine; SetState always clears `_wait` and `_time` when it
		/// switches to one of these.
		/// </summary>
		non = -1,

		start = 0,
		main,
		connect,
		end,
	}

	private enum eStateType
	{
		main = 0,
	}

	// Guis.
	private enum eGui
	{
		main = 0,
		summary,
		list,

		num,
	}

	private enum eCover
	{
		webview,

		num
	}

	private enum eInput
	{
		main = 0,
		scroll,
	}

	/// <summary>
	/// Payment kinds read from each button's type; SetGachaBtn picks the icon from it, SetGachaWin
	/// picks the balance windows, and the connect state maps it to a server pay type.
	/// </summary>
	public enum ePayType
	{
		non = -1,
		freedia,		//無料ダイヤ
		dia,			//有料ダイヤ
		money,			//マネー
		helpPoint,		//ヘルプポイント
		item,			//アイテム
		free,

		num,
	}

	/// <summary>
	/// Dialog kinds that DialogSetting builds; only lotCheck, check_reset and end_reset produce a
	/// dialog, and any other value leaves the dialog info cleared.
	/// </summary>
	private enum eDlgID
	{
		lotCheck = 0,
		error_notDia,
		error_notData,
		check_reset,
		end_reset,

		end,
	}

	/// <summary>
	/// Static, so it outlives this flow; the end state stores the current index here only when
	/// leaving for the draw animation or the lineup list, which lets LoadFile reopen on the same
	/// draw.
	/// </summary>
	private static int		_prevGachaIdx;	//前回ガチャID
	/// <summary>
	/// One-shot request set by SetGachaId; Setting looks up the draw with this id, moves the
	/// carousel to it, then clears it back to 0.
	/// </summary>
	private static long _initGachaId = 0;	//初期ガチャID

	// Field.
	private eState				_state;
	/// <summary>
	/// Sub-step within a state. In main: 0 idle, 1 purchase confirmation, 2 wait for that dialog to
	/// close, 3 to 5 shortage dialogs and the shop, 6 to 9 reset flow. In connect: 0 sends, 1
	/// awaits the reply. In end, 0 runs the exit once.
	/// </summary>
	private byte				_wait;
	private float				_time;
	private eFlowList			_nextFlow;
	// GUI.
	private CguiGacMenu			_guiMenu;
	/// <summary>
	/// Index into `_gachaList` of the draw in the centre of the carousel.
	/// </summary>
	private int					_gachaIdx;
	private bool				_pause;
	// Input.
	[SerializeField] private mt.ui.CmtUIEventSystem[]	_inputTable;
	[SerializeField] private CbuttonCtrl				_scrPad;

	// ガチャデータ
	private CgachaData[]		_gachaList;

	/// <summary>
	/// ガチャのマスタデータ
	/// </summary>
	private List<GachaRecieveData> _baseGachaList;

	/// <summary>
	/// ガチャの計算情報
	/// </summary>
	private ePayType			_payType;
	/// <summary>
	/// Cost, pay type, lot and buy counts of the button last pressed; SetBuyGacha fills them and
	/// both the confirmation text and RequestGachaBuy read them.
	/// </summary>
	private long				_price;
	/// <summary>
	/// Set only when the pressed button pays with an item; otherwise it keeps its earlier value.
	/// </summary>
	private long				_useItemID;
	private bool				_xFlag;

	private bool				_playCheck;

	private int					_buyCnt;
	private int					_lotCnt;

	private string[]			_urlList;

    private int                 _connectCnt;

	/// <summary>
	/// Diamond total last seen; main compares it every idle frame so the buttons are rebuilt when
	/// the balance changes, for example after a shop purchase.
	/// </summary>
	private int					_prevDia;
	private bool				_prevIsScr;

	// 初期化.
	private void SetState( eState state )
	{
		// Clearing `_wait` here means every state begins at its first sub-step.
		_state	= state;
		_wait	= 0;
		_time	= 0.0f;
	}

	/// <summary>
	/// 設定処理
	/// </summary>
	private void Setting()
	{
		// GUI.
		_guiMenu						= _stateMgr[(int)eStateType.main].GetGui( (int)eGui.main ) as CguiGacMenu;
		// All three GUIs and the scroll pad share the main event system, so they can all be
		// switched off together in the end state.
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.main, _inputTable[(int)eInput.main]);
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.summary, _inputTable[(int)eInput.main]);
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.list, _inputTable[(int)eInput.main]);
		_scrPad.SetEventSystem(_inputTable[(int)eInput.main]);
		
		// 入力.
		SetMainMenuInput(_inputTable[(int)eInput.main]);
		
		// 入力.
		SetScrollInput( _inputTable[(int)eInput.scroll] );
		// 設定.
		_guiMenu.SetEventSystem( _inputTable[(int)eInput.main] );

		SetTelopID(Cserver.eTelopDisplayID.gacha);

		// The first argument reuses the eStateType value 0 as the GUI state number.
		_stateMgr[(int)eStateType.main].SetState( (int)eStateType.main, false );

		CguiCoBtnDetail summaryGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.summary ) as CguiCoBtnDetail;
		summaryGui.SetType(CguiCoBtnDetail.eType.detail);

		CguiCoBtnChange listGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.list ) as CguiCoBtnChange;
		listGui.SetType(CguiCoBtnChange.eType.list);

		// If several entries share the id, the last match wins; clearing the id makes the request
		// apply only to this visit.
		if (_initGachaId != 0) {
			for (int i = 0; i < _gachaList.Length; i++) {
				if (_gachaList[i].id == _initGachaId) {
					_gachaIdx = i;
				}
			}
			_initGachaId = 0;
		}

		// Seeds the balance check in main so the first frame does not rebuild the buttons.
		_prevDia = CuserStatus.GetUserData().allDia;

		// 設定.
		_scrPad.SetHoldOutSide( true );
		_guiMenu.SetPad( _scrPad );
		
		SetBaseBackLock( true ) ;

		// Arrows appear only with at least two draws, because a single draw has nowhere to scroll.
		if( _gachaList.Length > 1 )
			_guiMenu.SetArrowView( true );
		else
			_guiMenu.SetArrowView( false );

		//初期化
		_guiMenu.SetGachaNum( _gachaList.Length );
		_guiMenu.SetItemNum( _gachaList.Length );
		_guiMenu.SetScrOfs( _gachaIdx );

		// The start state applies the chosen index and fades in on the first Run frame.
		SetState( eState.start );
	}

	#region CoverSetting

	/// <summary>
	/// 初期化処理.
	/// </summary>
	protected override void Init()
	{
		// Registers this object as the gacha flow, and Term detaches it.
		_flowMgr.AttachFlow( eFlowList.gacha, this );

		SetState( eState.non );
		_time			= 0.0f;
		_wait			= 0;
		_pause			= false;
		// Matches the two cases in RequestServer: index 0 asks for the draw list and index 1 for
		// the telop.
		_requestServerLoopNum = 2;		// サーバーへの通信回数
	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	protected override void Term()
	{
		_flowMgr.DetachFlow( eFlowList.gacha, false );
	}
	
	/// <summary>
	/// サーバーへの通信.
	/// </summary>
	protected override void RequestServer()
	{
		// `_requestServerIdx` runs from 0 up to `_requestServerLoopNum - 1`, one request per
		// index.
		switch( _requestServerIdx )
		{
			case 0:	// ガチャリスト.
				Cserver.RequestGachaList(false);
				break;
			case 1:	// テロップ.
				Cserver.RequestHomeTelopList( 2, CmenuStatus.telopVersion );		//2:ガチャ
				break;
		}
	}
	
	protected override void SettingServerInfo()
	{
		switch( _requestServerIdx )
		{
			case 0:	// ガチャリスト.
				break;
			case 1:	// テロップ.
				break;
		}
	}
	
	/// <summary>
	/// ファイルの読み込み完了時処理.
	/// </summary>
	protected override void LoadFile()
	{
		//初期ガチャを設定
		_gachaIdx = _prevGachaIdx;

		// The list is rebuilt from the latest server response, keeping only entries that
		// CgachaData.CheckView accepts; with no response the list stays empty.
		_baseGachaList = new List<GachaRecieveData>();
		if (Cserver.gachaResponse != null && Cserver.gachaResponse.data != null) {
			for (int i = 0; i < Cserver.gachaResponse.data.Count; i++) {
				if (CgachaData.CheckView(Cserver.gachaResponse.data[i])) {
					_baseGachaList.Add(Cserver.gachaResponse.data[i]);
				}
			}
		} 
		// A remembered draw past the end of a shorter list falls back to the first.
		if (_gachaIdx >= _baseGachaList.Count) {
			_gachaIdx = 0;
		}
		
		// Sorts and converts the filtered list, then starts preloading; this overload takes no
		// index, unlike the display overload.
		SetGachaData();
	}

	/// <summary>
	/// ファイルの解放時処理
	/// </summary>
	protected override void UnloadFile()
	{
		// Releases the carousel preloads queued in SetGachaData().
		CloadManager.Instance.Unload();

		// Walks the same draws and item ids that SetGachaData() loaded icons for, so each icon
		// load is paired with an unload.
		for(int i = 0; i < _gachaList.Length; i++){
			if(_gachaList[i].itemID != null && _gachaList[i].itemID.Length > 0){
				for(int j=0; j < _gachaList[i].itemID.Length; j++){
					elrinex.entity.ItemMasterData item = Cserver.GetMasterItem(_gachaList[i].itemID[j]);
					CresourceManager.Instance.Unload((int)item.iconFileId, true);
				}
			}
		}
	}
	#endregion



	/// <summary>
	/// 開始処理
	/// </summary>
	protected override void Begin()
	{
		Setting();
	}

	/// <summary>
	/// 実行処理.
	/// </summary>
	protected override void Run()
	{

		// While paused, the state timer stops advancing, but input and states still run.
		float updateTime = Ctime.GetUpdate();
		if( _pause ) updateTime = 0.0f;

		//プリロード読み込み監視
		CloadManager.Instance.SetCurrent(_guiMenu.GetScrIdx());

		switch( _state )
		{
		case eState.start:	//初期設定
			// Fills the windows, buttons and textures for the chosen index, then enables the pad.
			SetGachaData(_gachaIdx);

			SetState( eState.main );

			_scrPad.SetBtnEnable(true);
			FadeIn( 0.25f );
			break;

		case eState.main:	//操作受付
			if(_wait == 0){
				_nextFlow = eFlowList.non;

				// A changed diamond total triggers ReloadData, which rebuilds the button data, and
				// then a redraw of the current draw.
				if(_prevDia != CuserStatus.GetUserData().allDia){
					_prevDia = CuserStatus.GetUserData().allDia;
					ReloadData();
					SetGachaData(_gachaIdx);
				}

				// The back button leads to the event flow only when that was the previous flow;
				// otherwise it goes home.
				if (GetPushBackBtn() != -1) {
					if (_flowMgr.GetPrev() != eFlowList.ikesu_event) {
						_nextFlow = eFlowList.home;     	// ホーム
					} else {
						_nextFlow = eFlowList.ikesu_event;	// イケスペ
					}
					SetState( eState.end );
				} else {

					// Each later check runs only while pushBtn is still -1. An arrow press leaves
					// it at 0 or 1, so no play, detail, list or reset button is read in that
					// frame.
					int pushBtn = _guiMenu.GetPushBtn();
					//矢印ボタン
					if(pushBtn == 0){
						if(!_guiMenu.IsScroll()) _guiMenu.MoveScroll(true);
					}else if(pushBtn == 1){
						if(!_guiMenu.IsScroll()) _guiMenu.MoveScroll(false);
					}
						
					//アイテム
					if(pushBtn == -1){
						pushBtn = _guiMenu.GetPushPlayBtn();
						// Play buttons 0 and 2 both buy with button data 0; button 1 uses button
						// data 1.
						if (pushBtn == 0) {
							// 左ボタンを押されたら購入処理へ
							SetBuyGacha(0, _gachaIdx);

						} else if (pushBtn == 2) {
							// シングルガチャを押されたら購入処理へ
							SetBuyGacha(0, _gachaIdx);

						} else if (pushBtn == 1) {
							// 右ボタンを押されたら購入処理へ
							SetBuyGacha(1, _gachaIdx);
						}
					}

					//ガチャ詳細ページ
					if(pushBtn == -1){
						CguiCoBtnDetail summaryGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.summary ) as CguiCoBtnDetail;
						pushBtn = summaryGui.GetMenuCtrl().GetPushBtn();
						// Opens the detail page only when the web view cover has finished and the
						// draw has a url id; summaries with id 0 are hidden by SetGachaData.
						if (pushBtn != -1 && _coverBase[(int)eCover.webview].IsEnd()) {
							//ガチャサマリーページ
							CwebViewManager webViewMgr = _coverBase[(int)eCover.webview] as CwebViewManager;
							if (_gachaList[_gachaIdx].urlId != 0) {
								webViewMgr.SetUrlId( _gachaList[_gachaIdx].urlId );
								_coverBase[(int)eCover.webview].Open();
							}
						}
					}

					//ガチャリスト
					if(pushBtn == -1){
						CguiCoBtnChange changeGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.list ) as CguiCoBtnChange;
						pushBtn = changeGui.GetMenuCtrl().GetPushBtn();
						// Hands the draw id and type to the lineup screen before leaving.
						if(pushBtn != -1){
							CgachaList.SetGachaID(_gachaList[_gachaIdx].id);
							CgachaList.SetGachaType(_gachaList[_gachaIdx].gachaType);
							_nextFlow = eFlowList.gacha_list;
							SetState( eState.end );
						}
					}

					//リセット
					if(pushBtn == -1){
						pushBtn = _guiMenu.GetPushTop();
						if(pushBtn == (int)CguiGacOtherBtnList.eBtn.typeReset){
							DialogSetting( eDlgID.check_reset );
							StartDialog();
							// Moves on to sub-step 6, which waits for the reset confirmation
							// answer.
							_wait = 6;
						}
					}
				}
			
			}else if(_wait == 1){		//購入確認
				// Yes (0) leads to step 2, which enters connect once the dialog closes. No (1)
				// re-enables the pad that SetBuyGacha disabled.
				int	dlgRst = GetDlgPushBtn( GetDispDialogIdx() );
				
				if( dlgRst != -1 ){
					_wait = 0;

					if( dlgRst == 0 ){				// はい
						_wait = 2;					// サーバー通信.
					}if( dlgRst == 1 ){			// いいえ
						_scrPad.SetBtnEnable( true );	//ボタンが触れられるように 
					}
				}
			}else if(_wait == 2){		//購入確認終了
				// Waits for the dialog to close so the server request is not sent while it is
				// still on screen.
				if(IsEndDialog()){
					SetState( eState.connect );
				}
			}else if(_wait == 3){		//確認ダイアログ終了
				// Opens the shortage dialog only after the previous dialog has closed.
				if(IsEndDialog()){
					_wait = 4;
					DialogSetting( eDlgID.error_notDia );
					StartDialog();
				}
			}else if(_wait == 4){		//足りない確認
				int	dlgRst = GetDlgPushBtn( GetDispDialogIdx() );
				
				if( dlgRst != -1 ){
					_wait = 0;


					// Only diamond payment offers to go on to the shop; for any other pay type,
					// either answer just re-enables the pad.
					switch(_payType){
						case ePayType.dia:
							if( dlgRst == 0 ){				// はい
								_wait = 5;					//足りない場合のダイアログが出す時に使用
							}if( dlgRst == 1 ){			// いいえ
								_scrPad.SetBtnEnable( true );	//ボタンが触れられるように 
							}
							break;
						default:
							_scrPad.SetBtnEnable( true );
							break;
					}
				}
			}else if(_wait == 5){		//次フローの購入確認
				// After the dialog closes, opens the purchase view when a shop manager exists.
				if(IsEndDialog()){
					_wait = 0;
					_scrPad.SetBtnEnable( true );
					if( _shopMgr != null ) {
						_shopMgr.Open(CpurchaseView.eType.purchase);
					}
				}
			}else if(_wait == 6){		//リセット確認
				// Yes (0) leads to step 7, which sends the reset; no (1) re-enables the pad.
				int	dlgRst = GetDlgPushBtn( GetDispDialogIdx() );
				
				if( dlgRst != -1 ){
					_wait = 0;
					
					if( dlgRst == 0 ){				// はい
						_wait = 7;					// サーバー通信.
					}if( dlgRst == 1 ){			// いいえ
						_scrPad.SetBtnEnable( true );	//ボタンが触れられるように 
					}
				}
			}else if(_wait == 7){		//リセット確認終了
				// Sends the reset for the current draw once the confirmation dialog is gone.
				if(IsEndDialog()){
					Cserver.RequestGachaReset( _gachaList[_gachaIdx].id );
					_wait = 8;
				}
			}else if(_wait == 8){		//リセット通信
				if(IsEndServer()){
					if( IsSuccessServer() ){
						// On success, the reset draw is rebuilt from the new response and the
						// completion dialog opens; on failure the screen returns to idle.
						_wait = 9;

						//データ更新
						UpdateGachaData( _gachaList[_gachaIdx].id, Cserver.gachaResponse.data );
						DialogSetting( eDlgID.end_reset );
						StartDialog();

					}else{
						_scrPad.SetBtnEnable( true );
						_wait = 0;
					}
				}
			}else if(_wait == 9){		//リセット終了
				// The completion dialog has a single close button, so any answer returns to idle.
				int	dlgRst = GetDlgPushBtn( GetDispDialogIdx() );
				
				if( dlgRst != -1 ){
					_wait = 0;

				}
			}
			// Whenever a branch chose a next flow, this keeps the state at end.
			if( _nextFlow != eFlowList.non ){
				SetState( eState.end );
			}
			break;

		case eState.connect:
			// Sub-step 0 sends the purchase once; sub-step 1 waits for the reply.
			if( _wait == 0 ){			// ガチャ回します.
				int type = -1;
				// Zero price always maps to FREE, whatever the button type. Both free and paid
				// diamonds map to DIAMOND.
				if (_price == 0) {
					// 無料ガチャ
					type = Cserver.PAY_TYPE.FREE;

				} else if (_payType == ePayType.dia
				        ||
				           _payType == ePayType.freedia) {
					// ダイヤ
					type = Cserver.PAY_TYPE.DIAMOND;

				} else if (_payType == ePayType.money) {
					// お金
					type = Cserver.PAY_TYPE.MONEY;
				} else if (_payType == ePayType.helpPoint) {
					// ヘルプポイント
					type = Cserver.PAY_TYPE.HELP_POINT;

				} else if (_payType == ePayType.item) {
					// アイテム
					type = Cserver.PAY_TYPE.ITEM;
				}

				_nextFlow	= eFlowList.gacha_anim;
				Cserver.RequestGachaBuy( _gachaList[_gachaIdx].id, _useItemID, _buyCnt, type, _xFlag );
				
				_wait		= 1;
			}
			// Shortage errors and failed requests both return to main with the pad enabled; only a
			// full success goes to the animation and saves tutorial progress.
			if( _wait == 1 && IsEndServer() ){
				if( Cserver.IsSuccess ){
					if (IsNotEnoughError()) {
						SetState( eState.main );
						_scrPad.SetBtnEnable(true);
					} else {
						_nextFlow	= eFlowList.gacha_anim;
						SetState( eState.end );
						//チュートリアル
						SetTutorialCommand( CtutorialCtrl.eCommand.server_end, true, 0.0f );
						StartTutorialSave( true );
					}
				}else{
					SetState( eState.main );
					_scrPad.SetBtnEnable(true);
				}
			}
			break;

		case eState.end:
			// Raising `_wait` to 1 makes the exit run a single time.
			if( _wait == 0 ){			// 終了.
				_wait = 1;
				_time = 0.0f;

				// Disables every input table so nothing is pressed during the fade-out.
				for( int i = 0; i < _inputTable.Length; i++ ){
					_inputTable[i].Enabled	= false;
				}

				// Leaving for anything other than the animation or the lineup resets the
				// remembered draw to the first.
				if(_nextFlow != eFlowList.gacha_anim
				&& _nextFlow != eFlowList.gacha_list){
						_prevGachaIdx = 0;
				}else{
					_prevGachaIdx = _gachaIdx;
				}
				
				EndProc( _nextFlow, 0.30f, 0.25f );
			}
			break;

		default:
			break;
		}
		
		_time += updateTime;
	}

	/// <summary>
	/// レイトアップデート処理
	/// </summary>
	protected override void LateRun()
	{
		// While scrolling, once the centre is passed, the scroll index becomes the current draw
		// and the display is refreshed.
		if(_guiMenu.GetUpdataFlag()){	//スクロール中。中心位置通過時
			_gachaIdx = _guiMenu.GetScrIdx();
			SetGachaData(_gachaIdx);
		}

		SetGachaTex(_gachaIdx);

		// Redraws the three windows each frame so the balances stay current. Slot i shows draw
		// index+i-1 and wraps at both ends; for example, with 5 draws and index 0 it shows 4, 0,
		// 1.
		for(int i = 0; i < _guiMenu.GetViewMax() && _gachaList.Length > 0; i++){
			int idx = _gachaIdx + (i - 1);

			if(i == 0 && idx < 0){
				idx = _gachaList.Length - 1;
			}else if(i == 2 && idx >= _gachaList.Length){
				idx = 0;
			}
			SetGachaWin(_guiMenu.GetListClass(i) , _gachaList[idx]);
		}
	}

	/// <summary>
	/// 表示更新待ち処理.
	/// </summary>
	protected override void CalcGui()
	{
	}

	/// <summary>
	/// フロー終了時処理.
	/// </summary>
	protected override void EndFlowProc()
	{
		
	}

	/// <summary>
	/// Clears the previous dialog info, then requests the text and buttons for the given kind;
	/// StartDialog is called separately by the caller.
	/// </summary>
	private void DialogSetting( eDlgID state )
	{
		string title = string.Empty;
		
		ClearDialogInfo();
		
		switch( state )
		{
		case eDlgID.lotCheck:
			string type = string.Empty;
			// Free diamonds and free draws have no case here, so the currency text stays empty for
			// them.
			switch(_payType){
				case ePayType.dia:
					type = Cserver.GetMasterTextText(323);
					break;
				case ePayType.money:
					type = Cserver.GetMasterTextText(324);
					break;
				case ePayType.item:
					type = Cserver.GetMasterTextText(317);
					break;
				case ePayType.helpPoint:
					type = Cserver.GetMasterTextText(325);
					break;
			}

			title = Cserver.GetMasterTextText( 41 );
			// The master text is a format string filled with the currency name, the price and the
			// number of lots.
			title = string.Format(title, type, _price, _lotCnt);
			RequestDialog( CguiCoDlgConv.eTitle.confirm, title, 
			              new sDlgConvBtnInfo[]{ 
				new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue, true ), 
				new sDlgConvBtnInfo( 1, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink, true ), 
			} );
			break;

		case eDlgID.check_reset:
			title = Cserver.GetMasterTextText( 433 );
			RequestDialog( CguiCoDlgConv.eTitle.confirm, title, 
			              new sDlgConvBtnInfo[]{ 
				new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue, true ), 
				new sDlgConvBtnInfo( 1, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink, true ), 
			} );
			break;

		case eDlgID.end_reset:
			title = Cserver.GetMasterTextText( 434 );
			RequestDialog( CguiCoDlgConv.eTitle.confirm, title, 
			              new sDlgConvBtnInfo[]{ 
				new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true ), 
			} );
			break;
			
		default:
			break;
		}
	}

	//見た目
	private void SetGachaData(int gachaIdx){
		// With no draws on show there is nothing to set.
		if(_gachaList.Length == 0){
			return;
		}
		//ウィンドウ
		for(int i = 0; i < _guiMenu.GetViewMax(); i++){
			// Same wrap as LateRun: for example, with 5 draws at index 4, the slots show 3, 4, 0.
			int idx = gachaIdx + (i - 1);

			if(i == 0 && idx < 0){
				idx = _gachaList.Length - 1;
			}else if(i == 2 && idx >= _gachaList.Length){
				idx = 0;
			}
			SetGachaWin(_guiMenu.GetListClass(i) , _gachaList[idx]);
		}
	
		//ボタン
		SetGachaBtn(_gachaList[gachaIdx]);

		//テクスチャ
		SetGachaTex(gachaIdx);

		// Only item payment changes the icon here, clearing it; other pay types leave it as it is.
		switch(_payType){
			case ePayType.dia:
				break;
			case ePayType.money:
				break;
			case ePayType.item:
				_guiMenu.SetIconTex(null);
				break;
		}

		// The lineup button is shown and enabled only for draws that have a lineup.
		CguiCoBtnChange changeGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.list ) as CguiCoBtnChange;
		changeGui.GetMenuCtrl().SetBtnEnableAll(_gachaList[gachaIdx].lineup);
		changeGui.Hide(!_gachaList[gachaIdx].lineup);

		CguiCoBtnDetail summaryGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.summary ) as CguiCoBtnDetail;
		// A url id of 0 means there is no detail page, so the detail button is hidden and
		// disabled.
		if(_gachaList[gachaIdx].urlId != 0)
		{
			summaryGui.GetMenuCtrl().SetBtnEnableAll(true);
			summaryGui.Hide(false);
		}else{
			summaryGui.GetMenuCtrl().SetBtnEnableAll(false);
			summaryGui.Hide(true);
		}
	}

	/// <summary>
	/// The preload manager is indexed by list position, so index idx gives that draw's prefab;
	/// assets that have not loaded yet are skipped and tried again on later frames.
	/// </summary>
	private void SetGachaTex(int gachaIdx){
		for(int i = 0; i < _guiMenu.GetViewMax(); i++){
			int idx = gachaIdx + (i - 1);

			if(i == 0 && idx < 0){
				idx = _gachaList.Length - 1;
			}else if(i == 2 && idx >= _gachaList.Length){
				idx = 0;
			}
			// A null result means the asset is not loaded yet.
			GameObject prefab = CloadManager.Instance.GetAsset(idx) as GameObject;
			if(prefab != null){
				CgachaRes res = prefab.GetComponent<CgachaRes>();
				_guiMenu.SetGachaRes( idx,  res );
			}
		}
	}

	/// <summary>
	/// Sizes the button row from btnNum, then gives each button its icon, cost, lot count and
	/// sold-out state.
	/// </summary>
	private void SetGachaBtn(CgachaData gacha){
		_guiMenu.SetupBtnNum( gacha.btnNum );
		
		Sprite sprite = null;
		
		for(int i = 0; i < gacha.btnNum; i++){
			// Item buttons use the item's icon, which SetGachaData() preloaded.
			switch(gacha.btnData[i].type){
			case ePayType.dia:
				sprite = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.gold);
				break;
			case ePayType.money:
				sprite = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.yen);
				break;
			case ePayType.helpPoint:
				sprite = CmainMenu.Instance.GetCmnIcon(CmainMenu.eCmnIcon.friendPoint);
				break;
			case ePayType.freedia:
				sprite = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.gold);
				break;
			case ePayType.item:
				ItemMasterData item = Cserver.GetMasterItem(gacha.btnData[i].itemID);
				sprite = CresourceManager.Instance.GetAsset((int)item.iconFileId) as Sprite;
				break;
			}
			
			// A single button goes in the centre. With two or more, the first goes left and every
			// later one goes right.
			if(i == 0){
				if(gacha.btnNum > 1){
					_guiMenu.SetupBtnView(CguiGacBtnList.eBtn.btnLeft, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, sprite, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
				}else{
					_guiMenu.SetupBtnView(CguiGacBtnList.eBtn.btnCenter, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, sprite, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
				}
			}else{
				_guiMenu.SetupBtnView(CguiGacBtnList.eBtn.btnRight, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, sprite, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
			}
		}	
	}

	/// <summary>
	/// Static, so other screens can fill a window. A null draw blanks both windows and shows the
	/// normal type.
	/// </summary>
	public static void SetGachaWin(CguiGacList gui, CgachaData gacha){
		CuserData userData = CuserStatus.GetUserData();
		ePayType payType = ePayType.non;

		if(gacha == null){
			gui.SetLeftWindow( ePayType.non, 0, null, "", 0);
			gui.SetRightWindow( ePayType.non, 0, null, "", 0);
			gui.SetType(CgachaData.eGachaType.normal);
			return;
		}

		//支払い方法の取得
		for(int j =0; j < gacha.btnData.Length; j++){
			// Takes the first button that is neither item nor free; for example, buttons [item,
			// dia] give dia.
			if(gacha.btnData[j].type != ePayType.item && gacha.btnData[j].type != ePayType.free){
				payType = gacha.btnData[j].type;
				break;
			}
		}

		//ボックスの有無
		if(gacha.gachaType == CgachaData.eGachaType.box){
			// Box draws show the remaining and maximum counts. A resetPlayNum of -1 or lower is
			// shown as unlimited; otherwise it is the number of resets left.
			gui.SetBoxData(true, gacha.boxNum, gacha.boxNumMax);
			//最後の一枠にもボックス画像の情報を要求されたのでガチャの種類もここでセット
			if(gacha.resetView){
				gui.SetType(CgachaData.eGachaType.box);

				if(gacha.resetPlayNum > -1){
					gui.SetResetUnlimited(false);
					gui.SetNokori(gacha.resetPlayNum);
				}else{
					gui.SetResetUnlimited(true);
					gui.SetNokori(-1);
				}
			}else{
				gui.SetType(CgachaData.eGachaType.normal);
			}
		}else{
			gui.SetType(CgachaData.eGachaType.normal);
			gui.SetBoxData(false, 0, 0);
		}

		//アイテム
		//左のウィンドウはアイテム
		if(gacha.itemID != null && gacha.itemID.Length > 0){
			// Item ids take priority over every pay type. The left window shows the first item
			// with its stock from the item box, and the right window shows the second item or
			// stays empty.
			int count = 0;
			
			//プレゼントボックスの数
			CitemParam itemParam = CitemBox.Instance.GetParam(gacha.itemID[0]);
			elrinex.entity.ItemMasterData item = Cserver.GetMasterItem(gacha.itemID[0]);
			if(itemParam != null){
				count = itemParam.count;
			}
			gui.SetLeftWindow(ePayType.item, gacha.itemID[0],  CresourceManager.Instance.GetAsset((int)item.iconFileId) as Sprite, "", count);

			//右のウィンドウはアイテム
			if(gacha.itemID.Length < 2){
				gui.SetRightWindow( ePayType.item, 0, null, "", 0);
			}else{
				count = 0;
				itemParam = CitemBox.Instance.GetParam(gacha.itemID[1]);
				elrinex.entity.ItemMasterData item2 = Cserver.GetMasterItem(gacha.itemID[1]);
				if(itemParam != null){
					count = itemParam.count;
				}
				gui.SetRightWindow(ePayType.item, gacha.itemID[1],  CresourceManager.Instance.GetAsset((int)item2.iconFileId) as Sprite, "", count);
			}
		}else if(payType == ePayType.helpPoint){ 	//ヘルプポイント
			gui.SetLeftWindow( ePayType.helpPoint, 0, CmainMenu.Instance.GetCmnIcon(CmainMenu.eCmnIcon.friendPoint), "", userData.friendPoint);

			gui.SetRightWindow( ePayType.helpPoint, 0, null, "", 0);
		}else if(payType == ePayType.dia){	//ダイヤ
			// Diamonds show paid on the left and free plus bonus together on the right; any other
			// pay type leaves both windows blank.
			gui.SetLeftWindow( ePayType.dia, 0, null, Cserver.GetMasterTextText(110) , userData.payDia);
			gui.SetRightWindow( ePayType.dia, 0, null, Cserver.GetMasterTextText(111), userData.freeDia + userData.bonusDia );
		}else{
			//無償ダイヤも渡していないため
			gui.SetLeftWindow( ePayType.non, 0, null, "", 0);
			gui.SetRightWindow( ePayType.non, 0, null, "", 0);
		}
	}

	//ガチャの獲得
	private void CreateGachaList(){
		// Sorts the server list in place by orderNo, lowest first; for example, 5 and 2 compare as
		// 3, so the draw with 2 comes first.
		_baseGachaList.Sort (new System.Comparison<GachaRecieveData> ((a, b) => {
			return a.gachaMasterData.orderNo - b.gachaMasterData.orderNo;
			}));

		// Built in the sorted order, so `_gachaList[i]` and `_baseGachaList[i]` describe the same
		// draw, which ReloadData relies on.
		_gachaList = new CgachaData[_baseGachaList.Count];
		for(int i = 0; i < _baseGachaList.Count; i++){
			CgachaData gacha = new CgachaData();
			gacha.CreateGachaData( _baseGachaList[i] );
			
			_gachaList[i] = gacha;
		}
	}

	// リセット後のデータ更新
	private void UpdateGachaData(long id, List<GachaRecieveData> res) {

		// 変更するIDを含むガチャを検索
		CgachaData changeGacha = null;
		// The last entry with a matching id is the one replaced.
		int changeGachaIdx = -1;
		for(int i=0; i < _gachaList.Length; ++i) {
			if (_gachaList[i].id == id) {
				changeGachaIdx = i;
			}
		}

		// The entry is replaced with data built from the reset response for the same id, and the
		// current draw is then redrawn.
		if (changeGachaIdx != -1) {
			// 変更対象のデータを生成
			for(int i=0; i < res.Count; ++i) {
				if (res[i].gachaMasterData.id == id) {
					changeGacha = new CgachaData();
					changeGacha.CreateGachaData( res[i] );
					break;
				}
			}

			// 更新
			_gachaList[changeGachaIdx] = changeGacha;

			//このガチャが表示中だったら、更新をかける
			SetGachaData(_gachaIdx);
		}
	}

	// 初期ガチャ設定
	public static void SetGachaId(long gachaId) {
		// Read in Setting the next time this screen opens.
		_initGachaId = gachaId;
	}

	/// <summary>
	/// Rebuilds the list, queues each draw's file id for the carousel preloader, and loads every
	/// item icon so windows and buttons can show them.
	/// </summary>
	public void SetGachaData() {
		CreateGachaList();

		//プリロード読み込み
		for(int i = 0; i < _gachaList.Length; i++){
			CloadManager.Instance.AddFileID( new []{ _gachaList[i].fileId } );

			if(_gachaList[i].itemID != null && _gachaList[i].itemID.Length > 0){
				for(int j=0; j < _gachaList[i].itemID.Length; j++){
					elrinex.entity.ItemMasterData item = Cserver.GetMasterItem(_gachaList[i].itemID[j]);
					// UnloadFile releases these same icons when the flow ends.
					CresourceManager.Instance.Load((int)item.iconFileId, true, true, -1);
				}
			}
		}
		//スクロース数 3 : アイテム自体に触れることは出来ないので、見えているのは3 最大未満になる可能性あり
		CloadManager.Instance.InitSetLoadNum(3, true);
		CloadManager.Instance.SetCurrent(_gachaIdx);
		CloadManager.Instance.SetRepeat(true);
		CloadManager.Instance.StartLoad();
	}

	/// <summary>
	/// Rebuilds only the buttons from the stored server entries, so costs and affordability track
	/// balance changes without rebuilding the whole list.
	/// </summary>
	public void ReloadData(){
		for(int i = 0; i < _gachaList.Length; i++){
			_gachaList[i].btnData = CgachaBtn.CreateGachaBtnData( _baseGachaList[i] );
			_gachaList[i].btnNum = _gachaList[i].btnData.Length;
		}
	}

	/// <summary>
	/// Returns true as soon as any draw needs a menu mark; returns false for an empty list.
	/// </summary>
	private bool CheclMark(){
		bool mark = false;
		for(int i = 0; i < _gachaList.Length; i++){
			mark = CgachaData.CheckMenuMark(_gachaList[i]);
			if(mark == true)break;
		}

		return mark;
	}

	/// <summary>
	/// Copies the pressed button's purchase values and passes the draw to the animation and result
	/// screens before anything is confirmed.
	/// </summary>
	private void SetBuyGacha(int btnIdx, int gachaIdx){
		_buyCnt		= _gachaList[gachaIdx].btnData[btnIdx].buyCnt;	//購入数
		_lotCnt		= _gachaList[gachaIdx].btnData[btnIdx].lotCnt;	//一度の抽選数
		_price		= _gachaList[gachaIdx].btnData[btnIdx].cost;
		_payType	= _gachaList[gachaIdx].btnData[btnIdx].type;
		_xFlag		= _gachaList[gachaIdx].btnData[btnIdx].Xflag;

		// Only item payment records the item id that RequestGachaBuy uses.
		if(_payType == ePayType.item){
			_useItemID = _gachaList[gachaIdx].btnData[btnIdx].itemID;
		}

		CgachaAnim.SetAnimResourceId(_gachaList[gachaIdx].animRes);

		// 排出確認画面の時に使用するためリソースIDとしてではなくIDで渡す
		CgachaResult.SetGachaId(new long[] { _gachaList[gachaIdx].id });

		// The pad stays disabled until the purchase finishes, is declined, or fails.
		_scrPad.SetBtnEnable( false );
		//無料でなく、0じゃなければ確認ダイアログを出す
		if(_payType != ePayType.free && _price != 0){
			DialogSetting( eDlgID.lotCheck );
			StartDialog();
			_wait		= 1;
		}else{
			// Step 2 waits for any open dialog to close, then enters connect without asking, so a
			// free draw starts at once.
			_wait		= 2;
		}
	}
}

/// <summary>
/// Plain property bag holding one timed command entry with its play, end and index flags; no logic
/// is attached.
/// </summary>
public class CgachaAnimAeData{
	private int			_startTime;
	private int			_endTime;
	private int			_trigger;
	private string		_command;

	private bool		_play;
	private bool		_end;
	private bool		_endActive;

	private int			_playIdx;

	public	int startTime { get{ return _startTime;} set{ _startTime = value;} }
	public	int endTime { get{ return _endTime;} set{ _endTime = value;} }
	public	int trigger { get{ return _trigger;} set{ _trigger = value;} }
	public	string command { get{ return _command;} set{ _command = value;} }
	public	bool play { get{ return _play;} set{ _play = value;} }
	public	bool end { get{ return _end;} set{ _end = value;} }
	public	bool endActive { get{ return _endActive;} set{ _endActive = value;} }
	public	int playIdx { get{ return _playIdx;} set{ _playIdx = value;} }


}

/// <summary>
/// Plain property bag holding one animation entry: its timing, animator, object, transform values
/// and play flags.
/// </summary>
public class CgachaAnimData{
	private int			_startTime;
	private int			_endTime;
	private int			_trigger;
	private Canimator 	_anim;
	private GameObject	_obj;
	private string 		_animName;
	private string		_command;

	private bool		_play;
	private bool		_end;
	private bool		_endActive;

	private int			_rotZ;
	private Vector3		_baseScale;
	private int			_live2dIdx;


	public	int startTime { get{ return _startTime;} set{ _startTime = value;} }
	public	int endTime { get{ return _endTime;} set{ _endTime = value;} }
	public	int trigger { get{ return _trigger;} set{ _trigger = value;} }
	public	Canimator  anim { get{ return _anim;} set{ _anim = value;} }
	public	GameObject obj { get{ return _obj;} set{ _obj = value;} }
	public	string animName { get{ return _animName;} set{ _animName = value;} }
	public	string command { get{ return _command;} set{ _command = value;} }
	public	bool play { get{ return _play;} set{ _play = value;} }
	public	bool end { get{ return _end;} set{ _end = value;} }
	public	bool endActive { get{ return _endActive;} set{ _endActive = value;} }
	public	int rotZ { get{ return _rotZ;} set{ _rotZ = value;} }
	public	Vector3 baseScale { get{ return _baseScale;} set{ _baseScale = value;} }
	public	int live2dIdx { get{ return _live2dIdx;} set{ _live2dIdx = value;} }


	/// <summary>
	/// Offset, scale, motion index and loop flag for this entry, exposed through the properties
	/// below.
	/// </summary>
	private Vector3 _offset;
	private Vector3 _scale;
	private int _motionIdx;
	private bool _loop;

	public Vector3 offset { get { return _offset;  } set { _offset = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public int motionIdx { get { return _motionIdx; } set { _motionIdx = value; } }
	public bool loop { get { return _loop; } set { _loop = value; } }

}
