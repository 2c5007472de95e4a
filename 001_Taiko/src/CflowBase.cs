using mt.ui;
using UnityEngine;

/// <summary>
/// A flow: one screen of the game, loaded by the flow manager from its prefab. Its lifecycle:
/// Init on creation (where the flow attaches itself to _flowMgr); then, _requestServerLoopNum
/// times, RequestServer with the number in _requestServerIdx, and SettingServerInfo once the
/// server has answered it; then LoadFile, and Begin once the files have loaded; then Run each
/// frame, and LateRun and CalcGui after it. EndProc(next, …) asks the manager for the next flow;
/// if it can be loaded, the flow keeps running through the wait and the fade out, then
/// EndFlowProc is called, then IsEndFlow each frame until it answers true, then UnloadFile and
/// Term (where the flow detaches itself), and the manager loads the next flow.
/// The main menu's frame is hidden when a flow starts; SetMainMenuInput shows it. The base also
/// takes the frame's back button: while it is not locked (SetBaseBackLock), a push goes back to
/// the previous flow.
/// </summary>
public class CflowBase : CsequenceBase
{
	/// <summary>
	/// The button id of a dialog's "no" answer.
	/// </summary>
	protected const int				CDLG_NO = (int)CguiGaBtnDlg.eBtnType.no;

	private enum ePhase
	{
		request,
		load,
		run,
		end,
		endFlow,
		term,
	}

	/// <summary>
	/// The flow manager.
	/// </summary>
	protected CflowManager			_flowMgr = null;

	/// <summary>
	/// The shop, which opens over any flow (null until the boot has made it). It takes the input
	/// gates of the main menu and of scrolling that the flow hands out.
	/// </summary>
	protected CpurchaseView			_shopMgr = null;

	/// <summary>
	/// The covers that open over this flow.
	/// </summary>
	[SerializeField]
	protected CcoverBase[]			_coverBase = null;

	/// <summary>
	/// How many times RequestServer is called before LoadFile.
	/// </summary>
	protected int					_requestServerLoopNum = 1;

	/// <summary>
	/// The number of the RequestServer call (and of its SettingServerInfo).
	/// </summary>
	protected int					_requestServerIdx = 0;

	/// <summary>
	/// Lets EndProc load this same flow again.
	/// </summary>
	protected bool					_forcinFlowNext = false;

	private ePhase					_phase = ePhase.request;
	private bool					_begun = false;
	private bool					_requested = false;
	private eFlowList				_nextFlowNo = eFlowList.non;
	private float					_endWait = 0f;
	private float					_endFade = 0f;
	private float					_endTime = 0f;
	private bool					_fadeOut = false;
	private bool					_baseBackLock = false;
	private CmtUIEventSystem		_input = null;
	private CmtUIEventSystem		_scrollInput = null;
	private CmtUIEventSystem		_mainMenuInput = null;
	private Cserver.eTelopDisplayID	_telopID = 0;

	/// <summary>
	/// The tutorial step while the new player's tutorial runs, 0 when it does not. The tutorial
	/// is started from the home screen, which is not part of this build, so here it stays 0.
	/// </summary>
	private static long				_tutorialStep = 0;
	private static CtutorialCtrl.eCommand	_tutorialCommand;
	private static Vector3[]		_tutorialCharaPos = new Vector3[ 0 ];

	/// <summary>
	/// The flow asked for by EndProc, or non.
	/// </summary>
	protected eFlowList NextFlowNo
	{
		get { return _nextFlowNo; }
	}

	//--------------------------------------------------------------------------
	// Hooks
	//--------------------------------------------------------------------------

	/// <summary>
	/// Sends the request of number _requestServerIdx.
	/// </summary>
	protected virtual void RequestServer()
	{
	}

	/// <summary>
	/// Takes up the answer to the request of number _requestServerIdx.
	/// </summary>
	protected virtual void SettingServerInfo()
	{
	}

	/// <summary>
	/// Once, when the end begins (after the fade out).
	/// </summary>
	protected virtual void EndFlowProc()
	{
	}

	/// <summary>
	/// Whether the end has finished, asked each frame after EndFlowProc.
	/// </summary>
	protected virtual bool IsEndFlow()
	{
		return true;
	}

	//--------------------------------------------------------------------------
	// The flow
	//--------------------------------------------------------------------------

	/// <summary>
	/// Asks for the next flow: after wait seconds the screen fades out over fade seconds and the
	/// flow ends. With inputLock, the flow's input gates are shut at once. A flow that cannot be
	/// loaded is refused, and this flow runs on.
	/// </summary>
	protected void EndProc( eFlowList next, float wait = 0f, float fade = 0.25f, bool inputLock = false )
	{
		if( _phase >= ePhase.end ){
			return;
		}
		if( !_flowMgr.RequestNext( next, _forcinFlowNext ) ){
			return;
		}
		StartEnd( next, wait, fade, inputLock );
	}

	/// <summary>
	/// Begins the end towards the next flow that the manager has taken.
	/// </summary>
	public void StartEnd( eFlowList next, float wait, float fade, bool inputLock )
	{
		Log( "EndProc " + next );
		_nextFlowNo = next;
		_endWait = wait;
		_endFade = fade;
		_endTime = 0f;
		_fadeOut = false;
		if( inputLock ){
			CmtUIEventSystem[] input = { _input, _scrollInput, _mainMenuInput };
			for( int i=0; i<input.Length; i++ ){
				if( input[ i ] != null ){
					input[ i ].Enabled = false;
				}
			}
		}
		_phase = ePhase.end;
	}

	/// <summary>
	/// Marks this flow as the one that the coming detour starts from (GetExceptionPrevFlow), or
	/// clears the mark.
	/// </summary>
	protected void SetExceptionFlow( bool exception )
	{
		_flowMgr.SetExceptionFlow( exception );
	}

	//--------------------------------------------------------------------------
	// Input
	//--------------------------------------------------------------------------

	/// <summary>
	/// Hands the flow's input gate to its dialogs and its covers.
	/// </summary>
	protected void SetInput( CmtUIEventSystem input )
	{
		_input = input;
		SetDialogInput( input );
		for( int i=0; _coverBase != null && i<_coverBase.Length; i++ ){
			_coverBase[ i ].SetGuiInput( input );
			_coverBase[ i ].SetDialogInput( input );
		}
	}

	/// <summary>
	/// Hands the input gate of scrolling to the dialogs' texts and the covers.
	/// </summary>
	protected void SetScrollInput( CmtUIEventSystem input )
	{
		_scrollInput = input;
		SetDialogScrollInput( input );
		if( _shopMgr != null ){
			_shopMgr.SetScrollEventSystem( input );
		}
		for( int i=0; _coverBase != null && i<_coverBase.Length; i++ ){
			_coverBase[ i ].SetScrollInput( input );
			_coverBase[ i ].SetDialogScrollInput( input );
		}
	}

	/// <summary>
	/// Shows the main menu's frame (its menu and back button) with the input gate given.
	/// </summary>
	protected void SetMainMenuInput( CmtUIEventSystem input )
	{
		_mainMenuInput = input;
		if( _shopMgr != null ){
			_shopMgr.SetEventSystem( input );
		}
		CstateManager menu = CmainMenu.Instance.GetStateMgr();
		for( int i=0; menu.GetGui( i ) != null; i++ ){
			menu.SetGuiInput( i, input );
		}
		menu.SetState( (int)CmainMenu.eState.menu );
	}

	//--------------------------------------------------------------------------
	// Screen
	//--------------------------------------------------------------------------

	/// <summary>
	/// Clears the screen over time seconds.
	/// </summary>
	protected void FadeIn( float time = 0.25f )
	{
		_flowMgr.FadeIn( time );
	}

	/// <summary>
	/// Names the screen whose telops the main menu shows. The telop list answers of this build
	/// carry no telops, so the name is only kept.
	/// </summary>
	protected void SetTelopID( Cserver.eTelopDisplayID telopID )
	{
		_telopID = telopID;
	}

	/// <summary>
	/// Locks the base's handling of the back button, so that the flow reads GetPushBackBtn itself.
	/// </summary>
	protected void SetBaseBackLock( bool lockBack )
	{
		_baseBackLock = lockBack;
	}

	/// <summary>
	/// 0 on the frame on which the main menu's back button is pushed, otherwise -1.
	/// </summary>
	protected int GetPushBackBtn()
	{
		CbuttonCtrl back = CmainMenu.Instance.GetStateMgr().GetGui( (int)CmainMenu.eState.back ).GetButtonCtrl();
		return back != null && back.IsPush() ? 0 : -1;
	}

	/// <summary>
	/// Shows the main menu's cover with the texture that names this screen.
	/// </summary>
	protected void SetContainTexture( CguiCoCont.eTexture texture )
	{
		CstateManager menu = CmainMenu.Instance.GetStateMgr();
		(menu.GetGui( (int)CmainMenu.eState.cover ) as CguiCoCont).SetTexture( texture );
		menu.SetDraw( (int)CmainMenu.eState.cover, true, 0f, false );
	}

	/// <summary>
	/// Shows or hides the mark on a button of the main menu.
	/// </summary>
	protected void SetMenuBtnUpdate( CguiHoDspMenuBtn.eBtnIdx btnIdx, bool mark )
	{
		CguiHoDspMenuBtn btn = CmainMenu.Instance.GetStateMgr().GetGui( (int)CmainMenu.eState.menu ) as CguiHoDspMenuBtn;
		btn.SetMark( btnIdx, mark );
	}

	/// <summary>
	/// Sets the draw layer of the flow's dialogs.
	/// </summary>
	protected void SetMasterLayer( short layer )
	{
		SetDialogLayer( layer );
	}

	//--------------------------------------------------------------------------
	// Tutorial
	//--------------------------------------------------------------------------

	/// <summary>
	/// Whether the new player's tutorial runs.
	/// </summary>
	protected bool IsTutorial()
	{
		return _tutorialStep != 0;
	}

	/// <summary>
	/// Whether the status screens are closed to the player: while the tutorial runs.
	/// </summary>
	protected bool IsNotStatusTutorial()
	{
		return IsTutorial();
	}

	/// <summary>
	/// Whether the deck list is held still: while the tutorial runs.
	/// </summary>
	protected bool IsTutorialLockDeckScroll()
	{
		return IsTutorial();
	}

	/// <summary>
	/// Whether only the first gate is open to the player: while the tutorial runs.
	/// </summary>
	protected bool IsOnlyFirstGate()
	{
		return IsTutorial();
	}

	/// <summary>
	/// Tells the running tutorial that a step it waits for has happened.
	/// </summary>
	protected void SetTutorialCommand( CtutorialCtrl.eCommand command, bool done, float delay )
	{
		if( IsTutorial() && done ){
			_tutorialCommand = command;
		}
	}

	/// <summary>
	/// Saves the running tutorial's step with the player.
	/// </summary>
	protected void StartTutorialSave( bool save )
	{
		if( IsTutorial() && save ){
			CuserStatus.GetUserData().tutorialID = _tutorialStep;
		}
	}

	/// <summary>
	/// Sets where the tutorial's pointer of a number stands.
	/// </summary>
	protected void SetTutorialCharaPosition( int charaNo, Vector3 position )
	{
		if( !IsTutorial() ){
			return;
		}
		if( charaNo >= _tutorialCharaPos.Length ){
			System.Array.Resize( ref _tutorialCharaPos, charaNo + 1 );
		}
		_tutorialCharaPos[ charaNo ] = position;
	}

	//--------------------------------------------------------------------------
	// The player loop
	//--------------------------------------------------------------------------

	private void Awake()
	{
		_flowMgr = CflowManager.Instance;
		_shopMgr = CpurchaseView.Instance;
		CmainMenu.Instance.GetStateMgr().SetState( -1 );
		Log( "Init" );
		Init();
	}

	private void Update()
	{
		if( _phase == ePhase.request ){
			UpdateRequest();
		}
		if( _phase == ePhase.load && CresourceManager.Instance.IsEnd( false ) ){
			_phase = ePhase.run;
			_begun = true;
			Log( "Begin" );
			Begin();
		}
		if( _begun && (_phase == ePhase.run || _phase == ePhase.end) ){
			UpdateDialog();
			if( !_baseBackLock && _phase == ePhase.run && GetPushBackBtn() != -1 ){
				EndProc( _flowMgr.GetPrev(), 0f, 0.25f, true );
			}
			Run();
		}
		if( _phase == ePhase.end ){
			UpdateEnd();
		}
		if( _phase == ePhase.endFlow && IsEndFlow() ){
			_phase = ePhase.term;
			Log( "UnloadFile" );
			UnloadFile();
			Log( "Term" );
			Term();
			_flowMgr.EndFlow( this );
		}
	}

	private void LateUpdate()
	{
		if( _begun && (_phase == ePhase.run || _phase == ePhase.end) ){
			LateRun();
			CalcGui();
		}
	}

	/// <summary>
	/// The server requests, one after another, then LoadFile.
	/// </summary>
	private void UpdateRequest()
	{
		while( _requestServerIdx < _requestServerLoopNum ){
			if( !_requested ){
				Log( "RequestServer " + _requestServerIdx );
				RequestServer();
				_requested = true;
			}
			if( !IsEndServer() ){
				return;
			}
			SettingServerInfo();
			_requested = false;
			_requestServerIdx++;
		}
		_phase = ePhase.load;
		Log( "LoadFile" );
		LoadFile();
	}

	/// <summary>
	/// The wait and the fade out, then EndFlowProc.
	/// </summary>
	private void UpdateEnd()
	{
		_endTime += Ctime.GetUpdate();
		if( _endTime < _endWait ){
			return;
		}
		if( !_fadeOut ){
			_fadeOut = true;
			_flowMgr.FadeOut( _endFade );
		}
		if( !_flowMgr.IsEndFadeOut() ){
			return;
		}
		_phase = ePhase.endFlow;
		Log( "EndFlowProc" );
		EndFlowProc();
	}

	private void Log( string step )
	{
		Debug.Log( GetType().Name + ": " + step );
	}
}
