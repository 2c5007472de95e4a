/*
 * Shows one character's detail screen. Begin builds references to the name, picture, status,
 * profile and detail GUIs and starts loading the element icons. SetCharaUniqueId, SetCharaId or
 * SetCharaParam then fill in the texts and queue the loads for the picture, name and ability
 * sprites. Open and Close only change state. Run is polled each frame: it keeps checking the loads
 * until every sprite is in place and steps through open, a status/profile/detail cycle driven by
 * the change button, and close. Each resource the screen asks to load goes once into one shared
 * list, which close uses to cancel unfinished loads and UnloadFile uses to release them.
 */
using UnityEngine;
using System.Collections.Generic;
using mtRand = mtLib.mtRand;
using mtLib;
using elrinex.entity;

/// <summary>キャラ表示一式</summary>
/// <remarks>キャラの詳細情報</remarks>
public class CcharaStatus : CcoverBase
{
	/// <summary>
	/// Values are used as indices into the main state manager's GUI list, as in
	/// GetGui((int)eGui.chara), so their order has to match that list; num only counts them.
	/// </summary>
	private enum eGui
	{
		chara,		// キャラ表示
		charaName,	// キャラ名
		charaProfile,	// キャラプロフィール
		charaStatus,	// キャラステータス
		change,		// 切り替えボタン
		back,			// 戻る
		title,
		fade,

		charadetail,	// 説明

		num
	}
	/// <summary>
	/// Screen state; non means closed, which IsEnd reports, and SetState uses the value to choose
	/// which scroll pad takes input.
	/// </summary>
	private enum eState
	{
		non = -1,
		open = 0,
		status,
		profile,
		detail,
		close,
	}
	private enum eStateType
	{
		main,
	}
	private enum eInput
	{
		input,
		scroll,
	}
	/// <summary>
	/// State numbers handed to the main state manager's SetState; status, profile and detail go
	/// with the eState of the same name, and non is used when closing.
	/// </summary>
	private enum eManagerState
	{
		non,
		status,
		profile,
		detail,
	}
	/// <summary>
	/// Resource IDs of the sprites for the character now shown: the name image, the status picture
	/// and one icon per ability slot in slot order.
	/// </summary>
	private struct sLoad
	{
		public int	name;
		public int	status;
		public int[] ability;
	}
	[SerializeField] CbuttonCtrl		_scrPad;
	[SerializeField] CbuttonCtrl		_scrPadData;

	private eState				_state = eState.non;
	/// <summary>
	/// Sub-step counter inside the current state; SetState resets it to zero, and open and close
	/// use it to order their steps.
	/// </summary>
	private byte				_wait;
	/// <summary>
	/// Accumulates frame time in Run and is reset by SetState; nothing is added while _pause is
	/// set.
	/// </summary>
	private float				_time;
	private bool				_pause = false;

	private CguiStcChara		_guiChara;
	private CguiStcName			_guiName;
	private CguiStcStatus		_guiStatus;
	private CguiStcProfile		_guiProfile;
	private CguiStcDetail		_guiDetail;
	private CguiCoBtnChange		_btnChange;
	private CbuttonCtrl			_btnBack;

	/// <summary>
	/// Whether the change button is drawn and enabled; read when open finishes and on each later
	/// state switch.
	/// </summary>
	private bool				_changeBtnF = true;

	/// <summary>
	/// Every resource ID this screen has started loading, each listed once because every Load is
	/// preceded by a Contains check.
	/// </summary>
	private List<int>			_loadFileList;
	private sLoad				_loadId;
	private int					_charaId;
	/// <summary>
	/// Set false when a new character is given and true by SetSprite once all of its sprites were
	/// ready in one pass; while false, Run keeps calling SetSprite.
	/// </summary>
	private bool				_loadEnd;
	/// <summary>
	/// Same as _loadEnd but for the element icons, driven by SetElement.
	/// </summary>
	private bool				_elementEnd;
	/// <summary>
	/// Decides whether the change button leads from profile to detail or back to status; set by
	/// SetDetailText.
	/// </summary>
	private bool				_prof;

	List<ElementMasterData>		_eleList;

	/// <summary>キャラを見る</summary>
	/// <remarks>
	/// キャラを見る
	/// </remarks>
	public override void Open()
	{
		SetState( eState.open );
	}
	/// <summary>終了</summary>
	/// <remarks>
	/// 終了
	/// </remarks>
	public override void Close()
	{
		SetState( eState.close );
	}
	/// <summary>終了しているか</summary>
	/// <remarks>
	/// 終了しているか
	/// </remarks>
	public override bool IsEnd()
	{
		// True before Open is called and again once close has finished its steps and set the state
		// to non.
		return ( _state == eState.non );
	}
	/// <summary>ステート設定</summary>
	/// <remarks>
	/// ステート設定
	/// </remarks>
	private void SetState( eState state )
	{
		_state	= state;
		_wait	= 0;
		_time	= 0.0f;

		// At most one scroll pad takes input: _scrPad in status, _scrPadData in detail, neither in
		// non, open or profile. close is not listed, so the pads keep whatever the last state left
		// them with.
		switch( state ){
		case eState.status:
			_scrPad.SetBtnEnable( true );
			_scrPadData.SetBtnEnable( false );
			break;
		case eState.non:
		case eState.open:
		case eState.profile:
			_scrPad.SetBtnEnable( false );
			_scrPadData.SetBtnEnable( false );
			break;
		case eState.detail:
			_scrPad.SetBtnEnable( false );
			_scrPadData.SetBtnEnable( true );
			break;
		}
	}
	/// <summary>初期化セッティング</summary>
	/// <remarks>
	/// 初期化セッティング
	/// </remarks>
	private void Setting()
	{
		// Each screen GUI is fetched by its eGui index and unwrapped to the inner class that holds
		// the texts; the detail GUI is read from its first child instead.
		CguiStcInStatus		inStatus = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.charaStatus ) as CguiStcInStatus;
		_guiStatus = inStatus.GetChildClass();

		CguiStcInProfile	inProfile = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.charaProfile ) as CguiStcInProfile;
		_guiProfile = inProfile.GetChildClass();

		CguiObject			detailGui = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.charadetail );
		_guiDetail = detailGui.GetChildInfo( 0 ).gui as CguiStcDetail;

		CguiStcSetChara		setChara = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.chara ) as CguiStcSetChara;
		CguiStcInChara		inChara = setChara.GetChildClass();
		_guiChara = inChara.GetChildClass();

		CguiStcInName		inName = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.charaName ) as CguiStcInName;
		_guiName = inName.GetChildClass();

		// Tying the pads to the status and detail GUIs here means SetState's enabling of a pad
		// scrolls the matching view.
		_guiStatus.SetScrollPad( _scrPad );
		_guiDetail.SetScrollPad( _scrPadData );

		_btnChange = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.change ) as CguiCoBtnChange;
		_btnBack = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.back ).GetButtonCtrl();

		// Starts one load per distinct first resource ID among the element master rows, skipping
		// rows with no resource IDs; Run keeps calling SetElement until all of them are ready.
		_elementEnd = false;
		_eleList = Cserver.GetMasterElementSimple( false );
		for( int i = 0; i < _eleList.Count; i++ ){
			if( _eleList[ i ].resourceId != null &&
				_eleList[ i ].resourceId.Length > 0 &&
				!_loadFileList.Contains( (int)_eleList[ i ].resourceId[ 0 ] ) ){
				_loadFileList.Add( (int)_eleList[ i ].resourceId[ 0 ] );
				CresourceManager.Instance.Load( (int)_eleList[ i ].resourceId[ 0 ], true, true );
			}
		}

		// Starts closed with both scroll pads disabled, so nothing scrolls before Open.
		SetState( eState.non );

		CfadeCtrl		fade = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.fade ) as CfadeCtrl;
		// Black at 70% opacity.
		fade.SetFadeColor( new Color( 0.0f,0.0f,0.0f,0.7f ) );
	}
	/// <summary>GUI指定入力設定</summary>
	/// <remarks>
	/// GUI指定入力設定
	/// </remarks>
	public override void SetGuiInput( mt.ui.CmtUIEventSystem input )
	{
		// Only the change, back, status and detail GUIs are given the input system here.
		int i;

		i = (int)eGui.change;
		_stateMgr[ (int)eStateType.main ].SetGuiInput( i, input );

		i = (int)eGui.back;
		_stateMgr[ (int)eStateType.main ].SetGuiInput( i, input );

		i = (int)eGui.charaStatus;
		_stateMgr[ (int)eStateType.main ].SetGuiInput( i, input );

		i = (int)eGui.charadetail;
		_stateMgr[ (int)eStateType.main ].SetGuiInput( i, input );
	}
	/// <summary>スクロールビュー入力設定</summary>
	/// <remarks>
	/// スクロールビュー入力設定
	/// </remarks>
	public override void SetScrollInput( mt.ui.CmtUIEventSystem input )
	{
		_scrPad.SetEventSystem( input );
		_scrPadData.SetEventSystem( input );
	}
	/// <summary>初期化</summary>
	/// <remarks>インスタンス生成直後の初期化です</remarks>
	protected override void Init()
	{
		_state = eState.non;
		_time = 0.0f;
		_wait = 0;

		_pause = false;

		// Created here so Begin and the parameter setters can add to it.
		_loadFileList = new List<int>();
	}
	/// <summary>ファイルアンロード</summary>
	/// <remarks>
	/// ファイルのアンロードです
	/// </remarks>
	protected override void UnloadFile()
	{
		// Releases each resource this screen loaded, one Unload per listed ID.
		for( int i = 0; i < _loadFileList.Count; i++ ){
			CresourceManager.Instance.Unload( _loadFileList[ i ], true );
		}
	}
	/// <summary>破棄</summary>
	/// <remarks>
	/// インスタンスの破棄直前に行います
	/// </remarks>
	protected override void Term(){}
	/// <summary>開始</summary>
	/// <remarks>シーケンスに入ったときに一度だけ実行されます</remarks>
	protected override void Begin()
	{
		Setting();
	}
	/// <summary>実施</summary>
	/// <remarks>
	/// インスタンス生成中の処理です。<b>外部からの操作があるのはこちら</b>です。
	/// </remarks>
	protected override void Run()
	{
		// Stays -1 unless a state past open polls the change button, so the state switches below
		// react to a press only in status, profile or detail.
		int	pushBtn = -1;

		// With _pause set, zero time is added to _time at the end of Run.
		float upTime = Ctime.GetUpdate();
		if( _pause ){
			upTime = 0.0f;
		}

		// Escape closes the screen only when the status and character dialogs are finished and the
		// resource manager has no loading in progress.
		if( IsEndDialog( (int)eGui.charaStatus ) && IsEndDialog( (int)eGui.chara ) &&
			CresourceManager.Instance.IsEnd( false ) && Input.GetKeyDown( KeyCode.Escape ) ){
			Close();
		}

		// Element icons are checked in every state until all of them are set.
		if( !_elementEnd ){
			SetElement();
		}

		switch( _state ){
		case eState.non:
		case eState.open:
			break;
		default:
			// In any state but non and open, the back button closes the screen, unfinished sprite
			// loads are polled, and the change button's press is read.
			if( _btnBack.ChangeButtonState( eButtonState.fix ) ){
				Close();
			}
			if( !_loadEnd ){
				SetSprite();
			}
			pushBtn = _btnChange.GetMenuCtrl().GetPushBtn();
			break;
		}
		switch( _state ){
		case eState.open:
			if( _wait == 0 ){
				// Step 0 requests this character's scenario list if it has not been loaded yet and
				// waits in step 2 for the server; otherwise it goes straight to step 1.
				if( !CscenarioParam.IsFirstLoad( _charaId ) ){
					Cserver.RequestScenarioList( 2, _charaId );
					_wait = 2;
				} else {
					_wait = 1;
				}
			} else if( _wait == 1 ){
				// Step 1 fills the detail text, which also sets _prof, then shows the status page,
				// and the change button if _changeBtnF allows.
				SetDetailText();
				SetState( eState.status );
				_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.status, false );
				_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, _changeBtnF, 0.0f, false );
				_btnChange.GetMenuCtrl().SetBtnEnableAll( _changeBtnF );

			} else if( _wait == 2 ){
				if( Cserver.IsEnd ){
					_wait = 1;
				}
			}
			break;
		// A change press moves status to profile, profile to detail when _prof is set and
		// otherwise back to status, and detail back to status.
		case eState.status:
			if( pushBtn != -1 ){
				SetState( eState.profile );
				_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.profile, false );
				if( _changeBtnF ){
					_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, true, 0.0f, false );
				}
			}
			break;
		case eState.profile:
			if( pushBtn != -1 ){
				if( _prof ){
					SetState( eState.detail );
					_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.detail, false );
					if( _changeBtnF ){
						_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, true, 0.0f, false );
					}
				} else {
					SetState( eState.status );
					_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.status, false );
					if( _changeBtnF ){
						_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, true, 0.0f, false );
					}
				}
			}
			break;
		case eState.detail:
			if( pushBtn != -1 ){
				SetState( eState.status );
				_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.status, false );
				if( _changeBtnF ){
					_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, true, 0.0f, false );
				}
			}
			break;
		case eState.close:
			// Step 0 cancels each listed load that has not finished.
			if( _wait == 0 ){
				_wait = 1;
				for( int i = 0; i < _loadFileList.Count; i++ ){
					if( !CresourceManager.Instance.IsEnd( _loadFileList[ i ], false ) ){
						CresourceManager.Instance.Cancel( _loadFileList[ i ] );
					}
				}
			} else if( _wait == 1 ){
				// Step 1 waits until every listed load is either finished or cancelled.
				bool	endF = true;
				for( int i = 0; i < _loadFileList.Count; i++ ){
					if( !CresourceManager.Instance.IsEnd( _loadFileList[ i ], false ) &&
						!CresourceManager.Instance.IsCancel( _loadFileList[ i ] ) ){
						endF = false;
						break;
					}
				}
				if( endF ){
					_wait = 2;
				}
			} else if( _wait == 2 ){
				// Step 2 hides the screen, sets the state to non so IsEnd reports true, and hides
				// the change button if it was shown.
				_wait = 3;
				_stateMgr[ (int)eStateType.main ].SetState( (int)eManagerState.non, false );
				SetState( eState.non );
				if( _changeBtnF ){
					_stateMgr[ (int)eStateType.main ].SetDraw( (int)eGui.change, false, 0.0f, false );
				}
			}
			break;
		}

		_time += upTime;
	}

	/// <summary>GUI計算</summary>
	/// <remarks>
	/// GUIの計算です
	/// </remarks>
	protected override void CalcGui(){}

	/// <summary>キャラユニークIDを設定</summary>
	/// <remarks></remarks>
	public void SetCharaUniqueId( long uniqueId )
	{
		// Looks up an owned character by unique ID; a null result makes SetCharaParam do nothing.
		CcharaParam	param = CcharaBox.Instance.GetParam( uniqueId );
		SetCharaParam( param );
	}
	/// <summary>キャラIDを設定</summary>
	/// <remarks>非所持キャラでも設定できます</remarks>
	public void SetCharaId( int charaId, int charaLv, uint exp = 0 )
	{
		// Builds the parameters through Cserver from ID, level and experience, then fills the
		// screen the same way as an owned character.
		CcharaParam	param = Cserver.CreateCharaParam( charaId, charaLv, exp );
		SetCharaParam( param );
	}
	/// <summary>キャラパラメーターを設定</summary>
	/// <remarks></remarks>
	public void SetCharaParam( CcharaParam param )
	{
		// Relies on the GUI references that Setting fills, so call it after Begin; a null param
		// leaves the screen unchanged.
		if( param == null ){
			return;
		}
	
		_charaId = param.charaID;

		_guiStatus.SetLv( param.lv );
		_guiName.SetTension( param.motivation );

		if( param.element != null ){
			// Works on a copy, so the ability bonuses added by AddElementValue never reach
			// param.element. The six text slots read indices 0 to 5, so the array needs at least
			// six entries.
			int[] element = new int[ param.element.Length ];
			for( int i = 0; i < param.element.Length; i++ ){
				element[ i ] = param.element[ i ];
			}
			CabilityManager.AddElementValue( element, param.abilityID, false );
			_guiStatus.SetText( CguiStcStatus.eFont.element1, element[ 0 ].ToString() );
			_guiStatus.SetText( CguiStcStatus.eFont.element2, element[ 1 ].ToString() );
			_guiStatus.SetText( CguiStcStatus.eFont.element3, element[ 2 ].ToString() );
			_guiStatus.SetText( CguiStcStatus.eFont.element4, element[ 3 ].ToString() );
			_guiStatus.SetText( CguiStcStatus.eFont.element5, element[ 4 ].ToString() );
			_guiStatus.SetText( CguiStcStatus.eFont.element6, element[ 5 ].ToString() );
		}

		int addVal;
		string text;

		// Each stat shows its base value with the bonus appended when the bonus is positive: HP
		// 120 with a bonus of 15 reads 120(+15), and with a bonus of 0 just 120.
		addVal = param.addAbilityHp;
		text = param.charaHp.ToString();
		if( addVal > 0 ){
			text += AddValueText( addVal );
		}
		_guiStatus.SetText( CguiStcStatus.eFont.hp, text );

		addVal = param.addAbilityDef;
		text = param.charaDef.ToString();
		if( addVal > 0 ){
			text += AddValueText( addVal );
		}
		_guiStatus.SetText( CguiStcStatus.eFont.def, text );

		addVal = param.addAbilityStr;
		text = param.charaStr.ToString();
		if( addVal > 0 ){
			text += AddValueText( addVal );
		}
		_guiStatus.SetText( CguiStcStatus.eFont.str, text );

		addVal = param.addAbilityCoopStr;
		text = param.charaCoopStr.ToString();
		if( addVal > 0 ){
			text += AddValueText( addVal );
		}
		_guiStatus.SetText( CguiStcStatus.eFont.coopStr, text );

		// The profile and level rows are found through the character's master row; each profile
		// value is shown as its ToString text.
		StudentMasterData			sMstVal = Cserver.GetMasterChara( param.charaID );
		StudentProfileMasterData	pMstVal = Cserver.GetMasterCharaProfile( sMstVal.profileId );
		StudentLevelMasterData		lvMstVal = Cserver.GetMasterStudentLevelLevel( param.lv, sMstVal.levelGroupId );
		_guiProfile.SetText( CguiStcProfile.eFont.height, pMstVal.height.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.weight, pMstVal.weight.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.bust, pMstVal.bust.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.waist, pMstVal.waist.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.hip, pMstVal.hip.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.blood, pMstVal.bloodType.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.constellation, pMstVal.constellation.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.birthday, pMstVal.birthday.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.age, pMstVal.old.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.sex, pMstVal.sex.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.birthplace, pMstVal.birthplace.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.hobby, pMstVal.hobby.ToString() );
		_guiProfile.SetText( CguiStcProfile.eFont.favFood, pMstVal.favoriteFoods.ToString() );

		_guiStatus.SetTrust( param.trust );

		// The gauge is exp over the exp needed for the next level, e.g. 30 of 120 gives 0.25; a
		// nextExp of 0 shows full, and a missing level row shows empty.
		if( lvMstVal != null ){
			if( lvMstVal.nextExp != 0 ){
				_guiStatus.SetGauge( (float)param.exp / (float)lvMstVal.nextExp );
			} else { // 最終ならすでに最大
				_guiStatus.SetGauge( 1.0f );
			}
		} else {
			_guiStatus.SetGauge( 0.0f );
		}

		// ロードしてなかったらlistに加えロードする
		_loadEnd = false;
		// _loadEnd false and a fresh sLoad drop the previous character's sprite IDs, so Run polls
		// only the new ones.
		_loadId = new sLoad();
		if( !_loadFileList.Contains( param.res_name ) ){
			_loadFileList.Add( param.res_name );
			CresourceManager.Instance.Load( param.res_name, true, true );
		}
		_loadId.name = param.res_name;

		if( !_loadFileList.Contains( param.res_status ) ){
			_loadFileList.Add( param.res_status );
			CresourceManager.Instance.Load( param.res_status, true, true );
		}
		_loadId.status = param.res_status;

		CostumeMasterData	CosMstVal = Cserver.GetMasterCostume( param.costumeID );
		AbilityMasterData	abiMstVal;
		// The first pass counts non-zero ability IDs from the costume and then the character to
		// size the slots. The second pass fills slots in the same order, costume abilities first,
		// and advances num only for IDs whose master row is found.
		int maxNum = 0;
		int num = 0;
		if( CosMstVal != null ){
			if( CosMstVal.abilityId.Length > 0 ){
				for( int j = 0; j < CosMstVal.abilityId.Length; j++ ){
					if( CosMstVal.abilityId[ j ] != 0L ){
						maxNum++;
					}
				}
			}
		}
		if( param.abilityID != null ){
			if( param.abilityID.Length > 0 ){
				for( int j = 0; j < param.abilityID.Length; j++ ){
					if( param.abilityID[ j ] != 0 ){
						maxNum++;
					}
				}
			}
		}

		_guiStatus.SetItemNum( maxNum );
		_loadId.ability = new int[ maxNum ];

		if( CosMstVal != null ){
			if( CosMstVal.abilityId.Length > 0 ){
				for( int j = 0; j < CosMstVal.abilityId.Length; j++ ){
					abiMstVal = Cserver.GetMasterAbility( CosMstVal.abilityId[ j ] );
					if( abiMstVal != null ){
						_guiStatus.SetAbilityText( num, abiMstVal.name, abiMstVal.description );

						// ロードしてなかったらlistに加えロードする
						_loadId.ability[ num ] = (int)abiMstVal.resourceId[ 0 ];
						if( !_loadFileList.Contains( (int)abiMstVal.resourceId[ 0 ] ) ){
							_loadFileList.Add( (int)abiMstVal.resourceId[ 0 ] );
							CresourceManager.Instance.Load( (int)abiMstVal.resourceId[ 0 ], true, true );
						}
						num++;
					}
				}
			}
		}
		if( param.abilityID != null ){
			if( param.abilityID.Length > 0 ){
				for( int j = 0; j < param.abilityID.Length; j++ ){
					abiMstVal = Cserver.GetMasterAbility( param.abilityID[ j ] );
					if( abiMstVal != null ){
						_guiStatus.SetAbilityText( num, abiMstVal.name, abiMstVal.description );

						// ロードしてなかったらlistに加えロードする
						_loadId.ability[ num ] = (int)abiMstVal.resourceId[ 0 ];
						if( !_loadFileList.Contains( (int)abiMstVal.resourceId[ 0 ] ) ){
							_loadFileList.Add( (int)abiMstVal.resourceId[ 0 ] );
							CresourceManager.Instance.Load( (int)abiMstVal.resourceId[ 0 ], true, true );
						}
						num++;
					}
				}
			}
		}
		// Clears the picture and name first so the previous character does not stay on screen,
		// then sets the sprites already loaded; Run sets the rest as they finish.
		InitSprite();
		SetSprite();
	}

	/// <summary>
	/// Returns (+val) for a positive value, e.g. 15 gives (+15), and an empty string otherwise.
	/// </summary>
	private string AddValueText( int val )
	{
		string		text = string.Empty;
		if( val > 0 ){
			text = text + "(+" + val.ToString() + ")";
		}
		return text;
	}

	/// <summary>
	/// Puts the text on the detail page and sets _prof from whether that text is non-empty, which
	/// decides where the change button leads from profile.
	/// </summary>
	private void SetDetailText()
	{
		string	detailText = string.Empty;

		if( !string.IsNullOrEmpty( detailText ) ){
			_prof = true;
		} else {
			_prof = false;
		}

		_guiDetail.SetText( detailText );

	}

	private void InitSprite()
	{
		_guiChara.SetCharaTex( null );
		_guiName.SetNameTex( null );
	}
	/// <summary>
	/// Each call sets the sprite of every resource that has finished loading. _loadEnd becomes true
	/// only when the name, the status picture and every ability icon were all ready in the same
	/// pass.
	/// </summary>
	private void SetSprite()
	{
		bool		allLoaded = true;
		Sprite		tex = null;

		if( CresourceManager.Instance.IsEnd( _loadId.status, false ) ){
			tex = CresourceManager.Instance.GetAsset( _loadId.status ) as Sprite;
			_guiChara.SetCharaTex( tex );
		} else {
			allLoaded = false;
		}
		if( CresourceManager.Instance.IsEnd( _loadId.name, false ) ){
			tex = CresourceManager.Instance.GetAsset( _loadId.name ) as Sprite;
			_guiName.SetNameTex( tex );
		} else {
			allLoaded = false;
		}

		for( int i = 0; i < _loadId.ability.Length; i++ ){
			if( CresourceManager.Instance.IsEnd( _loadId.ability[ i ], false ) ){
				tex = CresourceManager.Instance.GetAsset( _loadId.ability[ i ] ) as Sprite;
				_guiStatus.SetAbilityIcon( i, tex );
			} else {
				allLoaded = false;
			}
		}

		_loadEnd = allLoaded;
	}

	/// <summary>
	/// Icon i goes to element slot i of the status GUI, matching the master list order; rows
	/// without a resource ID are skipped and do not hold back _elementEnd.
	/// </summary>
	private void SetElement()
	{
		bool		allLoaded = true;
		Sprite		tex = null;

		for( int i = 0; i < _eleList.Count; i++ ){
			if( _eleList[ i ].resourceId != null && 
				_eleList[ i ].resourceId.Length > 0 ){
				if( CresourceManager.Instance.IsEnd( (int)_eleList[ i ].resourceId[ 0 ], false ) ){
					tex = CresourceManager.Instance.GetAsset(  (int)_eleList[ i ].resourceId[ 0 ] ) as Sprite;
					_guiStatus.SetElementTex( i, tex );
				} else {
					allLoaded = false;
				}
			}
		}

		_elementEnd = allLoaded;
	}

	/// <summary>変更ボタンを有効にする</summary>
	/// <remarks></remarks>
	public void ChangeBtnEnable( bool enable = true )
	{
		_changeBtnF = enable;
	}
}
