/*
 * Runs the deck-editing screen as a flow. Init records whether tutorial-confirm mode is active.
 * RequestServer sends any unit change brought back from the god or character box, and LoadFile and
 * Begin load icons and wire up input and GUI. Run then drives a per-frame state machine: it first
 * fills icon slots whose resources have finished loading, then handles the current state by
 * opening covers, the keyboard or the webview, or by requesting a flow change. _charaArray and
 * _godArray are shared buffers holding the three unit IDs sent with SendSetDeck, and EndFlowProc
 * stores the last viewed deck and disables input.
 */
using UnityEngine;
using System;

public class CdeckEdit : CflowBase
{
	// Cover用.
	private enum eCover
	{
		webview,
		charaSelect,
		charaStatus,
		godStatusMini,
		godStatus,
	};
	// Gui用.
	private enum eGui
	{
		all = 0,
		num,
	};
	// Input用.
	private enum eInput
	{
		input = 0,
		scroll,
	};

	// 状態.
	private enum eState
	{
		/// <summary>
		/// Set by Init before Setting runs; Begin calls Setting, which moves the screen to start.
		/// </summary>
		non = -1,
		start = 0,
		/// <summary>
		/// The two server-wait states share one case in Run: deckInfo reloads icons for the
		/// selected deck, while mainDeck only moves the main-deck marker.
		/// </summary>
		serverWait_mainDeck,
		serverWait_deckInfo,
		charaStatus,
		/// <summary>
		/// Status panel opened from inside the character select list; when it closes, Run reopens
		/// the select list instead of returning to start.
		/// </summary>
		charaSelectStatus,
		charaSelect,
		godStatus,
		godStatusMini,
		keyboard,
		webview,
		end,
	};
	// 状態Type.
	private enum eStateType
	{
		main = 0,
	};

	// 状態.
	private eState _state;
	// 時間格納用.
	private float _time;
	// 送信Wait用.
	private int _wait;

	// 次に遷移するシーン.
	private eFlowList _nextFlow;

	// ポーズ中かどうか.
	private bool _pause;
	
	// [SerializeField], Inspector上で見えるようにする.
	[SerializeField]
	private mt.ui.CmtUIEventSystem[] _input;
	[SerializeField]
	private CbuttonCtrl _scrollPad;
	[SerializeField]
	private CbuttonCtrl[] _lrPad;


	/// <summary>
	/// Three entries, one per deck position, because SendSetDeck takes three character and three
	/// god IDs. They are refilled from the deck before each send, so untouched positions resend
	/// their current IDs.
	/// </summary>
	private long[] _charaArray;
	private long[] _godArray;

	/// <summary>
	/// Position (0 to 2) of the god whose panel was opened, kept so the godStatus and godStatusMini
	/// states can reread the same unit after panels close and reopen.
	/// </summary>
	private int _pressNo;

	// 通った場合チュートリアルで選択したデッキを例外的に先頭にして確認してもらう処理 プレイヤーの見た目上
	private bool _isExceptionPrevConfirm;


	/// <summary>
	/// Maps a GUI slot to a real deck index. In tutorial-confirm mode slot 0 shows
	/// CgameStatus.deckNo, so with deckNo 2, guiIdx 0 gives 2, while guiIdx 1 stays 1. Outside that
	/// mode it returns guiIdx unchanged.
	/// </summary>
	private int GetConvertDeckIdx (int guiIdx)
	{
		if (_isExceptionPrevConfirm && guiIdx == 0) {
			guiIdx = CgameStatus.deckNo;
		}
		return guiIdx;
	}

	/// <summary>
	/// Works in the opposite direction: it maps the real main deck to the GUI slot that shows it.
	/// With mainDeck 2 and deckNo 2 in tutorial-confirm mode it returns 0, so the main marker lands
	/// on slot 0.
	/// </summary>
	private int GetMainDeckIdx ()
	{
		int mainIdx = CuserStatus.GetUserData ().mainDeck;
		if (_isExceptionPrevConfirm && mainIdx == CgameStatus.deckNo) {
			mainIdx = 0;
		}
		return mainIdx;
	}

	/// <summary>
	/// Resets _time and _wait so every state starts with zeroed counters; the keyboard state
	/// depends on _wait being 0 when it is entered.
	/// </summary>
	private void SetState(eState state)
	{
		_state = state;
		_time = 0.0f;
		_wait = 0;
	}
	
	private void Setting()
	{
		// テロップ設定.
		SetTelopID( Cserver.eTelopDisplayID.deckEdit );

		// 入力処理設定
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.all, _input[(int)eInput.input] );
		// The scroll pad listens on the scroll event system, while the left/right pads and the GUI
		// listen on the main one; the keyboard state disables both systems by these same indices.
		_scrollPad.SetEventSystem( _input[(int)eInput.scroll] );
		_lrPad[0].SetEventSystem (_input [ (int)eInput.input ]);
		_lrPad[1].SetEventSystem (_input [ (int)eInput.input ]);
		SetInput( _input[(int)eInput.input] );
		SetScrollInput( _input[(int)eInput.scroll] );

		// GUI設定.
		CguiDsDspAll gui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.all ) as CguiDsDspAll;
		gui.SetDspType( CguiDsDspAll.eDspType.edit );
		gui.SetScrollPad (_scrollPad);
		gui.SetLRPad (_lrPad);

		// Detail is hidden when master URL 11 is missing or has a null or empty path; the detail
		// button opens the webview with the same ID 11.
		elrinex.entity.UrlMasterData um = Cserver.GetMasterURL (11);
		if(um == null || um.path == null || um.path == string.Empty)
		{
			gui.SetHideDetail( true );
		}

		// In tutorial-confirm mode the selected deck is shown on slot 0.
		gui.SetStartDeckIdx(_isExceptionPrevConfirm ? 0 : CgameStatus.deckNo);

		// In tutorial-confirm mode, the helper's character is disabled in the select list and
		// points are hidden; the full icon set is loaded only outside this mode.
		if (_isExceptionPrevConfirm) {
			if (CmenuStatus.SelectHelperCp != null) {
				CcrCharaSelect charaSel = _coverBase [(int)eCover.charaSelect] as CcrCharaSelect;
				charaSel.SetEnableStudent (CmenuStatus.SelectHelperCp.charaID, false);
			}
			gui.SetHidePoint (true);
		} else {
			// デッキアイコン全体をロード.
			CloadDeckIcon.LoadDeckIcon( eFlowList.deck_edit, false );
		}

		// デッキ情報アイコン読み込み.
		CloadDeckIcon.SettingAllDeckInfo( eFlowList.deck_edit, gui, null, null );

		// フリックフラグ設定.
		_scrollPad.SetFlickFlg( 12 );

		_stateMgr[(int)eStateType.main].SetState( (int)eGui.all, false );

		FadeIn( 0.25f );

		// 状態は常に最後.
		SetState( eState.start );
	}
	
	////////////////////////////////////////////////////////////
	// Flow
	////////////////////////////////////////////////////////////
	protected override void Init()
	{
		// Term detaches the same flow ID that is attached here.
		_flowMgr.AttachFlow( eFlowList.deck_edit, this );
		SetState( eState.non );
		_time = 0.0f;
		_pause = false;
		_nextFlow = eFlowList.non;
		_wait = 0;

		// Only three slots are needed although a deck holds four units, because only the first
		// three positions are edited or sent.
		_godArray = new long[ 3 ];
		_charaArray = new long[ 3 ];

		_isExceptionPrevConfirm = CloadDeckIcon.IsExceptionPrevConfirm ();
	}
	
	protected override void Term()
	{
		_flowMgr.DetachFlow( eFlowList.deck_edit );
	}

	protected override void RequestServer()
	{
		int i;
		bool sendFlg = false;
		// Uses the real deck number directly; GUI-slot conversion is not needed here.
		Cdeck deck = CdeckStatus.GetDeck( CgameStatus.deckNo );

		// Seeds both buffers with the current IDs so only the changed position differs in the
		// send.
		for( i=0; i<3; i++ ) {
			_charaArray[ i ] = deck.units[ i ].charaNo;
			_godArray[ i ] = deck.units[ i ].godNo;
		}
		
		// Returning from training only refreshes the deck list; no deck update is sent.
		if( _flowMgr.GetPrev() == eFlowList.training_top ) {
			Cserver.ReceiveDeckList();
		} else if( _flowMgr.GetPrev() == eFlowList.god_box ) {
			// The change is applied only when a unique ID was chosen and the target slot lies
			// inside the units array.
			if( CmenuStatus.SelectGodBoxUniqueID != 0 && CmenuStatus.SelectDeckGodIdx >= 0 &&
                CmenuStatus.SelectDeckGodIdx < deck.units.Length ) {
				//入れ換わる神 が 元々どのポジションだったか探す
				for( i=0; i<3; i++ ) {
					// If the chosen god already sits at position i, that position takes the god
					// from the target slot, so the two trade places. For example, with gods
					// [A,B,C] and C chosen for slot 0, position 2 takes A; slot 0 then gets C,
					// giving [C,B,A].
					if( deck.units[i].godNo == CmenuStatus.SelectGodBoxUniqueID ) {
						//元々のポジションで、入れ換えられる神 を UniqueID に設定. → 入れ換えられる神 とポジションを入れ換える
						_godArray[ i ] =  _godArray[CmenuStatus.SelectDeckGodIdx ];
					}
				}
				
				// サーバーへ　UniqueID 更新メッセージを送信
				_godArray[ CmenuStatus.SelectDeckGodIdx ] = CmenuStatus.SelectGodBoxUniqueID;
				
				sendFlg = true;
			}
		} else if(_flowMgr.GetPrev() == eFlowList.chara_box) {
			// The character box reuses SelectGodBoxUniqueID and SelectDeckGodIdx for the
			// character. Here the ID is written into the slot with no swap check.
			if( CmenuStatus.SelectGodBoxUniqueID != 0 && CmenuStatus.SelectDeckGodIdx >= 0 &&
                CmenuStatus.SelectDeckGodIdx < deck.units.Length ) {
				// サーバーへ　UniqueID 更新メッセージを送信
				_charaArray[ CmenuStatus.SelectDeckGodIdx ] = CmenuStatus.SelectGodBoxUniqueID;
				
				sendFlg = true;
			}
		}

		// 更新があったらサーバーに送信.
		if( sendFlg ) {
			Cserver.SendSetDeck( CgameStatus.deckNo
			                    , _charaArray[ 0 ], _charaArray[ 1 ], _charaArray[ 2 ]
			                    , _godArray[ 0 ], _godArray[ 1 ], _godArray[ 2 ] );
		}
	}
	
	protected override void LoadFile()
	{
		CloadDeckIcon.LoadDeckIcon( eFlowList.deck_edit, true );
	}
	
	protected override void UnloadFile()
	{
		// Clears the texture references for every deck and unit in the GUI before the icon
		// resources are released.
		int deckMax = CdeckStatus.GetDeckCount();
		CguiDsDspAll gui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.all ) as CguiDsDspAll;

		for (int deckIdx = 0; deckIdx < deckMax; deckIdx++) {
			Cdeck deck = CdeckStatus.GetDeck( deckIdx );

			for (int unitIdx = 0; unitIdx < deck.units.Length; unitIdx++) {
				gui.SetDeckCharaTex (deckIdx, unitIdx, null);
				gui.SetDeckGodTex (deckIdx, unitIdx, null);
			}
		}

		CloadDeckIcon.UnloadDeckIcon( eFlowList.deck_edit );
	}
	
	protected override void Begin()
	{
		// お約束の設定をする.
		Setting();
	}
	
	protected override void Run ()
	{
		CguiDsDspAll gui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.all ) as CguiDsDspAll;
		CgodStatusMini godMini = _coverBase[(int)eCover.godStatusMini] as CgodStatusMini;
		CgodStatus god = _coverBase[(int)eCover.godStatus] as CgodStatus;
		float deltaTime = Ctime.GetUpdate();

		// While paused, delta is zeroed so _time stops advancing.
		if( _pause ) {
			deltaTime = 0.0f;
		}

		// スクロールロックのチェック.
		gui.SetTouchLock( IsTutorialLockDeckScroll() );

		int deckIdx, unitIdx;
		int deckMax = CdeckStatus.GetDeckCount();
		// In tutorial-confirm mode only GUI slot 0 is filled, and it is filled from deck
		// CgameStatus.deckNo.
		if( _isExceptionPrevConfirm ) {
			deckMax = 1;
		}
		for (deckIdx = 0; deckIdx < deckMax; deckIdx++) {
			Cdeck deck = null;
			if( _isExceptionPrevConfirm ) {
				deck = CdeckStatus.GetDeck (CgameStatus.deckNo);
			} else {
				deck = CdeckStatus.GetDeck (deckIdx);
			}

			for (unitIdx = 0; unitIdx < deck.units.Length; unitIdx++) {
				// The fourth unit is never displayed.
				if( unitIdx == 3 ) {
					continue;
				}

				Cunit unit = deck.units [unitIdx];
				// Units without a number-resolved character or god parameter are skipped.
				if( unit == null || unit.gp == null || unit.cp == null ) {
					continue;
				}
				
				// アイコン未ロードなら画像貼り付け.
				if (gui.IsEmptyIcon (deckIdx, unitIdx, true)) {
					if( CresourceManager.Instance.IsEnd( unit.cp.res_icon ) ) {
						gui.SetDeckCharaTex (deckIdx, unitIdx, CresourceManager.Instance.GetAsset( unit.cp.res_icon ) as Sprite);
					}
				}
				if (gui.IsEmptyIcon (deckIdx, unitIdx, false)) {
					if( CresourceManager.Instance.IsEnd( unit.gp.res_icon ) ) {
						gui.SetDeckGodTex (deckIdx, unitIdx, CresourceManager.Instance.GetAsset( unit.gp.res_icon ) as Sprite);
					}
				}

				// エレメントアイコンロード.
				if (gui.IsEmptyElement (deckIdx, unitIdx, true)) {
					elrinex.entity.ElementMasterData elementMaster = Cserver.GetMasterElement( unit.cp.elementID );
					if( elementMaster != null && elementMaster.resourceId != null ) {
						// Uses the first resource ID of the element master; unlike the icons
						// above, there is no load-finished check.
						gui.SetCharaElementSpr( deckIdx, unitIdx, CresourceManager.Instance.GetAsset( ( int )elementMaster.resourceId[ 0 ]  ) as Sprite );
					}
				}
				if (gui.IsEmptyElement (deckIdx, unitIdx, false)) {
					elrinex.entity.ElementMasterData elementMaster = Cserver.GetMasterElement( unit.gp.elementID );
					if( elementMaster != null && elementMaster.resourceId != null ) {
						gui.SetGodElementSpr( deckIdx, unitIdx, CresourceManager.Instance.GetAsset( ( int )elementMaster.resourceId[ 0 ]  ) as Sprite );
					}
				}
					
				// 攻撃アイコンロード.
				if (gui.IsEmptyMainAtk (deckIdx, unitIdx)) {
					elrinex.entity.AttackMasterData atkMaster = Cserver.GetMasterAttack( unit.gp.strID );
					// A gameResourceId of 0 is treated as having no icon.
					if( atkMaster != null && atkMaster.gameResourceId != 0 ) {
						gui.SetAtkMainIcon( deckIdx, unitIdx, CresourceManager.Instance.GetAsset( ( int )atkMaster.gameResourceId ) as Sprite );
					}
				}
				if (gui.IsEmptySubAtk (deckIdx, unitIdx)) {
					elrinex.entity.AttackMasterData atkMaster = Cserver.GetMasterAttack( unit.gp.coopStrID );
					if( atkMaster != null && atkMaster.gameResourceId != 0 ) {
						gui.SetAtkSubIcon( deckIdx, unitIdx, CresourceManager.Instance.GetAsset( ( int )atkMaster.gameResourceId ) as Sprite );
					}
				}
				
				// 類アイコンロード.
				if (gui.IsEmptyRui (deckIdx, unitIdx)) {
					// Kind icons are applied all-or-nothing. They appear only when every kind's
					// second iconFileId has finished loading, and a kind with fewer than two IDs
					// blocks the set. A kind whose master is null is skipped, and its sprite entry
					// stays null.
					bool isLoadEnd = true;
					long[] ruiList = unit.gp.ruiList;
					for( int idx=0; idx<ruiList.Length; idx++ ) {
						elrinex.entity.KindMasterData kindMaster = Cserver.GetMasterKind( ruiList[ idx ] );
						if( kindMaster != null ) {
							if( kindMaster.iconFileId.Length >= 2 ) {
								if( CresourceManager.Instance.IsEnd( ( int )kindMaster.iconFileId[ 1 ], false ) == false ) {
									isLoadEnd = false;
									break;
								}
							} else {
							// ロードできない場合はおかしいのであきらめる（コンソールからデータがダウンロードできない場合を除く）.
								isLoadEnd = false;
								break;
							}
						}
					}

					// ロード終了していたら反映.
					if( isLoadEnd == true ) {
						Sprite[] ruiSpr = new Sprite[ ruiList.Length ];
						for( int idx=0; idx<ruiList.Length; idx++ ) {
							elrinex.entity.KindMasterData kindMaster = Cserver.GetMasterKind( ruiList[ idx ] );
							if( kindMaster != null && kindMaster.iconFileId.Length >= 2 ) {
								ruiSpr[ idx ] = CresourceManager.Instance.GetAsset( ( int )kindMaster.iconFileId[ 1 ] ) as Sprite;
							}
						}
						gui.SetGodRuiIcon( deckIdx, unitIdx, ruiSpr );
					}
				}
			}
		}

		switch( _state ) {
		case eState.start:
			// Input is taken only while no server request is running, and only the first matching
			// button in this chain is handled each frame.
			if( Cserver.IsEnd == true ) {
				if( gui.GetPushChara() != -1 ) {
					// 選択キャラ切り替え.
					CmenuStatus.SelectDeckGodIdx = gui.GetPushChara();
					_coverBase[(int)eCover.charaSelect].Open();
					SetState( eState.charaSelect );

				} else if( gui.GetPressChara() != -1 && IsNotStatusTutorial() == false ) {
					// キャラステータス.
					CcharaStatus charaStatus = _coverBase[(int)eCover.charaStatus] as CcharaStatus;
					if( charaStatus != null ) {
						Cdeck deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
						int idx = gui.GetPressChara();
						if( idx >= 0 && idx < 3 ) {
							charaStatus.SetCharaParam( deck.units[ idx ].cp );
							charaStatus.Open();
							SetState( eState.charaStatus );
						}
					}
					// The press flag is cleared even if no panel opened, so it does not fire again
					// next frame.
					gui.ClearPressCharaBtn();

				} else if( gui.GetPushGod() != -1 ) {
					// 神BOX起動.
					CmenuStatus.SelectDeckGodIdx = gui.GetPushGod();
					// Pushing a god only records the target flow; the check at the end of this
					// case starts the transition.
					_nextFlow = eFlowList.god_box;

				} else if( gui.GetPressGod() != -1 && IsTutorial() == false ) {
					// 神ステータスミニ起動（チュートリアルでは挙動が複雑になるので、長押し完全禁止）.
					if( godMini != null ) {
						Cdeck deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
						int idx = gui.GetPressGod();
						if( idx >= 0 && idx < 3 ) {
							_pressNo = idx;
							godMini.SetDeckEdit( true );
							godMini.SetGodParam( deck.units[ idx ].gp );
							godMini.Open();
							SetState( eState.godStatusMini );
						}
					}
					gui.ClearPressGodBtn();

				} else if( gui.IsPushNameBtn() == true ) {
					// キーボードを起動.
					Cdeck deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
					Ckeyboard.Instance.Open( deck.teamName, string.Empty );
					
					// 他を押せないようにする.
					_input[(int)eInput.input].Enabled = false;
					_input[(int)eInput.scroll].Enabled = false;
					
					SetState( eState.keyboard );

				} else if( gui.IsPushMain() == true ) {
					int convertDeckIdx = GetConvertDeckIdx (gui.GetSelectIdx ());
					// No request is sent when the selected deck is already the main deck, and the
					// state stays at start.
					if( convertDeckIdx != CuserStatus.GetUserData().mainDeck ) {
						// メインに選出されているなら送信しない.
						Cserver.SendSetDeckMain( convertDeckIdx );
						SetState( eState.serverWait_mainDeck );
					}

				} else if( gui.IsPushDetailBtn() == true ) {
					// Webview.
					CwebViewManager webViewMgr = _coverBase[(int)eCover.webview] as CwebViewManager;
					webViewMgr.SetUrlId( 11 );
					webViewMgr.Open();
					SetState( eState.webview );

				}

				// _nextFlow can also be set by the godStatusMini state, which returns to start, so
				// the transition fires here on a later frame.
				if( _nextFlow != eFlowList.non ) {
					EndProc( _nextFlow, 0.0f, 0.25f, true );
					SetState( eState.end );
				}
			}
			break;
			
		case eState.serverWait_mainDeck:
		case eState.serverWait_deckInfo:
			if( IsEndServer() == true ) {
				if( _state == eState.serverWait_deckInfo ) {
					// デッキアイコン情報読み込み.
					CloadDeckIcon.SettingDeckInfo( eFlowList.deck_edit, gui, GetConvertDeckIdx (gui.GetSelectIdx ()), gui.GetSelectIdx(), 1.0f );
				} else {
					// メイン設定.
					gui.SetDeckMain( GetMainDeckIdx() );
				}

				SetState( eState.start );
			}
			break;

		case eState.charaStatus:
		case eState.charaSelectStatus:
			// Both states wait on the same character status cover; only the state decides where to
			// return.
			if( _coverBase[(int)eCover.charaStatus].IsEnd() == true ) {
				if( _state == eState.charaStatus ) {
					SetState( eState.start );
				} else {
					_coverBase[(int)eCover.charaSelect].Open();
					SetState( eState.charaSelect );
				}
			}
			break;

		case eState.charaSelect:
			{
				CcrCharaSelect charaSel = _coverBase[(int)eCover.charaSelect] as CcrCharaSelect;
				CcharaParam pushCp = charaSel.GetPushCharaCp();
				// Closing the cover takes priority over a pending selection.
				if( charaSel.IsEnd() == true ) {
					// 変更せずに帰った場合.
					SetState( eState.start );

				} else if( pushCp != null ) {
					// キャラ変更した場合.
					bool overlapFlg = false;// キャラの重複チェックフラグ
					_coverBase[(int)eCover.charaSelect].Close();

					// カードを入れ換える.
					Cdeck deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));

					// まだ更新前は現在の状態を保持しておく.
					for( deckIdx=0; deckIdx<3; deckIdx++ ) {
						_charaArray[ deckIdx ] = deck.units[ deckIdx ].charaNo;
						_godArray[ deckIdx ] = deck.units[ deckIdx ].godNo;
					}

					// キャラの入れ換え処理.
					if( pushCp.uniqueID != 0 ) {
						for( deckIdx=0; deckIdx<3; deckIdx++ ){
							// This uses the same swap rule as for gods. With characters [A,B,C]
							// and B chosen for slot 0, position 1 takes A and slot 0 gets B,
							// giving [B,A,C].
							if( deck.units[ deckIdx ].charaNo == pushCp.uniqueID ) {
								//入れ換わるキャラ が 元々どのポジションだったか探す
								overlapFlg = true;
								//元々のポジションで、入れ換えられるキャラ を UniqueID に設定. → 入れ換えられるキャラ とポジションを入れ換える
								_charaArray[ deckIdx ] = _charaArray[ CmenuStatus.SelectDeckGodIdx ];
							}
						}

						// Nothing changes when the chosen character already occupies the target
						// slot. Icons are loaded or unloaded only when the character came from
						// outside the deck: its icon is loaded and the replaced character's icon
						// is unloaded.
						if( CmenuStatus.SelectDeckGodIdx >= 0 && CmenuStatus.SelectDeckGodIdx < deck.units.Length &&
						   _charaArray[ CmenuStatus.SelectDeckGodIdx ] != pushCp.uniqueID ) {
							if( overlapFlg == false ) {
								CloadDeckIcon.LoadDeckIconChara( pushCp, true );
								CloadDeckIcon.UnloadDeckIconChara( deck.units[ CmenuStatus.SelectDeckGodIdx ].cp );
							}
							//入れ換わったキャラを配置
							_charaArray[ CmenuStatus.SelectDeckGodIdx ] = pushCp.uniqueID;
						}
					}
					// サーバーへ　UniqueID 更新メッセージを送信.
					Cserver.SendSetDeck( GetConvertDeckIdx (gui.GetSelectIdx ())
					                    , _charaArray[ 0 ], _charaArray[ 1 ], _charaArray[ 2 ]
					                    , _godArray[ 0 ], _godArray[ 1 ], _godArray[ 2 ] );
					// After the response, the deckInfo wait reloads icon information for the
					// edited deck.
					SetState( eState.serverWait_deckInfo );

				} else {
					// キャラステータス起動.
					pushCp = charaSel.GetPushCharaStatusCp();
					// Opening status from the select list goes through charaSelectStatus, so
					// closing it reopens the select list.
					if( pushCp != null && IsNotStatusTutorial() == false ) {
					_coverBase[(int)eCover.charaSelect].Close();
						CcharaStatus charaStatus = _coverBase[(int)eCover.charaStatus] as CcharaStatus;
						charaStatus.SetCharaUniqueId( pushCp.uniqueID );
						charaStatus.Open();
						SetState( eState.charaSelectStatus );
					}
				}
			}
			break;

		case eState.godStatus:
			// Closing the full god status reopens the mini panel for the same position.
			if( god.IsEnd() == true ) {
				Cdeck deck = null;
				deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
				CgodParam gp = deck.units[ _pressNo ].gp;
				godMini.SetGodParam( gp );
				godMini.Open();
				SetState( eState.godStatusMini );
			}
			break;

		case eState.godStatusMini:
			if( godMini != null && godMini.IsEnd() ) {
				Cdeck deck = null;
				// pushNum decides the next step. NOT_PUSH returns to start, RETURN_GODDECK goes to
				// the god box for this position, STATUS opens the full panel, and TRAINING_TOP
				// goes to training with the god's unique ID.
				switch(godMini.pushNum) {
				case CgodStatusMini.NOT_PUSH:
					SetState( eState.start );
					break;
				case CgodStatusMini.BTN_RETURN_GODDECK:
					deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
					CmenuStatus.SelectDeckGodIdx = _pressNo;
					_nextFlow = eFlowList.god_box;
					SetState( eState.start );

					break;
				case CgodStatusMini.BTN_STATUS:
					deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
					CgodParam gp = deck.units[ _pressNo ].gp;
					god.SetGodUniqueId( gp.uniqueID );
					god.Open();
					SetState( eState.godStatus );
					break;
				case CgodStatusMini.BTN_TRANING_TOP:
					deck = CdeckStatus.GetDeck( GetConvertDeckIdx (gui.GetSelectIdx ()));
					gp = deck.units[ _pressNo ].gp;
					CmenuStatus.SelectGodBoxUniqueID = gp.uniqueID;
					CmenuStatus.NextFlow = eFlowList.non;
					_nextFlow = eFlowList.training_top;
					SetState( eState.start );

					CsaveData.count++;
					SetExceptionFlow (true);
					break;
				}
			}
			break;
			
		case eState.keyboard:
			if( Ckeyboard.Instance.IsEnd() == true ) {
				int convertDeckIdx = GetConvertDeckIdx (gui.GetSelectIdx ());
				// Two steps: while _wait is 0, the typed name is sent if it differs and _wait
				// advances; later frames wait for the server before showing the name.
				if( _wait == 0 ) {
					Cdeck deck = CdeckStatus.GetDeck( convertDeckIdx );
					String name = Ckeyboard.Instance.InputText;
					// Names are cut to 10 characters; for example, a 12-character entry keeps its
					// first 10.
					if( name.Length > 10 ) {
						name = name.Substring( 0, 10 );
					}
					// サーバー送信（パーティ名が違っていた場合のみ送信）.
					if( !deck.teamName.Equals(name) ) {
						Cserver.SendSetDeckName( convertDeckIdx, name );
					}
					_wait ++;

				} else if( IsEndServer() == true ) {
					Cdeck deck = CdeckStatus.GetDeck( convertDeckIdx );
					// チーム名をデッキリストに反映.
					gui.SetSelectDeckName( deck.teamName );

					SetState( eState.start );

					// 操作可能にする.
					_input[(int)eInput.input].Enabled = true;
					_input[(int)eInput.scroll].Enabled = true;
				}
			}
			break;

		case eState.webview:
			if( _coverBase[(int)eCover.webview].IsEnd() ) {
				SetState( eState.start );
			}
			break;

		case eState.end:
			break;
		}
		
		_time += deltaTime;
	}
	
	protected override void CalcGui ()
	{
	}

	protected override void EndFlowProc ()
	{
		CguiDsDspAll gui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.all ) as CguiDsDspAll;

		// 最後に見ていたデッキ.
		if (gui != null) {
			// The conversion makes tutorial slot 0 store the real deck number.
			CgameStatus.deckNo = GetConvertDeckIdx (gui.GetSelectIdx ());
		}

		// 最後にInputを押せないようにする.
		for( int idx=0; idx<_input.Length; idx++ ) {
			_input[ idx ].Enabled = false;
		}
	}
}
