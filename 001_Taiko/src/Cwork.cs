/*
 * Runs a screen that lists work or training entries from the server and lets the player start
 * training or collect rewards. The caller sets the type with SetType before Open. Open requests
 * the list, and Run then drives a state machine: it waits for the response, builds _workData,
 * _workMaster and, for training, the sorted _chara list, fills the CguiWoWorkSet views in Setting,
 * then handles close, bulk receive, per-row actions and tab switches. Icons are loaded through
 * CresourceManager and their ids are kept in _fileID so Close and UnloadFile can release them. At
 * the end of each frame, Run also refreshes the row icons from that shared data.
 */
using mt.ui;
using elrinex.entity;
using System.Collections.Generic;
using UnityEngine;

public class Cwork : CcoverBase {
	/// <summary>
	/// Run's flow: server_wait, then start. From start it goes to receive or all_wait and back to
	/// start, or to training_select, then wait, then reload, then start. The btn state leads on to
	/// end.
	/// </summary>
	private enum eState {
		non = -1,
		server_wait,
		start,
		training_select,
		wait,
		reload,
		receive,
		btn,
		all_wait,
		all_request,
		end,
	}

	/// <summary>
	/// The value plus one is sent to the server as the list type, so work sends 1 and training
	/// sends 2. The value is also used as the main state manager's state index.
	/// </summary>
	public enum eType {
		non = -1,
		work,
		training,
		training_select,
		end,
	}

	private enum eStateType {
		main,
	}

	/// <summary>
	/// Indexes passed to GetGui and SetGuiInput on the main state manager.
	/// </summary>
	private enum eGui {
		work,
		training,
		fade,
		training_select,
		num,
	}

	private enum eInput {
		input,
		scroll,
	}

	private eState _state;
	private eType _type;
	/// <summary>
	/// SetState resets this to zero, and the end of Run adds the frame delta. The btn state uses it
	/// to wait 0.3 seconds before closing.
	/// </summary>
	private float _time;
	private int _tab;
	private int _btn;
	/// <summary>
	/// True when at least one work type has an entry with workState 2, as computed by
	/// SetTabUpdateIcn.
	/// </summary>
	private bool _updateIcn;
	private List<WorkData> _workData;
	private List<WorkMasterData> _workMaster;
	private List<CcharaParam> _chara;

	/// <summary>
	/// One entry is added per Load call, so an id can appear more than once. The reload state
	/// appends again without clearing.
	/// </summary>
	private List<int> _fileID;

	/// <summary>
	/// Only incremented in work mode, once per entry received singly or in bulk. Callers reset it
	/// with ResetReceiveCount.
	/// </summary>
	private int _receiveCount;
	/// <summary>
	/// Work ids gathered by the bulk-receive button. They are kept until all_wait applies them,
	/// then cleared.
	/// </summary>
	private List<long> _allReceive;

	[SerializeField] private CbuttonCtrl _scrollPad;


	protected override void LoadFile() {
	}

	public void ResetReceiveCount() {
		_receiveCount = 0;
	}

	public int GetReceiveCount() {
		return _receiveCount;
	}

	public bool IsUpdateIcon() {
		return _updateIcn;
	}

	public void SetType( eType type ) {
		_type = type;
	}

	public override void Open() {
		_scrollPad.SetBtnEnable( true );

		// For example, training (1) sends 2.
		Cserver.RequestWorkList( (int)_type + 1 );
		SetState( eState.server_wait );
	}

	// クローズ遷移
	public override void Close() {
		// eType.end is 3 and is used here as a main state index.
		_stateMgr[(int)eStateType.main].SetState( (int)eType.end, false );
		_scrollPad.SetBtnEnable( false );
		_workData = null;
		_workMaster = null;
		_chara = null;

		CguiParent gui = ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.work ) as CguiParent );
		CguiWoWorkSet set = ( gui.GetChild( 0 ) as CguiWoWorkSet );
		// Only the work view is emptied here, even when the screen ran in training mode.
		set.InitSetObjectNum( 0, CpurchaseView.eType.purchase );
		set.UpdateSet();

		if( _fileID != null ) {
			for( int i = 0; i < _fileID.Count; i++ ) {
				if( CresourceManager.Instance != null ) {
					CresourceManager.Instance.Unload( _fileID[i], true );
				}
			}
			// The list is cleared, not nulled, so the screen can be opened again. UnloadFile nulls
			// it instead.
			_fileID.Clear();
		}

		SetState( eState.end );
	}

	// 終了待ち
	public override bool IsEnd() {
		return _state == eState.end;
	}

	// ステート設定
	private void SetState( eState state ) {
		_state = state;
		_time = 0.0f;
	}

	// 設定
	private void Setting() {
		// Needs _workMaster, and _chara for training, to be filled first. _type must be work or
		// training, or parent stays null.
		SetState( eState.start );

		CguiParent parent = null;
		switch( _type ) {
			case eType.work:
				parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.work ) as CguiParent;
				break;
			case eType.training:
				parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.training ) as CguiParent;
				break;
		}
		CguiWoWorkSet set = ( parent.GetChild( 0 ) as CguiWoWorkSet );
		set.SetType( (int)_type );
		set.SetScrollPad( _scrollPad );

		CguiWoWorkSet selSet = ( ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.training_select ) as CguiParent ).GetChild( 0 ) as CguiWoWorkSet );
		// The selection list always uses type 1, the training type.
		selSet.SetType( 1 );
		selSet.SetScrollPad( _scrollPad );
		switch( _type ) {
			case eType.work:
				bool existDiscover = false;
				bool existSupport = false;
				// Master type 3 feeds tab index 2 and type 2 feeds tab 1. A type with no entries
				// disables its tab.
				for( int i = 0; i < _workMaster.Count; i++ ) {
					if( _workMaster[i].type == 3 ) {
						existDiscover = true;
					}
					if( _workMaster[i].type == 2 ) {
						existSupport = true;
					}
				}

				set.ResetPos();
				if( !existDiscover ) {
					set.SetDisableIdx( 2 );
				}
				if( !existSupport ) {
					set.SetDisableIdx( 1 );
				}

				WorkSetting( 0 );
				SetTabUpdateIcn();
				break;

			case eType.training:
				TrainingSetting();
				break;
		}

		(_stateMgr[(int)eStateType.main].GetGui( (int)eGui.fade ) as CfadeCtrl).SetMaxTime( 0.3f );
		( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.fade ) as CfadeCtrl ).SetFadeColor( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
	}

	public override void SetGuiInput( CmtUIEventSystem input ) {
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.work, input );
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.training, input );
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.training_select, input );
	}

	public override void SetScrollInput( CmtUIEventSystem input ) {
		_scrollPad.SetEventSystem( input );
	}

	/// <summary>
	/// Lights a tab's update icon for each distinct master type that has an entry with workState 2,
	/// the state that offers a receive. Type n maps to tab n-1. For example, ready entries of types
	/// 1 and 3 light tabs 0 and 2 and leave 1 and 3 off. All four tabs are cleared first, so
	/// earlier flags do not linger.
	/// </summary>
	private void SetTabUpdateIcn() {
		CguiParent parent = ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.work ) as CguiParent );
		CguiWoWorkSet set = ( parent.GetChild( 0 ) as CguiWoWorkSet );

		List<int> type = new List<int>();
		for( int i = 0; i < _workData.Count; i++ ) {
			if( _workData[i].workState == 2 ) {
				WorkMasterData work = Cserver.GetMasterWork( _workData[i].workId );

				if( work != null && type.FindIndex( (int a)=> { return a == work.type; } ) == -1 ) {
					type.Add( work.type );
				}
			}
		}

		for( int i = 0; i < 4; i++ ) {
			set.SetTabUpdateIcn( i, false );
		}
		for( int i = 0; i < type.Count; i++ ) {
			switch( type[i] ) {
				case 1: set.SetTabUpdateIcn( 0, true ); break;
				case 2: set.SetTabUpdateIcn( 1, true ); break;
				case 3: set.SetTabUpdateIcn( 2, true ); break;
				case 4: set.SetTabUpdateIcn( 3, true ); break;
			}
		}
		_updateIcn = type.Count > 0;
	}
	
	/// <summary>
	/// Tab n shows master entries of type n+1. A tab outside 0 to 3 leaves workTab null.
	/// </summary>
	private void WorkSetting( int tab ) {
		CguiParent parent = ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.work ) as CguiParent );
		CguiWoWorkSet set = ( parent.GetChild( 0 ) as CguiWoWorkSet );

		List<WorkMasterData> workTab = null;
		switch( tab ) {
			case 0: workTab = _workMaster.FindAll( (WorkMasterData a) => { return a.type == 1; } ); break;
			case 1: workTab = _workMaster.FindAll( (WorkMasterData a) => { return a.type == 2; } ); break;
			case 2: workTab = _workMaster.FindAll( (WorkMasterData a) => { return a.type == 3; } ); break;
			case 3: workTab = _workMaster.FindAll( (WorkMasterData a) => { return a.type == 4; } ); break;
		}

		set.InitSetObjectNum( workTab.Count, CpurchaseView.eType.purchase );
		// Each ready entry (workState 2) is moved to the front, so later moves land ahead of
		// earlier ones. For example, with [A,B,C], if _workData lists C as ready and then B, the
		// order ends as [B,C,A].
		for( var i = 0; i < _workData.Count; i++ ) {
			if( _workData[i].workState == 2 ) {
				int dataIdx = workTab.FindIndex( (WorkMasterData a)=> { return a.id == _workData[i].workId; } );
				if( dataIdx >= 0 ) {
					WorkMasterData readyWork = workTab[dataIdx];
					workTab.RemoveAt( dataIdx );
					workTab.Insert( 0, readyWork );
				}
			}
		}

		for( var i = 0; i < workTab.Count; i++ ) {
			WorkData data = _workData.Find( (WorkData a) => { return a.workId == workTab[i].id; } );
			int state = -1;
			int offset = -1;
			bool offView = true;

			// Both workState 2 and 3 show display state 2. Only 3 also sets offset 0 and offView
			// false. Any other state shows -1.
			switch( data.workState ) {
				case 2:
					state = 2;
					break;

				case 3:
					state = 2;
					offView = false;
					offset = 0;
					break;
			}

			set.SetWorkInfo( i, data.workId, workTab[i].title, workTab[i].rewardName, workTab[i].content, workTab[i].rewardContent, data.achievementLevel, state, offset, offView );
		}
		set.UpdateSet();
	}

	/// <summary>
	/// Adds one row per character in sorted _chara order, each first filled with placeholder text.
	/// Rows are then overwritten for characters whose work has workState 1 or 2. Characters without
	/// such work keep the placeholder row with work id 0.
	/// </summary>
	private void TrainingSetting() {
		CguiParent parent = ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.training ) as CguiParent );
		CguiWoWorkSet set = ( parent.GetChild( 0 ) as CguiWoWorkSet );

		int charaNum = _chara.Count;
		set.InitSetObjectNum( charaNum, CpurchaseView.eType.purchase );

		for( var i = 0; i < charaNum; i++ ) {
			set.SetWorkInfo( i, 0, string.Empty, string.Empty, "沒有可以進行的特訓", "沒有可以進行的特訓", -1, 0, -1, false );
			set.SetStudentID( i, _chara[i].charaID );
		}

		List<WorkData> selectWork = _workData.FindAll( (WorkData a)=> { return a.workState == 1 || a.workState == 2; } );
		for( var i = 0; i < selectWork.Count; i++ ) {
			WorkMasterData work = Cserver.GetMasterWork( selectWork[i].workId );

			if( work != null ) {
				int charaIdx = -1;

				charaIdx = _chara.FindIndex( (CcharaParam a)=> { return a.charaID == work.studentId; } );
				if( charaIdx >= 0 ) {
					int state = 0;
					// workState 1 is shown as display state 0, and 2 is shown as 2.
					if( selectWork[i].workState == 2 ) {
						state = 2;
					}

					set.SetWorkInfo( charaIdx, work.id, work.title, work.rewardName, work.content, work.rewardContent, selectWork[i].achievementLevel, state, -1, true );
				}
			}
		}
		set.UpdateSet();
	}

	// 初期化
	protected override void Init() {
		_state = eState.non;
		_time = 0.0f;
		_type = eType.work;
		// The scroll pad stays disabled until Open enables it.
		_scrollPad.SetBtnEnable( false );

		_fileID = new List<int>();

		_allReceive = new List<long>();
	}

	// 終了処理
	protected override void Term() {
	}

	// 開始処理
	protected override void Begin() {
	}

	protected override void UnloadFile() {
		// Nulling _fileID here makes the null check in Close skip unloading afterwards.
		if( _fileID != null ) {
			for( int i = 0; i < _fileID.Count; i++ ) {
				if( CresourceManager.Instance != null ) {
					CresourceManager.Instance.Unload( _fileID[i], true );
				}
			}
			_fileID = null;
		}
	}

	// 更新
	protected override void Run() {
		// Selects the view for the current type. For any type other than work or training, parent
		// stays null.
		CguiParent parent = null;
		switch( _type ) {
			case eType.work:
				parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.work ) as CguiParent;
				break;
			case eType.training:
				parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.training ) as CguiParent;
				break;
		}
		CguiWoWorkSet set = ( parent.GetChild( 0 ) as CguiWoWorkSet );

		CguiWoWorkSet selSet = ( ( _stateMgr[(int)eStateType.main].GetGui( (int)eGui.training_select ) as CguiParent ).GetChild( 0 ) as CguiWoWorkSet );

		// The delta is added only at the end of Run. A bulk-receive frame that returns early does
		// not advance _time.
		float deltaTime = Ctime.GetUpdate();

		switch( _state ) {
			case eState.server_wait:
				// On failure the state stays at server_wait and keeps waiting.
				if( Cserver.IsEnd && Cserver.IsSuccess ) {
					if( Cserver.workResponse.workData == null ) {
						_workData = new List<WorkData>();
					} else {
						_workData = new List<WorkData>( Cserver.workResponse.workData );
					}

					_workMaster = new List<WorkMasterData>();
					for( int i = 0; i < _workData.Count; i++ ) {
						WorkMasterData work = Cserver.GetMasterWork( _workData[i].workId );
						if( work != null ) {
							_workMaster.Add( work );

							// Entries with studentId 0 use their own icon resource. Entries tied
							// to a student use that character's icon instead.
							if( work.studentId == 0L ) {
								CresourceManager.Instance.Load( (int)work.iconResourceId, true );
								_fileID.Add( (int)work.iconResourceId );
							}
						}
					}

					if( _type == eType.training ) {
						int charaNum = CcharaBox.Instance.GetParamCount();
						_chara = new List<CcharaParam>();
						for( int i = 0; i < charaNum; i++ ) {
							CcharaParam chara = CcharaBox.Instance.GetParam( i );
							CresourceManager.Instance.Load( chara.res_icon, true );
							_fileID.Add( chara.res_icon );
							_chara.Add( chara );
						}
						// Sorts by ascending charaID. The row order in TrainingSetting and the
						// icon indexing below both follow it.
						_chara.Sort( (CcharaParam a, CcharaParam b)=> { return a.charaID - b.charaID; } );
					}

					Setting();

					_stateMgr[(int)eStateType.main].SetState( (int)_type, false );
					set.SetType( (int)_type );

					if( _type == eType.work ) {
						_tab = 0;
						set.SetTabSelect( 0 );
					}
				}
				break;

			case eState.start:
				int btn = set.GetLowerBtn();
				// Closing needs both the close button or Escape and IsEndDialog(3).
				if( ( btn == 1 || Input.GetKeyUp( KeyCode.Escape ) ) && IsEndDialog(3) ) {
					SetState( eState.btn );
					_scrollPad.SetBtnEnable( false );
				} else if( btn == 2 ) {// 一括受取
					// Collects the work id of every row whose button type is 2 and enabled. When
					// none qualify, no request is sent and the state stays start. The return skips
					// the icon refresh and the _time update for this frame.
					int infoNum = set.GetInfoNum();
					if( infoNum > 0 ) {
						for( int i = 0; i < infoNum; i++ ) {
							if( set.GetBtnType( i ) == 2 && set.GetBtnEnable(i) ) {
								_allReceive.Add( set.GetWorkID( i ) );
							}
						}
					}

					if( _allReceive.Count > 0 ) {
						Cserver.RequestWorkReceive( _allReceive.ToArray(), (int)_type + 1 );
						SetState( eState.all_wait );
					}
					return;
				} else {
					btn = set.GetPushBtn();
					if( btn >= 0 ) {
						int selectType = set.GetBtnType( btn );
						switch( selectType ) {
							case 0:// 特訓実行
								// Opens the selection list with every master entry for this row's
								// student. The work currently shown on the row gets view -1.
								// Entries with workState 3 get offset 1.
								long studentID = set.GetStudentID( btn );
								selSet.SetTitle( btn );

								List<WorkMasterData> selectWork = _workMaster.FindAll( (WorkMasterData a)=> { return a.studentId == studentID; } );
								selSet.InitSetObjectNum( selectWork.Count, CpurchaseView.eType.purchase );
								for( int i = 0; i < selectWork.Count; i++ ) {
									WorkData data = _workData.Find( (WorkData a)=> { return a.workId == selectWork[i].id; } );

									int offset = -1;
									if( data.workState == 3 ) {
										offset = 1;
									}
									int view = 1;
									if( set.GetWorkID( btn ) == data.workId ) {
										view = -1;
									}
									selSet.SetWorkInfo( i, data.workId, selectWork[i].title, selectWork[i].rewardName, selectWork[i].content, selectWork[i].rewardContent, -1, view, offset, true );
									selSet.SetStudentID( i, studentID );
								}
								selSet.UpdateSet();

								_stateMgr[(int)eStateType.main].SetState( (int)eType.training_select, false );
								SetState( eState.training_select );
								break;

							case 1:// 特訓中
								break;
							case 2:// 受取完了
								// _btn remembers the row so the receive state can apply the reward
								// to it.
								Cserver.RequestWorkReceive( set.GetWorkID( btn ), (int)_type + 1 );
								TWtrack.workevent( (int)set.GetWorkID( btn ), LorvariaWebManager.Instance.GetPublicUserId() );
								_btn = btn;
								SetState( eState.receive );
								break;
						}
					} else if( _type == eType.work ) {
						// The list is rebuilt only when the tab changes, but the selection
						// highlight is set on every press.
						btn = set.GetTabBtn();
						if( btn != -1 && _workMaster != null ) {
							if( _tab != btn ) {
								WorkSetting( btn );
							}
							set.SetTabSelect( btn );
							_tab = btn;
						}
					}
				}
				break;

			case eState.receive:
				if( Cserver.IsEnd && Cserver.IsSuccess ) {
					// On success the row shows its reward, the entry becomes workState 3 and the
					// tab icons are recomputed. On failure the state keeps waiting.
					set.Reward( _btn, (int)_type );
					SetState( eState.start );
					WorkData data = _workData.Find( (WorkData a)=> { return a.workId == set.GetWorkID( _btn ); } );
					if( data != null ) {
						data.workState = 3;
						SetTabUpdateIcn();
					}

					if( _type == eType.work ) {
						_receiveCount++;
					}
				}
				break;

			case eState.all_wait:
				if( IsEndServer() ) {
					for( int i = 0; i < _allReceive.Count; i++ ) {
						// GetIdx turns each stored work id back into a row index for Reward.
						set.Reward( set.GetIdx( _allReceive[i] ), (int)_type );
						WorkData data = _workData.Find( (WorkData a)=> { return a.workId == _allReceive[i]; } );
						if( data != null ) {
							data.workState = 3;
							SetTabUpdateIcn();
						}

						if( _type == eType.work ) {
							_receiveCount++;
						}
					}
					_allReceive.Clear();
					SetState( eState.start );
				}
				break;

			case eState.training_select:
				int lowerBtn = selSet.GetLowerBtn();
				// Leaving the selection returns to start and switches the main state back to the
				// training view.
				if( ( lowerBtn == 1 || Input.GetKeyUp( KeyCode.Escape ) ) && IsEndDialog(3) ) {
					SetState( eState.start );
					_stateMgr[(int)eStateType.main].SetState( (int)eGui.training, false );
				} else {
					int selectIdx = selSet.GetPushBtn();
					if( selectIdx >= 0 ) {
						long id = selSet.GetWorkID( selectIdx );
						// Rows with work id 0 are ignored.
						if( id != 0L ) {
							// Sends 2, the same value training sends as (int)_type + 1.
							Cserver.RequestWorkStart( id, 2 );
							SetState( eState.wait );
						}
					}
				}
				break;

			case eState.wait:
				// On success the list is fetched again. On failure the player is returned to the
				// selection list.
				if( Cserver.IsEnd ) {
					if( Cserver.IsSuccess ) {
						Cserver.RequestWorkList( (int)_type + 1 );
						SetState( eState.reload );
					} else {
						SetState( eState.training_select );
					}
				}
				break;

			case eState.reload:
				// On failure the old data is kept but Setting still rebuilds the views. On success
				// every master entry loads its icon resource, whatever its studentId.
				if( Cserver.IsEnd ) {
					if( Cserver.IsSuccess ) {
						_workData = new List<WorkData>( Cserver.workResponse.workData );
						_workMaster = new List<WorkMasterData>();
						for( int i = 0; i < _workData.Count; i++ ) {
							WorkMasterData work = Cserver.GetMasterWork( _workData[i].workId );
							if( work != null ) {
								_workMaster.Add( work );

								CresourceManager.Instance.Load( (int)work.iconResourceId, true );
								_fileID.Add( (int)work.iconResourceId );
							}
						}
					}

					_stateMgr[(int)eStateType.main].SetState( (int)eGui.training, false );
					Setting();
					SetState( eState.start );
				}
				break;

			case eState.end:
				break;

			case eState.btn:
				// Closes once more than 0.3 seconds have passed since the btn state was entered.
				if( _time > 0.3f ) {
					Close();
				}
				break;
		}

		// Icons are reassigned every frame for each row of the active view.
		if( _workMaster != null ) {
			int infoNum = set.GetInfoNum();
			for( int i = 0; i < infoNum; i++ ) {
				WorkMasterData work = Cserver.GetMasterWork( set.GetWorkID(i) );

				if( _chara != null ) {
					// In training mode row i is the i-th character, matching the row order
					// TrainingSetting uses.
					set.SetIcon( i, CresourceManager.Instance.GetAsset( _chara[i].res_icon ) as Sprite );
				} else if( work != null ) {
					if( work.studentId != 0L ) {
						// Only the training screen loads the characters; here _chara is null.
						int charaIdx = _chara == null ? -1 : _chara.FindIndex( (CcharaParam a)=> { return a.charaID == work.studentId; } );
						if( charaIdx >= 0 ) {
							set.SetIcon( i, CresourceManager.Instance.GetAsset( _chara[charaIdx].res_icon ) as Sprite );
						}
					} else {
						set.SetIcon( i, CresourceManager.Instance.GetAsset( (int)work.iconResourceId ) as Sprite );
					}
				}
			}
		}

		// Selection-list icons are refreshed only while that list is open.
		if( _workMaster != null &&  _state == eState.training_select ) {
			int infoNum = selSet.GetInfoNum();
			for( int i = 0; i < infoNum; i++ ) {
				WorkMasterData work = Cserver.GetMasterWork( selSet.GetWorkID(i) );

				if( work != null ) {
					if( work.studentId != 0 ) {
						int charaIdx = _chara.FindIndex( (CcharaParam a)=> { return a.charaID == work.studentId; } );
						if( charaIdx >= 0 ) {
							selSet.SetIcon( i, CresourceManager.Instance.GetAsset( _chara[charaIdx].res_icon ) as Sprite );
						}
					} else {
						selSet.SetIcon( i, CresourceManager.Instance.GetAsset( (int)work.iconResourceId ) as Sprite );
					}
				}
			}
		}

		_time += deltaTime;
	}
}
