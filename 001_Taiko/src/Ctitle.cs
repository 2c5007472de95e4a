/*
 * Runs the title screen as a per-frame state machine: Begin calls Setting to wire input and choose
 * the idle or maintenance GUI state, and then Run switches on _state each frame, using _wait as a
 * numbered sub-step. Server calls and dialogs are started in one frame and polled in later frames
 * with IsEndServer, Cserver.IsSuccess, IsEndDialog and GetDlgPushBtn. Every path that leaves the
 * screen ends in the end state, which disables input and hands _nextFlow to EndProc. SetState
 * resets _wait and _time, so each state starts at step 0. LoadFile sets _defBg, which Setting and
 * UnloadFile read to create and release the default background asset.
 */
using System.Collections.Generic;
using UnityEngine;


public class Ctitle : CflowBase
{
	//=========================================================================
	// 定数
	//=========================================================================
	// 状態
	enum eState
	{
		/// <summary>
		/// Set by Init. Run has no case for it, so Run does nothing until Setting moves to start or
		/// maintenance.
		/// </summary>
		non = -1,

		start,
		jingle,
		recover,
		connect_login,
		connect_publicId,
		connect_facebook,
		connect_getplayer,
		connect_option,
		transfer,
		saveError,
		maintenance,
		end,
	}

	// GUIステート
	enum eGuiState
	{
		/// <summary>
		/// Passed to the main GUI state manager's SetState. transfer is shown while the sound-test
		/// cover is open, and maintenance while the server reports maintenance.
		/// </summary>
		idle = 0,
		transfer,
		maintenance,
	};

	// ステートタイプ
	enum eStateType
	{
		/// <summary>
		/// Index into _stateMgr; main is the only manager this class touches.
		/// </summary>
		main = 0,
	};

	// 内部持ち位置
	enum eInput
	{
		/// <summary>
		/// Index into _inputTable. main drives the title menu and dialogs, and scroll goes to
		/// SetScrollInput and to the maintenance dialog's pad input.
		/// </summary>
		main = 0,
		scroll,
	};

	// GUI
	enum eGui
	{
		/// <summary>
		/// Index into the main state manager's GUI list. Setting and Run cast each entry to a fixed
		/// type (CguiTitle, CfadeCtrl, CguiCoDlgConv, CguiChangeSprite), so the GUI order must
		/// match these values.
		/// </summary>
		menuTitle = 0,
		fade,
		cat,
		dlg,
		version,
		corporation,

		num,
	};

	// Cover
	enum eCover
	{
		/// <summary>
		/// Index into _coverBase. transfer is opened by the sound_test menu entry and webview by
		/// the proxy entry.
		/// </summary>
		transfer = 0,
		webview,
	};

	// レスポンス
	enum eRecoverWait
	{
		recoverCheck = 0,
		recoverCheck_wait,

		start_idx,
		wait_idx,
		start_master,
		wait_master,

		recover_end,
		dialog_end_wait,
	};

	enum eDlgID
	{
		/// <summary>
		/// Chooses the text and buttons that DialogSetting requests.
		/// </summary>
		brokenSave = 0,
		recoverCheck,
		recover,
		recoverEnd,
		recoverAlready,
		overLimit,
		mainte,
		contract,
		contract_new,
		go_init_load,

		push_regster_error,
	}

	//=========================================================================
	// 定数
	//=========================================================================
	const float cLEAVE_TIME = 30.0f;
	/// <summary>
	/// Asset ID that LoadFile loads, Setting instantiates and UnloadFile unloads, in each case only
	/// when _defBg is true.
	/// </summary>
	const int cDEFAULT_BG_ID = 2937;

	//=========================================================================
	// メンバ変数(const 定数以外は追加不可能)
	//=========================================================================
	eState _state;							// ゲーム中状態
	/// <summary>
	/// Step within the current _state; each state gives its own meaning to the numbers, and
	/// SetState resets it to 0.
	/// </summary>
	byte _wait;								// サブ状態
	/// <summary>
	/// Reset by SetState and increased at the end of Run by the frame's update time, which is 0
	/// while paused; the end state also zeroes it.
	/// </summary>
	float _time;							// 遷移後の経過時間

	bool _pause;							// ポーズフラグ

	[SerializeField]
	mt.ui.CmtUIEventSystem[] _inputTable;

	// GUI
	[SerializeField]
	CfadeCtrl _fadeCtrl;

	/// <summary>
	/// Flow handed to EndProc when the end state runs; step 0 of start writes eFlowList.non on
	/// every frame.
	/// </summary>
	eFlowList _nextFlow;

	CmenuCtrl _menuCtrl;

	/// <summary>
	/// Once true, a later recovery request shows only the recoverAlready dialog. Setting clears it,
	/// and so does a failed server reply during recovery.
	/// </summary>
	bool _dataRecover = false;		// データリカバー確認済み
	/// <summary>
	/// Master data type index that is being fetched during recovery steps 4 and 5.
	/// </summary>
	int _dataCnt;

	/// <summary>
	/// Created on the first push-registration attempt and reused on later ones.
	/// </summary>
	CregisterNotification _reg = null;

	/// <summary>
	/// Last maintenance message shown; a new server message replaces the dialog text only when it
	/// differs from this one.
	/// </summary>
	string _mainteText;

	/// <summary>
	/// Set by LoadFile.
	/// </summary>
	bool _defBg = false;	// 背景を標準データにする

	/// <summary>
	/// Once set, every later successful player fetch goes through connect_option, even when
	/// PushRegister is already true.
	/// </summary>
	bool _inter = false;

	bool _pushInfo;	// The push-info setting before the options resend.

	//=========================================================================
	// メンバ関数
	//=========================================================================

	void SetState( eState state )
	{
		// Every state begins at sub-step 0 with its elapsed time at zero.
		_state = state;
		_wait = 0;
		_time = 0.0f;
	}

	void Setting()
	{
		_dataRecover = false;

		// The menu and the dialog share the main event system, so dialog buttons and menu buttons
		// read the same input.
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.menuTitle, _inputTable[(int)eInput.main]);

		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.dlg, _inputTable[(int)eInput.main]);					// ダイアログ

		SetInput(_inputTable[(int)eInput.main]);
		SetScrollInput(_inputTable[(int)eInput.scroll]);

		// LoadFile must have loaded cDEFAULT_BG_ID for GetAsset to find it.
		if (_defBg)
		{
			// 標準背景
			GameObject bg = GameObject.Instantiate(CresourceManager.Instance.GetAsset(cDEFAULT_BG_ID) as GameObject);

			if (bg != null)
			{
				_flowMgr.SetBgObject(bg.GetComponent<CguiAe>());
			}
		}


		if (!Cserver.maintenance)
		{
			_stateMgr[(int)eStateType.main].SetState((int)eGuiState.idle, false);
			SetState(eState.start);

			// リストアじゃない時にAgreementが埋まってたら、リストア環境なのでクリアして取り直す
			if (CsaveData.Error == CsaveData.eError.broken)
			{
				// セーブデータ初期化
				CsaveData.Initialize();

				// 同意文ダウンロード
				elrinex.entity.UrlMasterData url = Cserver.GetMasterURL(4);

				// With AgreementVer equal to the version from master URL entry 4, the
				// agreement-version branches in the jingle step no longer match for this version.
				if (url != null && CsaveData.AgreementVer != url.version)
				{
					CsaveData.AgreementVer = url.version;
				}
			}
		}
		else
		{
			_stateMgr[(int)eStateType.main].SetState((int)eGuiState.maintenance, false);
			// Kept so that Run's maintenance step 3 can detect when the message changes.
			_mainteText = Cserver.masterDataResponse.message;

			CguiCoDlgConv ui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.dlg) as CguiCoDlgConv;

			ui.SetTitle(CdataTable.Instance.GetLocalText(eLocalTextList.maintenance));
			ui.SetPadEventSystem(_inputTable[(int)eInput.scroll]);
			ui.SetText(_mainteText);
			// Button 0 opens the official URL and button 1 asks the server whether maintenance has
			// ended; see the maintenance case in Run.
			ui.SetButtonNum(2);
			ui.ButtonSetting(0, CguiGaBtnDlg.eTexture.yellow, CguiGaBtnDlg.eTexture.official);
			ui.ButtonSetting(1, CguiGaBtnDlg.eTexture.yellow, CguiGaBtnDlg.eTexture.title);

			SetState(eState.maintenance);
		}

		// The title GUI is fetched here but used only after the version and corporation labels are
		// set.
		CguiTitle title = _stateMgr[(int)eStateType.main].GetGui((int)eGui.menuTitle) as CguiTitle;

		// バージョン入れる
		SetVerText();

		//----------------------------------------------------
		// 運営情報
		CguiChangeSprite corporation = _stateMgr[(int)eStateType.main].GetGui((int)eGui.corporation) as CguiChangeSprite;
		CfontObject corporationFont = corporation.GetFontObject(0);

		corporationFont.SetAnchor(eFontAnchor.mr);
		corporationFont.SetFontSize(16.0f);
		corporationFont.SetShadow(true);
		corporationFont.SetShadowColor(Color.black);

		corporation.SetText(0, CdataTable.Instance.GetLocalText(eLocalTextList.corporation));
		//------------------------------------------------

		title.SetMainte(Cserver.maintenance);
		_menuCtrl = title.GetMenuCtrl();

		// The fade GUI is then set to a 0.3 second maximum and a 70% black colour.
		FadeIn(0.25f);
		CfadeCtrl fade = _stateMgr[(int)eStateType.main].GetGui((int)eGui.fade) as CfadeCtrl;
		fade.SetMaxTime(0.3f);
		fade.SetFadeColor(new Color(0.0f, 0.0f, 0.0f, 0.7f));
	}



	//ライブラリ ライフ系----------------------------------------------------------
	// 初期化
	protected override void Init()
	{
		_requestServerLoopNum = 4;
		_flowMgr.AttachFlow(eFlowList.title, this);		// Flowのタイプをセット

		_state = eState.non;
		_time = 0.0f;
		_wait = 0;
		_pause = false;
		CgameSaveData.Load();
	}

	// 破棄
	protected override void Term()
	{
		// フロー変更
		_flowMgr.DetachFlow(eFlowList.title);

	}

	// 始点
	protected override void Begin()
	{
		Setting();
	}

	// 動的処理
	protected override void Run()
	{
		// 時間更新
		float update = Ctime.GetUpdate();

		// Pausing stops only _time from advancing; state handling still runs.
		if (_pause)
		{
			update = 0.0f;
		}

		// 状態別処理
		switch (_state)
		{
			case eState.start:
				if (_wait == 0)
				{
					//-----------------------------
					// 初期ロード部分
					//-----------------------------
					_nextFlow = eFlowList.non;

					// Each case compares against CmenuTitle.eMenu. proxy and debug stay in start,
					// and the others switch state.
					switch (_menuCtrl.GetPushBtn())
					{
						case (int)CmenuTitle.eMenu.start:
							SetState(eState.jingle);
							break;

						case (int)CmenuTitle.eMenu.sound_test:
							// The transfer state waits for this cover to report IsEnd and then
							// returns to idle.
							_coverBase[(int)eCover.transfer].Open();
							_stateMgr[(int)eStateType.main].SetState((int)eGuiState.transfer, false);
							SetState(eState.transfer);

							break;

						case (int)CmenuTitle.eMenu.proxy:
							CwebViewManager web = _coverBase[(int)eCover.webview] as CwebViewManager;
							web.SetUrlId(2);
							_coverBase[(int)eCover.webview].Open();
							break;

						case (int)CmenuTitle.eMenu.data_recover:
							//ダイアログ呼び出し
							SetState(eState.recover);
							break;

						case (int)CmenuTitle.eMenu.debug:
							_nextFlow = eFlowList.debug;
							break;
					}
				}
				else if (_wait == 1)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						_wait = 0;
					}
				}
				break;

			// Recovery steps: 0 shows the confirmation dialog. At 1, yes (button 0) goes to 2. At
			// 2, once the dialog closes, the connecting dialog opens, the cache is deleted,
			// version data is reloaded and the master index is requested. At 3, success goes to 4.
			// Step 4 requests type 0. At 5, each success requests the next type until 71. At 6 the
			// completion dialog opens. At 7 any button returns to start.
			case eState.recover:
				//戻る場合は、startに戻す
				if (_wait == 0)
				{
					if (_dataRecover == false)
					{
						DialogSetting(eDlgID.recoverCheck);

						StartDialog();

						_wait = 1;
					}
					else
					{
						DialogSetting(eDlgID.recoverAlready);

						StartDialog();

						_wait = 7;
					}

				}
				else if (_wait == 1)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						// Button 0 is the yes button of the recoverCheck dialog; any other button
						// cancels back to start.
						if (pushBtn == 0)
						{
							_wait = 2;
							_dataRecover = true;
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				else if (_wait == 2)
				{
					if (IsEndDialog())
					{
						_wait = 3;
						// 2個目のダイアログ
						DialogSetting(eDlgID.recover);

						StartDialog();

						// 報告は無視
						DeleteFile(ePath.cache);

						// Version data is reloaded after the cache files are deleted, so the
						// managers see the emptied cache.
						CresourceManager.Instance.LoadVersionData();
						CstreamingManager.Instance.LoadVersionData();
						CmovieDownloader.Instance.LoadVersionData();

						// 状態チェックをした場合のエラーに対応
						Cserver.ReceiveMasterDataIndex(true);
					}
				}
				else if (_wait == 3)
				{
					// □状態サーバーっとくる
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							_wait = 4;
						}
						else
						{
							// 正直、ここまで来ることはないと思われるが・・
							SetState(eState.start);
							_dataRecover = false;
						}
					}
				}
				else if (_wait == 4)
				{
					// ゲームマスターへ
					_dataCnt = 0;
					// Master data is requested one type per call, in enum order starting from 0.
					Cserver.ReceiveMasterData((Cserver.eMasterDataType)_dataCnt);
					_wait = 5;
				}
				else if (_wait == 5)
				{
					if (IsEndServer())				// ゲームマスター受信待ち
					{
						// 受信成功
						if (Cserver.IsSuccess)
						{
							_dataCnt++;

							// For example, after 71 successful replies (types 0 to 70), the
							// counter reaches 71 and recovery finishes. A failure at any type
							// returns to start and clears _dataRecover, so recovery can be
							// retried.
							if (_dataCnt == 71)
							{
								_wait = 6;
								NextDialog();
							}
							else
							{
								Cserver.ReceiveMasterData((Cserver.eMasterDataType)_dataCnt);
							}
						}
						else
						{
							// 正直、ここまで来ることはないと思われるが・・
							SetState(eState.start);
							_dataRecover = false;
						}

					}
				}
				else if (_wait == 6)
				{
					if (IsEndDialog())
					{
						//ダイアログ呼び出し

						DialogSetting(eDlgID.recoverEnd);

						StartDialog();

						_wait = 7;
					}
				}
				else if (_wait == 7)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						SetState(eState.start);
					}


				}
				break;

			// Login steps: version check, then SDK init and tracking start, then master data
			// check, then initialize. Steps 1 and 3 move on once the request ends without checking
			// IsSuccess; only step 5 checks it.
			case eState.connect_login:// 初期ロード部分に移行
				if (_wait == 0)
				{
					// --★★★ログイン開始★★★
					Cserver.RequestCheckVersion();
					_wait = 1;
				}
				else if (_wait == 1)
				{
					// バージョン待ち
					if (IsEndServer())
					{
						// Init runs only once per process, and FBlog is its completion callback.
						if (!Facebook.Unity.FB.IsInitialized)
						{
							Facebook.Unity.FB.Init(FBlog);
						}


						//---★★Talking Data 起動開始★★---
						TWtrack.start();
						

						_wait = 2;

					}
				}
                else if (_wait == 2)
				{
					Cserver.RequestCheckMasterData();
					_wait = 3;
				}
				else if (_wait == 3)
				{
					// マスター待ち
					if (IsEndServer())
					{
						_wait = 4;
					}
				}
				else if (_wait == 4)
				{
					Cserver.RequestInitialize();
					_wait = 5;
				}
				else if (_wait == 5)
				{
					// 初期化待ち
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							// A UUID with no public user ID means the first login, so a public ID
							// is requested. Otherwise, with or without an ID, the player info is
							// fetched next.
							if(string.IsNullOrEmpty(LorvariaWebManager.Instance.GetPublicUserId()) && !string.IsNullOrEmpty(LorvariaWebManager.Instance.GetUuId()))
							{
								// ---★★★はじめてのログイン★★★
								SetState(eState.connect_publicId);
							}
							else
							{
								if (!string.IsNullOrEmpty(LorvariaWebManager.Instance.GetPublicUserId()))
								{

									//---★★Talking Data アイド認証★★---
									TWtrack.sendActivatedAPPEvent(LorvariaWebManager.Instance.GetPublicUserId());

								}


								SetState(eState.connect_getplayer);
							}
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				break;

			// On success SetVerText runs again, so the new public ID appears under the version
			// line.
			case eState.connect_publicId:
				if (_wait == 0)
				{
					Cserver.RequestPublicUserId();
					_wait = 1;
				}
				else if (_wait == 1)
				{
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							// ---★★★はじめてのログイン★★★

							if (!string.IsNullOrEmpty(LorvariaWebManager.Instance.GetPublicUserId()))
							{

								//---★★Talking Data アイド認証★★---
								TWtrack.sendActivatedAPPEvent(LorvariaWebManager.Instance.GetPublicUserId());


							}

							// バージョン表示を更新する
							SetVerText();

							SetState(eState.connect_getplayer);
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				break;

			case eState.connect_getplayer:
				if (_wait == 0)
				{
					Cserver.ReceiveGetPlayerInfo();
					_wait = 1;
				}
				else if (_wait == 1)
				{
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							// Push registration is attempted when it has not yet succeeded or when
							// _inter is already set; otherwise the screen goes straight to end.
							if (!CsaveData.PushRegister || _inter)
							{
								_inter = true;
								SetState(eState.connect_option);
							}
							else
							{
								SetState(eState.end);
							}
						}
						else
						{
							SetState(eState.start);
						}
					}

				}
				break;

			// Options steps: 0 sends the options, 1 waits, 2 starts device registration, 3 waits
			// for _reg. On success the endpoint is sent (step 6); on failure the options are
			// resent with pushInfo off (step 4) and step 5 shows the error dialog.
			case eState.connect_option:
				if (_wait == 0)
				{
					Cserver.RequestSetOption(
						CmenuStatus.option.vibration,
						CmenuStatus.option.pushAp,
						CmenuStatus.option.pushBp,
						CmenuStatus.option.pushLimited,
						CmenuStatus.option.pushSchedule,
						CmenuStatus.option.pushInfo,
						CmenuStatus.option.rejectTimeEnable,
						CmenuStatus.option.rejectStart,
						CmenuStatus.option.rejectEnd
					);
					_wait = 1;
				}
				else if (_wait == 1)
				{
					// サーバーから
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							_wait = 2;
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				else if (_wait == 2)
				{
					// プッシュ通知をAWSに送信する
					if (_reg == null)
					{
						// Runs only while _reg is null, so a retry reuses the existing component.
						GameObject go = new GameObject("register");
						GameObject.Instantiate(go);
						_reg = go.AddComponent<CregisterNotification>();
						_reg.Initialize();
					}

					_reg.RegisterDevice();
					_wait = 3;
				}
				else if (_wait == 3)
				{
					// プッシュ通知をAWSに送信する
					if (_reg.end)
					{
						// The endpoint from a successful registration is sent to the server, and
						// the reply is checked in step 6.
						if (!_reg.error)
						{
							// プッシュ通知送信成功
							Cserver.RequestSnsRegister(_reg.endpointAr);
							_wait = 6;
						}
						else
						{
							// プッシュ通知送信失敗してオプションセット再度試みる
							_pushInfo = CmenuStatus.option.pushInfo;
							CmenuStatus.option.pushInfo = false;
							Cserver.RequestSetOption(
								CmenuStatus.option.vibration,
								CmenuStatus.option.pushAp,
								CmenuStatus.option.pushBp,
								CmenuStatus.option.pushLimited,
								CmenuStatus.option.pushSchedule,
								CmenuStatus.option.pushInfo,
								CmenuStatus.option.rejectTimeEnable,
								CmenuStatus.option.rejectStart,
								CmenuStatus.option.rejectEnd
							);
							_wait = 4;
						}
					}
				}
				else if (_wait == 4)
				{
					// サーバーから
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							// ダイアログだして通知できないことをつたえる
							_wait = 5;
							DialogSetting(eDlgID.push_regster_error);
							StartDialog();
						}
						else
						{
							// The resend failed, so the saved pushInfo value is put back before
							// returning to start.
							CmenuStatus.option.pushInfo = _pushInfo;
							SetState(eState.start);
						}
					}
				}
				else if (_wait == 5)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						// おっけーならセーブしてみる
						SetState(eState.end);
						// PushRegister is set even though registration failed once the user closes
						// the dialog, so later logins skip connect_option unless _inter is set.
						CsaveData.PushRegister = true;
					}
				}
				else if (_wait == 6)
				{
					// サーバーから
					if (IsEndServer())
					{
						if (Cserver.IsSuccess)
						{
							SetState(eState.end);
							CsaveData.PushRegister = true;
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				break;

			case eState.jingle:
				// ジングル 007_01_Op
				if (_wait == 0)
				{
					// The checks below run in order. Missing files, or an agreement version that
					// differs while PushCheck is false, show go_init_load. A differing version
					// with PushCheck true shows contract_new. A missing URL shows go_init_load.
					// Each of these goes to splash after the dialog; only the last branch logs in.
					CsoundManagerCri.Instance.Play(153, false);

					// Cv同意チェック
					elrinex.entity.UrlMasterData url = Cserver.GetMasterURL(4);
					ZDS_TFileList fileList = CdataTable.Instance.GetFileListList();

					//★必要なファイル(アイコン類、共通プレートなど)が未ダウンロードの時は、ダウンロードへ
					if (!CresourceManager.Instance.IsEnd(fileList.fileID))
					{
						_wait = 1;
						DialogSetting(eDlgID.go_init_load);
						StartDialog();

						_nextFlow = eFlowList.splash;
					}
					else if (url != null && !CsaveData.PushCheck && CsaveData.AgreementVer != url.version)
					{
						_wait = 1;
						DialogSetting(eDlgID.go_init_load);
						StartDialog();

						_nextFlow = eFlowList.splash;
					}
					else if (url != null && CsaveData.AgreementVer != url.version)
					{
						// push出す前ならすぐに見に行く
						_wait = 1;
						_nextFlow = eFlowList.splash;
						DialogSetting(eDlgID.contract_new);
						StartDialog();
					}
					else if (url == null)
					{
						_wait = 1;
						_nextFlow = eFlowList.splash;
						DialogSetting(eDlgID.go_init_load);
						StartDialog();
					}
					else
					{
						// push出した後なら基本的に最初から起動する力無し
						SetState(eState.connect_login);

						// 次のシーンを設定
						_nextFlow = eFlowList.download;
					}
				}
				// This is a plain if, not an else if, so the button check runs in the same frame
				// the dialog is set up.
				if (_wait == 1)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						SetState(eState.end);
					}
				}
				break;

			case eState.end:
				if (_wait == 0)
				{
					// Waits for any open dialog to close before blocking input and fading.
					if (IsEndDialog())
					{
						// フェードするだけ
						_wait = 1;
						_time = 0.0f;

						// Disabling every input table prevents further menu or dialog presses
						// while the flow ends.
						for (int i = 0; i < _inputTable.Length; i++)
						{
							//入力を禁止
							_inputTable[i].Enabled = false;
						}
					}
				}

				// A plain if, so EndProc can run in the same frame input is disabled; step 2 does
				// nothing, which stops EndProc from being called again.
				if (_wait == 1)
				{
					EndProc(_nextFlow, 0.0f, 0.25f, true);
					_wait = 2;
				}

				break;

			case eState.transfer:
				if (_coverBase[(int)eCover.transfer].IsEnd())
				{
					_stateMgr[(int)eStateType.main].SetState((int)eGuiState.idle, false);
					// SetVerText runs again on return from the sound test.
					SetState(eState.start);
					// バージョン更新
					SetVerText();
				}

				break;

			case eState.saveError:
				if (_wait == 0)
				{
					DialogSetting(eDlgID.brokenSave);
					StartDialog();

					_wait = 1;
				}
				else if (_wait == 1)
				{
					// ダイアログのボタン押下をチェック
					int pushBtn = GetDlgPushBtn(GetDispDialogIdx());

					if (pushBtn != -1)
					{
						// Button 0 resets login state, deletes the cache and logs in again toward
						// the download flow; button 1 returns to start.
						_wait = 0;
						// ダウンロード選んだら
						if (pushBtn == 0)
						{
							// ログインやり直しがいるので状態をリセットしておく
							CloginState.Initialize();

							// キャッシュ削除
							DeleteFile(ePath.cache);

							_nextFlow = eFlowList.download;
							SetState(eState.connect_login);

							// リストア環境ではLoadSaveDataでアタイを設定しているので、キャッシュクリアでInitializeすると初期化されてしまう
							if (CsaveData.Error != CsaveData.eError.broken)
							{
								// セーブデータ初期化
								CsaveData.Initialize();
							}

							// Version data is reloaded after the cache is deleted, as in recovery.
							CresourceManager.Instance.LoadVersionData();
							CstreamingManager.Instance.LoadVersionData();
							CmovieDownloader.Instance.LoadVersionData();
						}

						// とじたら----
						if (pushBtn == 1)
						{
							SetState(eState.start);
						}

					}
				}
				break;

			// Step 1 polls the dialog. Button 0 opens the official URL and stays at step 1. Button
			// 1 checks whether maintenance has ended: if it has, the screen leaves for the title
			// flow; if not, the message is fetched in step 3.
			case eState.maintenance:
				if (_wait == 0)
				{
					_wait = 1;
				}
				else if (_wait == 1)
				{
					CguiCoDlgConv ui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.dlg) as CguiCoDlgConv;

					switch (ui.GetPushBtn())
					{
						case 0:
							Application.OpenURL(CdataTable.Instance.GetLocalText(eLocalTextList.official_url));
							break;
						case 1:
							_wait = 2;
							Cserver.RequestMaintenanceEndCheck();
							break;
					}
				}
				else if (_wait == 2)
				{
					// メンテ状態終了チェック
					if (IsEndServer())
					{
						if (!Cserver.maintenance)
						{
							// Maintenance ended: the screen leaves through the end state with the
							// title flow as the next flow and _forcinFlowNext set.
							_nextFlow = eFlowList.title;
							_forcinFlowNext = true;
							SetState(eState.end);
						}
						else
						{
							// メンテメッセージ
							_wait = 3;
							Cserver.RequestGetMaintenanceMessage();
						}
					}
				}
				else if (_wait == 3)
				{
					// メンテメッセージ受信チェック
					if (IsEndServer())
					{
						// Returns to step 1 whether or not the message request succeeded, so the
						// dialog keeps taking presses.
						_wait = 1;

						if (IsSuccessServer())
						{
							if (!string.Equals(_mainteText, Cserver.masterDataResponse.message))
							{
								// メンテ状態はまだ続くがメッセージは変わった
								_mainteText = Cserver.masterDataResponse.message;

								CguiCoDlgConv ui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.dlg) as CguiCoDlgConv;
								ui.SetText(_mainteText);
							}
						}
					}
				}
				break;
		}

		// 状態の経過時間
		_time += update;
	}



	// サーバーへメッセージ送信
	protected override void RequestServer()
	{

		// Init sets _requestServerLoopNum to 4, matching cases 0 to 3 here. Each case re-sends a
		// request only while its condition holds.
		switch (_requestServerIdx)
		{
			case 0:
				if (!Cserver.maintenance)
				{
					Cserver.RequestMaintenanceEndCheck();
				}
				break;
			case 1:
				// Outside maintenance, the version check is sent only before push registration has
				// succeeded; during maintenance the message is fetched instead.
				if (!CsaveData.PushRegister && !Cserver.maintenance)
				{
					Cserver.RequestCheckVersion();
				}
				else if (Cserver.maintenance)
				{
					Cserver.RequestGetMaintenanceMessage();
				}
                break;

			case 2:
				if (!CsaveData.PushRegister && !Cserver.maintenance)
				{
					Cserver.RequestInitialize();
				}
				break;

			case 3:
				// Same first-login test as connect_login step 5: a UUID exists but there is no
				// public user ID yet.
				if (!string.IsNullOrEmpty(LorvariaWebManager.Instance.GetUuId())
				&& string.IsNullOrEmpty(LorvariaWebManager.Instance.GetPublicUserId())
				&& !Cserver.maintenance)
				{
					Cserver.RequestPublicUserId();
				}
				break;
		}
	}

	// サーバーへメッセージ送信時に送る情報設定
	protected override void SettingServerInfo()
	{
		// No index adds extra information to its request.
		switch (_requestServerIdx)
		{
			case 0:
				break;

			case 1:
				break;
		}
	}

	// リソースロード開始
	protected override void LoadFile()
	{
		// A background that is already present (non-zero ID) is kept. The three checks below match
		// the first three jingle branches, which lead to splash, and they force the default
		// background whatever that ID is.
		_defBg = (_flowMgr.GetBgId() == 0);	// bgが読み込まれていない場合だけ読み込む

		// ダウンロードしているかを確認
		elrinex.entity.UrlMasterData url = Cserver.GetMasterURL(4);
		ZDS_TFileList fileList = CdataTable.Instance.GetFileListList();

		//★必要なファイル(アイコン類、共通プレートなど)が未ダウンロードの時は、ダウンロード
		if (!CresourceManager.Instance.IsEnd(fileList.fileID))
		{
			_defBg = true;
		}
		else if (url != null && !CsaveData.PushCheck && CsaveData.AgreementVer != url.version)
		{
			_defBg = true;
		}
		else if (url != null && CsaveData.AgreementVer != url.version)
		{
			_defBg = true;
		}

		if (_defBg)
		{
			CresourceManager.Instance.Load(cDEFAULT_BG_ID);
		}
	}

	// リソースのアンロード開始
	protected override void UnloadFile()
	{
		if (_defBg)
		{
			CresourceManager.Instance.Unload(cDEFAULT_BG_ID);
		}
	}

	// 動的処理(起動中常駐)
	protected override void LateRun()
	{
	}

	// ＧＵＩ計算後呼ばれる
	protected override void CalcGui()
	{

    }

	// 終了フロー移行直前コール
	protected override void EndFlowProc() { }

	// 終了フローが、終了したかチェック
	protected override bool IsEndFlow()
	{
		// Ending needs no extra wait in this flow.
		return true;
	}

	//=========================================================================

	// 初期起動の時のデータ削除
	void DeleteFile(ePath path)
	{
		Delete(Cpath.GetPath(path));
	}

	/// <summary>
	/// Walks the folder recursively. It deletes only files whose extension matches an entry in the
	/// list exactly, and the match is case-sensitive, so ".dat" does not match ".DAT". Attributes
	/// are reset on every file, matching or not. A missing folder returns at once.
	/// </summary>
	void Delete(string folderPath)
	{

		string[] extentions = { ".ssm", ".ssmv", ".unity3d", ".ssav", ".DAT", ".DATV" };

		if (!System.IO.Directory.Exists(folderPath))
		{
			return;
		}

		string[] deleteFiles = System.IO.Directory.GetFiles(folderPath);

		foreach (string name in deleteFiles)
		{
			bool del = false;

			// 全て読み取り許可にする
			System.IO.File.SetAttributes(name, System.IO.FileAttributes.Normal);

			string extention = System.IO.Path.GetExtension(name);

			for (int i = 0; i < extentions.Length; i++)
			{
				if (string.Equals(extention, extentions[i]))
				{
					del = true;
					break;
				}
			}

			if (del)
			{
				// ファイル削除
				try
				{
					// Only IOException is caught and logged; any other exception from Delete, or
					// from SetAttributes above, propagates to the caller.
					System.IO.File.Delete(name);
					Debug.Log("Delete:" + name);
				}
				catch (System.IO.IOException)
				{
					// 消せない場合があるかもしれないので、例外を無視する。
					Debug.Log("Not Delete:" + name);
				}
			}

		}

		// フォルダ一覧を取得
		string[] folderList = System.IO.Directory.GetDirectories(folderPath);


		// サブフォルダにも
		foreach (string folder in folderList)
		{
			Delete(folder);

		}


	}


	/// <summary>
	/// ClearDialogInfo runs first, so buttons from a previous dialog do not carry over into the one
	/// requested here.
	/// </summary>
	void DialogSetting(eDlgID dlgID)
	{
		string texts = string.Empty;
		elrinex.entity.ErrorCodeMasterData errDB = null;

		ClearDialogInfo();

		switch (dlgID)
		{
			case eDlgID.brokenSave:
				// If error code 2 is not in the master data, the dialog shows an empty text.
				errDB = Cserver.GetMasterErrorCode(2);

				if (errDB != null)
					texts = errDB.message;

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue),
					new sDlgConvBtnInfo(1, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink)
				);
				break;

			case eDlgID.recoverCheck:
				texts = CdataTable.Instance.GetLocalText(eLocalTextList.data_reload_check);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue),
					new sDlgConvBtnInfo(1, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink)
				);
				break;



			case eDlgID.recover:

				// This dialog has no buttons. Recovery step 6 waits for it with IsEndDialog after
				// calling NextDialog.
				RequestDialog
				(
					CdataTable.Instance.GetLocalText(eLocalTextList.connecting),
					CdataTable.Instance.GetLocalText(eLocalTextList.data_reloading)
				);
				break;

			case eDlgID.recoverEnd:

				texts = CdataTable.Instance.GetLocalText(eLocalTextList.data_reload_comp);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;


			case eDlgID.recoverAlready:

				texts = CdataTable.Instance.GetLocalText(eLocalTextList.data_reload_latest);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;



			case eDlgID.overLimit:// 全球「ミモリ」限界突破

				texts = CdataTable.Instance.GetLocalText(eLocalTextList.limit_over);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;

			case eDlgID.mainte:
				// Uses the current server maintenance message, as Setting does.
				texts = Cserver.masterDataResponse.message;

				RequestDialog
				(
					CdataTable.Instance.GetLocalText(eLocalTextList.maintenance),
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.official, CguiGaBtnDlg.eTexture.pink),
					new sDlgConvBtnInfo(1, CguiGaBtnDlg.eTexture.title, CguiGaBtnDlg.eTexture.red)
				);
				break;

			case eDlgID.contract:
				texts = CdataTable.Instance.GetLocalText(eLocalTextList.go_contract);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;

			case eDlgID.contract_new:
				texts = CdataTable.Instance.GetLocalText(eLocalTextList.go_contract_update);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;

			case eDlgID.go_init_load:
				texts = CdataTable.Instance.GetLocalText(eLocalTextList.go_init_load);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;

			case eDlgID.push_regster_error:
				texts = CdataTable.Instance.GetLocalText(eLocalTextList.push_regster_error);

				RequestDialog
				(
					CguiCoDlgConv.eTitle.confirm,
					texts,
					new sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink)
				);
				break;
		}
	}

	/// <summary>
	/// バージョン情報を更新する
	/// </summary>
	void SetVerText()
	{
		//----------------------------------------------------
		// バージョン情報
		CguiChangeSprite ver = _stateMgr[(int)eStateType.main].GetGui((int)eGui.version) as CguiChangeSprite;
		CfontObject fonVer = ver.GetFontObject(0);
		string texts = string.Empty;

		texts = "Version：1.0.4";
		fonVer.SetAnchor(eFontAnchor.ur);

		// The public ID is added on a second line only once it exists, which is why this runs
		// again after the public ID request and after a transfer.
		if (!string.IsNullOrEmpty(LorvariaWebManager.Instance.GetPublicUserId()))
		{
			texts += "\nID：" + LorvariaWebManager.Instance.GetPublicUserId();
		}


		fonVer.SetFontSize(14.0f);
		fonVer.SetShadow(true);
		fonVer.SetShadowColor(Color.black);

		ver.SetText(0, texts);
		//------------------------------------------------
	}


	/// <summary>
	/// Facebook.Unity.FB.Init完了時に呼ばれる関数
	/// アプリ起動ログを送信する
	/// </summary>
	void FBlog()
	{
		// Passed as the callback to FB.Init in connect_login; it logs the activate-app event with
		// these parameters.
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues["fb_content_id"] = "EVENT_NAME_ACTIVATED_APP";
		eventValues["fb_success"] = "1";
		string eventName = "fb_mobile_activate_app";
		Facebook.Unity.FB.LogAppEvent(eventName, null, eventValues);
	}
}
