/*
 * Runs the screen where the player enters an email ID, a password and its confirmation through the
 * on-screen keyboard, checks them, and sends them to the server as the device-change password. Run
 * is a state machine: start waits for a field button or the submit press, and the input states
 * read the keyboard result back into the field. connect waits for the server, and dlg_one shows a
 * one-button dialog that returns to start. Init attaches the flow under the title entry and Term
 * detaches it.
 */
using UnityEngine;

public class CcodePublish : CflowBase
{
	private const int cPASS_MAX = 10;

	private enum eDlg
	{
		codeEnd,
		codepwerror,
		codeIDerror,
		codecheckpwerror,
		statusCode,
	}
	private enum eGui
	{
		waku,
		
		num
	}
	private enum eInput
	{
		input,
		scroll,
	}
	private enum eState
	{
		non = -1,
		start,
		input_id,
		input_pw,
		input_checkpw,
		connect,
		
		dlg_one,
		
		end,
	}
	private enum eStateType
	{
		main,
	}

	private eState	_state;
	private float	_time;
	private string _prevPass;

	string			_pass;
	string			_id;
	string			_checkpw;

	eFlowList           _nextFlow;

	/// <summary>
	/// Input systems indexed by eInput: input for the form and scroll for scroll views.
	/// </summary>
	[SerializeField] private mt.ui.CmtUIEventSystem[]	_input;

	private void SetState( eState state )
	{
		_state		= state;
		_time		= 0.0f;
	}

	private void Setting()
	{
		CguiTfSetCode  objTxt = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.waku ) as CguiTfSetCode;

		SetInput( _input[ (int)eInput.input ] );
		SetScrollInput( _input[ (int)eInput.scroll ] );
		_stateMgr[ (int)eStateType.main ].SetGuiInput( (int)eGui.waku, _input[ (int)eInput.input ] );
		_stateMgr[ (int)eStateType.main ].SetState( (int)eStateType.main, false );

		FadeIn( 0.25f );

		SetState( eState.start );

		// The ID starts as the stored email and both password fields start empty; all three are
		// pushed to the form so it shows these values.
		_pass	  = string.Empty;
		
		_id		= LorvariaWebManager.Instance.GetUserEmail();
		_checkpw	= string.Empty;
		
		objTxt.GetTfPub().SetCautionText( 12 )	;
		
		objTxt.GetTfPub().SetID( _id );
		objTxt.GetTfPub().SetPW( _pass );
		objTxt.GetTfPub().SetCheckPW( _checkpw );
		
		SetTelopID( Cserver.eTelopDisplayID.codePublish );
	}

	protected override void Init()
	{
		_flowMgr.AttachFlow( eFlowList.title, this );

		_state	= eState.non;
		_time	= 0.0f;

	}

	protected override void Term()
	{
		_flowMgr.DetachFlow( eFlowList.title, false );
	}

	protected override void RequestServer()
	{
		Cserver.RequestPublicUserId();
	}

	protected override void LoadFile()
	{
	}

	protected override void Begin()
	{
		Setting();
	}

	protected override void Run()
	{
		CguiTfSetCode	objTxt = _stateMgr[ (int)eStateType.main ].GetGui( (int)eGui.waku ) as CguiTfSetCode;

		float upTime = Ctime.GetUpdate();

		switch( _state ){
		case eState.start:
			int btn = objTxt.GetTfPub().GetMenuCtrl().GetPushBtn();
			switch( btn  ){
			case 0:
				// The ID field opens the keyboard only when no email is stored; otherwise the
				// stored email stays fixed.
				if( LorvariaWebManager.Instance.GetUserEmail().Length <= 0){
					Ckeyboard.Instance.Open( _id, string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, false );
					SetState( eState.input_id );
				}
				break;

			case 1:
					Ckeyboard.Instance.Open( _pass, string.Empty, TouchScreenKeyboardType.NamePhonePad, false, false, false );
					SetState( eState.input_pw );
				break;

			case 2:
					Ckeyboard.Instance.Open( _checkpw, string.Empty, TouchScreenKeyboardType.NamePhonePad, false, false, false );
					SetState( eState.input_checkpw );
				break;
			}

			// Submit is read only when no field button was pressed this frame. Checks run in
			// order: email format, then matching passwords, then password length; the first
			// failure shows its dialog, and only when all pass is the request sent.
			if( btn == -1 && objTxt.GetCodePush() ){

				if(!checkemail(_id)){
					DialogSetting( eDlg.codeIDerror 	);
					StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
					SetState( eState.dlg_one );
				}else if(_checkpw != _pass ){
					DialogSetting( eDlg.codecheckpwerror	);
					StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
					SetState( eState.dlg_one );
				}else if(!checkepassword( _pass  	)){
					DialogSetting( eDlg.codepwerror	);
					StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
					SetState( eState.dlg_one );
				}else{
					Cserver.RequestUpdateDeviceChangePassword( _pass, _id );
					SetState( eState.connect );
				}
			}
			break;

		case eState.input_pw:
			// A cancelled keyboard stores nothing and returns to start.
			if( Ckeyboard.Instance.IsEnd() && !Ckeyboard.Instance.IsCancel() ){
				string sinput = Ckeyboard.Instance.InputText ;
				// The password is cut to 20 characters, while the ID below allows 40.
				if( sinput.Length > 20 ){
					sinput = sinput.Substring( 0, 20 );
				}
				_pass = sinput;

				objTxt.GetTfPub().SetPW( _pass );
				SetState( eState.start );
				
			}else if( Ckeyboard.Instance.IsCancel() ){
				SetState( eState.start );
			}
			break;
		case eState.input_id:
			
			if( Ckeyboard.Instance.IsEnd() && !Ckeyboard.Instance.IsCancel() ){
				string sinput = Ckeyboard.Instance.InputText;
				if( sinput.Length > 40 ){
					sinput = sinput.Substring( 0, 40 );
				}
				_id = sinput;
				
				objTxt.GetTfPub().SetID( _id );
				SetState( eState.start );
				
			}else if( Ckeyboard.Instance.IsCancel() ){
				SetState( eState.start );
			}
			break;
			
		case eState.input_checkpw:
			if( Ckeyboard.Instance.IsEnd() && !Ckeyboard.Instance.IsCancel() ){
				string sinput = Ckeyboard.Instance.InputText;
				if( sinput.Length > 20 ){
					sinput = sinput.Substring( 0, 20 );
				}
				_checkpw = sinput;

				objTxt.GetTfPub().SetCheckPW( _checkpw );
				// The confirmation is compared right after entry, so a mismatch shows its dialog
				// before any submit.
				if( _pass == _checkpw ){
						SetState( eState.start );
				}else{
					DialogSetting( eDlg.codecheckpwerror	);
					StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
					SetState( eState.dlg_one );
				}
				
			}else if( Ckeyboard.Instance.IsCancel() ){
				SetState( eState.start );
			}
			break;
			
		case eState.connect:
			
			if( IsEndServer() ){
				// Status code "0" shows the completion dialog and any other code shows the status
				// dialog; a failed request returns to start without a dialog.
				if( Cserver.IsSuccess ){
					switch( Cserver.authResponse.statusCode ){
					case "0":
						DialogSetting( eDlg.codeEnd  );
						StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
						SetState( eState.dlg_one );
						break;
					default://案内してスタートにもどる
						DialogSetting( eDlg.statusCode  );
						StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
						SetState( eState.dlg_one );
						break;
					}

				} else {
					SetState( eState.start );
				}
			}
			break;

		case eState.dlg_one:
			// Any button on the shown dialog returns to start.
			int sel = GetDlgPushBtn( GetDispDialogIdx() );
			if( sel != -1 ){
				SetState(  eState.start );
			}
			break;

		case eState.end:
			break;
		}
		_time += upTime;
	}

	protected override void CalcGui()
	{
	}

	//ダイアログの設定必要なだけ刻んで行ってください
	private void DialogSetting( eDlg dlg )
	{
		string txt = string.Empty;

		// Clears earlier dialog info so only the dialog requested here is shown; each dialog has a
		// single close button with index 0.
		ClearDialogInfo();
		switch( dlg ){
		case eDlg.codeEnd:
			txt =        Cserver.GetMasterTextText( 415 )	;
			RequestDialog( CguiCoDlgConv.eTitle.confirm, txt, 
			               new sDlgConvBtnInfo[]{ new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.close,
							CguiGaBtnDlg.eTexture.pink,
							true 
							) } );

			break;
		case eDlg.codepwerror: //まちがいてもっかい入れ直してくださいpw
            txt = "請使用6-8位大小寫英文+數字做為密碼";
			RequestDialog( CguiCoDlgConv.eTitle.confirm, txt, new sDlgConvBtnInfo[]{ new sDlgConvBtnInfo( 0, 	CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true ) } );
			break;
		case eDlg.codeIDerror: //まちがいてもっかい入れ直してくださいid
            txt = "請輸入有效的電子信箱";
			RequestDialog( CguiCoDlgConv.eTitle.confirm, txt, new sDlgConvBtnInfo[]{ new sDlgConvBtnInfo( 0,  	CguiGaBtnDlg.eTexture.close,  CguiGaBtnDlg.eTexture.pink, true ) } );
			break;
		case eDlg.codecheckpwerror: //もういちどいれおしてくださいcheckPW
			txt = "兩次輸入密碼不符，請重新確認。";
			RequestDialog( CguiCoDlgConv.eTitle.confirm, txt, new sDlgConvBtnInfo[]{ new sDlgConvBtnInfo( 0,   	CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true ) } );
			break;
		case eDlg.statusCode: //ステータスが違う
            txt = "電子信箱己被使用";
			RequestDialog( CguiCoDlgConv.eTitle.confirm, txt, new sDlgConvBtnInfo[]{ new sDlgConvBtnInfo( 0,   CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true ) } );
			break;
		}
	}
	private bool checkemail(string mail ){
		if( string.IsNullOrEmpty( mail ) ){
			return false;
		}
		if( !mail.Contains("@")){
			return false;
		}
		if( !mail.Contains(".")){
			return false;
		}
		return true;
		
	} 
	
	/// <summary>
	/// Accepts 6 to 8 characters of any kind, so abcdef passes and abcdefghi fails; null or empty
	/// fails.
	/// </summary>
	private bool checkepassword(string password ){
		if( string.IsNullOrEmpty( password ) ){
			return false;
		}
		if(password.Length >8 || password.Length <6 ){
			return false;
		}
		return true;
	}
}
