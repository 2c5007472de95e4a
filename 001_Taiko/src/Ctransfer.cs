/*
 * Drives the data-transfer screen as a state machine that advances once per frame. Open resets the
 * flags and shows the code-entry panel, Run polls buttons, the on-screen keyboard, server requests
 * and dialogs, and Close hides the panel so IsEnd turns true. The outer _state picks the screen
 * (code entry, keyboard for ID or password, or confirmation), while _wait holds a sub-step inside
 * it. A server request is sent in one frame and its result is read in later frames through
 * IsEndServer and Cserver.IsSuccess. The entered ID and password pass format checks, then a
 * device-change confirm request, then an execute request; on success the local save data is
 * cleared and transfer turns true.
 */
using System;
using UnityEngine;
using mtUI = mt.ui.CmtUIEventSystem;

//引継ぎメニューコントローラ
public class Ctransfer : CcoverBase
{
	////////////////////////////////
	// 定数定義
	////////////////////////////////
	// GUI
	enum eGui {
		waku = 0,
		num,
	}
	// 入力
	enum eInput {
		input = 0,
		scroll,
	}
	// マネージャのステート
	enum eManagerState {
		non = -1,
		idle = 0,
		end,
	}
	// ステート
	enum eStateType {
		main = 0,
	}
	enum eState {
		non = -1,

		start,		//開始
		code,		//引継ぐコード入力
		localconfirm,//ローカル引継ぎ画面
		id,
		pw,
		end,
	}

	enum eTransferType{
		non = -1,

		local,		//ローカル引継ぎ
		sns1,		//sns引継ぎ1
		sns2,		//sns引継ぎ2
	}

	/// <summary>
	/// Keyboard input longer than these limits is cut to 40 characters for the ID and 20 for the
	/// password. The password check later accepts only 6 to 8 characters.
	/// </summary>
	const int ID		= 40;	//IDの最大文字数
	const int PW		= 20;	//パスワードの最大文字数

	////////////////////////////////
	// 変数宣言
	////////////////////////////////
	eState		_state;
	/// <summary>
	/// Holds the sub-step within the current _state, and SetState resets it to 0. Each state reads
	/// it in its own way; for example, 3 waits on a server reply and 4 waits for a dialog to close.
	/// </summary>
	byte		_wait;
	float		_time;

	string		_id;
	string		_pw;
	bool 		_transfer;	//引き継ぎされた場合true

	Ctransfer.eTransferType		_transferType;	
	
	/// <summary>
	/// Setting sets this to 1. In the code state, a value of 1 or less makes the back button close
	/// the menu instead of returning to the start screen.
	/// </summary>
	int			_num;	//メニューの総数
	/// <summary>
	/// Becomes true once the initialize request has succeeded, so a later attempt on this screen
	/// skips straight to the confirm request.
	/// </summary>
	bool		_initialize;

	[SerializeField] CbuttonCtrl	_scrollPad;

	public bool transfer{
		get{ return _transfer; }
	}

	////////////////////////////////
	// 関数定義
	////////////////////////////////

	// 開く
	public override void Open()
	{
		// Shows the manager's main state. Close later switches it to main + 1, so IsEnd, which
		// checks whether main is still drawn, reports true.
		_stateMgr[(int)eManagerState.idle].SetState((int)eStateType.main, false);
		_transferType = eTransferType.non;
		_transfer = false;
		Setting();
	}
	// 閉じる
	public override void Close()
	{
		_stateMgr[(int)eManagerState.idle].SetState((int)eStateType.main + 1, false);
		
	}
	// 自分が終了しているか
	public override bool IsEnd()
	{
		return !_stateMgr[(int)eManagerState.idle].IsDraw((int)eStateType.main);
	}
	// ステートの設定
	void SetState(eState state)
	{
		_state = state;
		_wait = 0;
		_time = 0.0f;
	}
	/// <summary>
	/// Always enters the code screen directly with the local transfer type. The start screen with
	/// its three transfer choices is therefore only reached through the back button when _num is
	/// above 1.
	/// </summary>
	void Setting(){
		CguiTfSet gui = _stateMgr[(int)eManagerState.idle].GetGui((int)eGui.waku) as CguiTfSet;

		_initialize = false;

		_num = 1;
		_transferType = eTransferType.local;
		gui.InitSetBtnNum(_num);

		gui.SetType(CguiTfSet.eType.code);
		gui.Open(0.0f);

		SetState(eState.code);

		_id = string.Empty;
		_pw = string.Empty;
		gui.GetTfInput().SetID(_id);
		gui.GetTfInput().SetPW(_pw);
	}
	// GUIの入力を設定
	public override void SetGuiInput(mtUI input)
	{
		_stateMgr[(int)eManagerState.idle].SetGuiInput((int)eGui.waku, input);
	}
	// スクロールの入力設定
	public override void SetScrollInput(mtUI input)
	{
		_scrollPad.SetEventSystem(input);
	}

	////////////////////////////////
	// 仮装関数
	////////////////////////////////

	// 起動時の初期化
	protected override void Init()
	{
		_state = eState.non;
		_time = 0.0f;
		_wait = 0;
	}
	// 破棄時の終了化
	protected override void Term()
	{
	}
	// 描画前処理
	protected override void Begin()
	{
	}
	// 更新処理
	protected override void Run()
	{
		CguiTfSet gui = _stateMgr[(int)eManagerState.idle].GetGui((int)eGui.waku) as CguiTfSet;
		float time = Ctime.GetUpdate();

		// -1 stands for no lower button pressed this frame.
		int btn = -1;
		switch (_state) {
		case eState.start:
			if(_wait == 0){
				int transferBtn = gui.GetTransferBtn();
				// -1 from GetTransferBtn means no transfer choice was pressed, so this frame only
				// handles the close button and the Escape key, then leaves the switch.
				if (transferBtn == -1) {
					//とじるボタンか戻すボタンが押されたならば、
					btn = gui.GetLowerBtn();
					if (btn == 0) {
						Close();
						SetState(eState.end);
					}
					else if (Input.GetKeyDown(KeyCode.Escape)) {
						gui.SetType(CguiTfSet.eType.sns);
						Close();
						SetState(eState.end);
					}
					break;
				}

				//ボタンを押された場合、引継ぎ画面へ遷移
				switch(transferBtn)
				{
				case 0:	//ローカル引継ぎ画面
					// Only the local choice sends an initialize request here; the other two just
					// record their type before the code screen opens.
					_transferType = eTransferType.local;

					//初期化リクエストを送信
					Cserver.RequestInitialize();

					break;
				case 1:	//SNS引継ぎ画面(Toybox)
					_transferType = eTransferType.sns1;
					break;
				case 2:	//SNS引継ぎ画面(FB)
					_transferType = eTransferType.sns2;
					break;
				}
			
				gui.SetType(CguiTfSet.eType.code);
				gui.Open(0.0f);
				SetState(eState.code);
			}
			break;
		case eState.code:
			if(_wait == 0){
				//ボタンを押された場合、
				btn = gui.GetLowerBtn();
				if(btn == 0){
					//戻すボタンならば引継ぎ画面へ
					if(_num <= 1){
						Close();
						SetState(eState.end);
					}
					else{
						gui.SetType(CguiTfSet.eType.sns);
						gui.Open(0.0f);
						SetState(eState.start);
					}
				}
				else if(btn == 1){
					//引継ぐ
					if (!checkemail(_id))	//メール形式でなかったら
					{
						// Wait value 4 keeps this screen idle until the error dialog closes, then
						// returns to 0 so input is read again.
						_wait = 4;

						ClearDialogInfo(0);
						RequestDialog(0, CguiCoDlgConv.eTitle.confirm, 
						              CdataTable.Instance.GetLocalText(eLocalTextList.dlg_id_empty),
						              new sDlgConvBtnInfo[]{
							new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink,	true ),
						},null );
						StartDialog(0, -962f);
					}
					else if (!checkepassword(_pw))	//パスワードのケタ数が範囲外
					{
						_wait = 4;

						ClearDialogInfo(0);
						RequestDialog(0, CguiCoDlgConv.eTitle.confirm, 
						              CdataTable.Instance.GetLocalText(eLocalTextList.dlg_pass_empty),
						              new sDlgConvBtnInfo[]{
							new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink,	true ),
						},null );
						StartDialog(0, -962f);
					}
					else if(string.Equals(_id,LorvariaWebManager.Instance.GetUserEmail().ToString())){	//同じIDの場合は警告を出す
						_wait = 4;

						ClearDialogInfo(0);
						RequestDialog(0, CguiCoDlgConv.eTitle.confirm, 
						              CdataTable.Instance.GetLocalText(eLocalTextList.dlg_id_same),
						             new sDlgConvBtnInfo[]{
							new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink,	true ),
						},null );
						StartDialog(0, -962f);
					}
					else if(_initialize){
						// Initialization already succeeded earlier on this screen, so the confirm
						// request is sent at once and step 3 reads its answer.
						_wait = 3;
						//コードとパスワードで預けたユーザーを見つけてもらう
						Cserver.RequestConfirmDeviceChange(_id, _pw);
					}
					else{
						// On the first attempt, step 2 sends the initialize request in the next
						// frame. Step 6 then sends the confirm request on success, and step 3
						// reads the reply.
						_wait = 2;
					}
				}
				else{
					//キーボードで文字入力画面から
					int pushBtn = gui.GetTfInput().GetMenuCtrl().GetPushBtn();
					if (pushBtn == (int)CtransferInput.ePutBtn.id) {	//引継ぎコードのキーボード
						Ckeyboard.Instance.Open(_id, string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, false);
						SetState(eState.id);
					}
					else if (pushBtn == (int)CtransferInput.ePutBtn.pw) {	//パスワードのキーボード
						Ckeyboard.Instance.Open(_pw, string.Empty, TouchScreenKeyboardType.NamePhonePad, false, true, false);
						SetState(eState.pw);
					}
					else if (Input.GetKeyDown(KeyCode.Escape)) {
						gui.SetType(CguiTfSet.eType.sns);
						Close();
						SetState(eState.end);
					}
				}
			}
			else if (_wait == 1) {
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {
						_wait = 2;
					}
					else {
						_wait = 0;
					}
				}
			}
			else if (_wait == 2) {
				//初期化リクエストを送信
				_wait = 6;
				Cserver.RequestInitialize();

			}
			else if (_wait == 3) {	//確認結果の受信待ち
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {	//情報取得できたら
						// Passes the ID to the confirmation panel before switching to it, so the
						// panel shows which account will be taken over.
						gui.GetTfAgree().SetID(_id);	//確認ウィンドウにIDを表示

						SetUserData();

						//確認のGUIウィンドウを出す
						gui.SetType(CguiTfSet.eType.confirm);
						gui.Open(0.0f);
						SetState(eState.localconfirm);
					}
					else {
						// A failed confirm returns to 0 without a dialog, so the user can edit the
						// input and press again.
						_wait = 0;
					}
				}
			}
			else if (_wait == 4) {
				if (IsEndDialog(0)) {
					_wait = 0;
				}
			}
			else if (_wait == 5) {
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {
						Cserver.RequestPublicUserId();
						_wait = 6;
					}
					else{
						_wait = 0;
					}
				}
			}
			else if (_wait == 6) {
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {
						Cserver.RequestConfirmDeviceChange(_id, _pw);
						_initialize = true;
						_wait = 3;
					}
					else{
						_wait = 0;
					}
				}
			}

			break;
		case eState.localconfirm:
			if(_wait == 0){
				//ボタンが押された場合
				btn = gui.GetLowerBtn();
				if(btn == 0){	//コードの入力画面へ戻す
					gui.SetType(CguiTfSet.eType.code);
					gui.Open(0.0f);
					SetState(eState.code);
				}
				else if(btn == 1){	//引継ぎを実行する
					//引継ぎ実行リクエスト
					Cserver.RequestExecuteDeviceChange(_id, _pw);

					// Reuses step 3 to wait for the execute request's result.
					_wait = 3;
				}
				else if (Input.GetKeyDown(KeyCode.Escape)) {
					gui.SetType(CguiTfSet.eType.sns);
					Close();
					SetState(eState.end);
				}
			}
			else if (_wait == 1) {
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {
						Cserver.RequestPublicUserId();
						_wait = 2;
					}
					else{
						_wait = 0;
					}
				}
			}
			else if (_wait == 2) {
				if (Cserver.IsSuccess == true) {
					Cserver.RequestExecuteDeviceChange(_id, _pw);
					_wait = 3;
				}
				else{
					_wait = 0;
				}
			}
			else if (_wait == 3) {
				if (IsEndServer() == true) {
					if (Cserver.IsSuccess == true) {
						//ローカルに情報キープしてるものを削除
						CsaveData.Clear ();
						
						// The local save data is cleared as soon as the server reports success,
						// before the completion dialog opens.
						ClearDialogInfo(0);
						RequestDialog(0, CguiCoDlgConv.eTitle.confirm, 
						              CdataTable.Instance.GetLocalText(eLocalTextList.dlg_inheriting_comp),
						              new sDlgConvBtnInfo[]{
							new sDlgConvBtnInfo( 0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink,	true ),
						},null );
						StartDialog(0, -962f);

						_wait = 4;
					}
					else{
						_wait = 0;
					}
				}
			}
			
			else if (_wait == 4) {
				if (IsEndDialog(0)) {
					Close();
					SetState(eState.end);
					// Only this path sets transfer, after the completion dialog has closed.
					_transfer = true;
				}
			}
			break;
		case eState.id:
			//キーボードを使用して文字入力
			if (Ckeyboard.Instance.IsEnd()) {
				_id = Ckeyboard.Instance.InputText;
				// Input over 40 characters is truncated; for example, a 45-character address keeps
				// its first 40 characters, which the input panel then shows.
				if (_id.Length > ID) {
					_id = _id.Substring(0, ID);
				}
				gui.GetTfInput().SetID(_id);
				SetState(eState.code);
			}
			else if (Ckeyboard.Instance.IsCancel()) {
				// Cancelling the keyboard returns to code entry and keeps the previous value.
				SetState(eState.code);
			}
			break;
		case eState.pw:
			//キーボードを使用して文字入力
			if (Ckeyboard.Instance.IsEnd()) {
				_pw = Ckeyboard.Instance.InputText;
				if (_pw.Length > PW) {
					_pw = _pw.Substring(0, PW);
				}
				gui.GetTfInput().SetPW(_pw);
				SetState(eState.code);
			}
			else if (Ckeyboard.Instance.IsCancel()) {
				SetState(eState.code);
			}
			break;
		case eState.end:
			break;
		}
		// _time holds the time added up since the last SetState, which clears it.
		_time += time;
	}

	// ユーザーのデータをUIに設定する
	void SetUserData(){
		CguiTfSet gui = _stateMgr[(int)eManagerState.idle].GetGui((int)eGui.waku) as CguiTfSet;
		// Fetches the confirmation panel's board and sets its type to non; no user values are
		// written here.
		CguiFriPtFriendList board = gui.GetTfAgree().GetData();
		board.SetType(CguiFriPtFriendList.eBoardType.non);
	}

	/// <summary>
	/// e-mailのチェック
	/// </summary>
	bool checkemail (string mail)
	{
		// Only checks that '@' and '.' appear somewhere, in any order: 'a.b@c' passes while 'a@b'
		// fails.
		if (string.IsNullOrEmpty (mail)) {	//Null及びからはだめ
			return false;
		}

		if (!mail.Contains ("@")) {	//@をふくんでない
			return false;
		}

		if (!mail.Contains (".")) {	//.を含んでない
			return false;
		}

		return true;	//一致
	}

	/// <summary>
	/// パスワードのチェック
	/// </summary>
	bool checkepassword (string password)
	{
		if (string.IsNullOrEmpty(password)) {
			return false;
		}

		// Accepts 6 to 8 characters inclusive: '12345' fails, '123456' and '12345678' pass, and
		// '123456789' fails.
		if (password.Length > 8) {	//8桁より多い
			return false;
		}
		if (password.Length < 6) {	//6桁未満
			return false;
		}

		return true;
	}
}
