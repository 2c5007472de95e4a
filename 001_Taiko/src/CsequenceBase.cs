using System.Collections.Generic;
using mt.ui;
using UnityEngine;

/// <summary>
/// What flows (CflowBase) and covers (CcoverBase) share: the lifecycle hooks, their GUIs by state
/// (_stateMgr), the common dialogs by number and the server helpers.
/// A dialog number names one of the CguiCoDlgConv in _dlgConv. RequestDialog queues what it shows;
/// StartDialog opens it on the first, and a pushed button (or NextDialog) moves on to the next or,
/// after the last, closes it. The id of the pushed button is answered by GetDlgPushBtn from then
/// until the dialog has closed.
/// </summary>
public class CsequenceBase : MonoBehaviour
{
	/// <summary>
	/// A dialog button: the id that GetDlgPushBtn answers when it is pushed, its word, its plate,
	/// and whether it takes touches.
	/// </summary>
	public struct sDlgConvBtnInfo
	{
		public int						id;
		public CguiGaBtnDlg.eTexture	moji;
		public CguiGaBtnDlg.eTexture	button;
		public bool						enable;

		public sDlgConvBtnInfo( int id, CguiGaBtnDlg.eTexture moji, CguiGaBtnDlg.eTexture button, bool enable = true )
		{
			this.id = id;
			this.moji = moji;
			this.button = button;
			this.enable = enable;
		}
	}

	/// <summary>
	/// An item that a dialog shows on one of its icons: the icon's type, its sprite, the count and
	/// the master id.
	/// </summary>
	public struct sDlgConvItemInfo
	{
		public CguiCoIcnAll.eIconType	type;
		public Sprite					sprite;
		public int						num;
		public long						id;

		public sDlgConvItemInfo( CguiCoIcnAll.eIconType type, Sprite sprite, int num, long id )
		{
			this.type = type;
			this.sprite = sprite;
			this.num = num;
			this.id = id;
		}
	}

	/// <summary>
	/// One page of a dialog.
	/// </summary>
	private class sDlgInfo
	{
		public string				titleText;
		public CguiCoDlgConv.eTitle	title;
		public bool					titleIsText;
		public string				text;
		public sDlgConvBtnInfo[]	btn;
		public sDlgConvItemInfo[]	item;
	}

	private enum eDlgState
	{
		non,
		open,
		close,
	}

	/// <summary>
	/// A dialog number: its pages, the page shown, its state and the id of the button pushed.
	/// </summary>
	private class sDlg
	{
		public List<sDlgInfo>		info = new List<sDlgInfo>();
		public int					page;
		public eDlgState			state = eDlgState.non;
		public int					push = -1;
	}

	/// <summary>
	/// The GUIs, with the table of which of them each state draws.
	/// </summary>
	[SerializeField]
	protected CstateManager[]		_stateMgr = null;

	/// <summary>
	/// The common dialogs, by dialog number.
	/// </summary>
	[SerializeField]
	private CguiCoDlgConv[]			_dlgConv = null;

	private sDlg[]					_dlg = null;
	private int						_dispDlg = -1;

	/// <summary>
	/// The error code of the game server's answer when currency or items are short.
	/// </summary>
	private const string			cNotEnoughErrorCode = "1003";

	//--------------------------------------------------------------------------
	// Hooks
	//--------------------------------------------------------------------------

	/// <summary>
	/// On creation.
	/// </summary>
	protected virtual void Init()
	{
	}

	/// <summary>
	/// At the end, after UnloadFile.
	/// </summary>
	protected virtual void Term()
	{
	}

	/// <summary>
	/// Once, when the files are loaded, before the first Run.
	/// </summary>
	protected virtual void Begin()
	{
	}

	/// <summary>
	/// Each frame.
	/// </summary>
	protected virtual void Run()
	{
	}

	/// <summary>
	/// Each frame, after every Run.
	/// </summary>
	protected virtual void LateRun()
	{
	}

	/// <summary>
	/// Each frame after LateRun, for what the GUIs show.
	/// </summary>
	protected virtual void CalcGui()
	{
	}

	/// <summary>
	/// Starts loading the files that Begin needs.
	/// </summary>
	protected virtual void LoadFile()
	{
	}

	/// <summary>
	/// Lets go of the files loaded.
	/// </summary>
	protected virtual void UnloadFile()
	{
	}

	//--------------------------------------------------------------------------
	// Server
	//--------------------------------------------------------------------------

	/// <summary>
	/// Whether the last request to the server has been answered (or none was sent).
	/// </summary>
	protected bool IsEndServer()
	{
		return Cserver.IsEnd;
	}

	/// <summary>
	/// Whether the last request to the server succeeded.
	/// </summary>
	protected bool IsSuccessServer()
	{
		return Cserver.IsSuccess;
	}

	/// <summary>
	/// Whether the last answer said that currency or items are short.
	/// </summary>
	protected bool IsNotEnoughError()
	{
		return Cserver.ErrorCode == cNotEnoughErrorCode;
	}

	//--------------------------------------------------------------------------
	// Dialogs
	//--------------------------------------------------------------------------

	/// <summary>
	/// Empties the pages of a dialog.
	/// </summary>
	protected void ClearDialogInfo( int dlgNo = 0 )
	{
		sDlg dlg = GetDlg( dlgNo );
		if( dlg != null ){
			dlg.info.Clear();
		}
	}

	/// <summary>
	/// Adds a page to dialog 0: a title sprite, a text and the buttons.
	/// </summary>
	protected void RequestDialog( CguiCoDlgConv.eTitle title, string text, params sDlgConvBtnInfo[] btn )
	{
		AddDlgInfo( 0, null, title, text, btn, null );
	}

	/// <summary>
	/// Adds a page to dialog 0: a title text, a text and the buttons; with no button the page
	/// stays until NextDialog.
	/// </summary>
	protected void RequestDialog( string title, string text, params sDlgConvBtnInfo[] btn )
	{
		AddDlgInfo( 0, title, CguiCoDlgConv.eTitle.confirm, text, btn, null );
	}

	/// <summary>
	/// Adds a page to a dialog: a title sprite, a text, the buttons and the items on its icons.
	/// </summary>
	protected void RequestDialog( int dlgNo, CguiCoDlgConv.eTitle title, string text, sDlgConvBtnInfo[] btn, sDlgConvItemInfo[] item )
	{
		AddDlgInfo( dlgNo, null, title, text, btn, item );
	}

	/// <summary>
	/// Opens dialog 0 on its first page, with its touch layer at the given depth.
	/// </summary>
	protected void StartDialog( float touchLayerPos = CdefDialog.DEFAULT_TOUCH_LAYER_POS )
	{
		StartDialog( 0, touchLayerPos );
	}

	/// <summary>
	/// Opens a dialog on its first page, with its touch layer at the given depth.
	/// </summary>
	protected void StartDialog( int dlgNo, float touchLayerPos )
	{
		sDlg dlg = GetDlg( dlgNo );
		if( dlg == null || dlg.info.Count == 0 ){
			Debug.LogWarning( name + ": dialog " + dlgNo + " has nothing to show" );
			return;
		}
		CguiCoDlgConv gui = _dlgConv[ dlgNo ];
		Vector3 pos = gui.GetPosition();
		pos.z = touchLayerPos;
		gui.SetPosition( pos );
		dlg.page = 0;
		dlg.push = -1;
		dlg.state = eDlgState.open;
		ShowDlgInfo( gui, dlg.info[ 0 ] );
		gui.Open();
		_dispDlg = dlgNo;
	}

	/// <summary>
	/// Moves the dialog shown on to its next page or, after the last, closes it.
	/// </summary>
	protected void NextDialog()
	{
		NextDialog( _dispDlg );
	}

	/// <summary>
	/// The id of the button pushed on a dialog, from the push until the next dialog starts, so that
	/// it can still be read once the dialog has closed (CtrainingLimit waits for IsEndDialog); -1
	/// before.
	/// </summary>
	protected int GetDlgPushBtn( int dlgNo )
	{
		sDlg dlg = GetDlg( dlgNo );
		return dlg != null ? dlg.push : -1;
	}

	/// <summary>
	/// The number of the dialog shown (the last one started that has not closed), or -1.
	/// </summary>
	protected int GetDispDialogIdx()
	{
		return _dispDlg;
	}

	/// <summary>
	/// Whether every dialog has closed.
	/// </summary>
	protected bool IsEndDialog()
	{
		InitDlg();
		for( int i=0; i<_dlg.Length; i++ ){
			if( _dlg[ i ].state != eDlgState.non ){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Whether a dialog has closed; a number with no dialog has.
	/// </summary>
	protected bool IsEndDialog( int dlgNo )
	{
		sDlg dlg = GetDlg( dlgNo );
		return dlg == null || dlg.state == eDlgState.non;
	}

	/// <summary>
	/// Hands the dialogs' buttons the input gate.
	/// </summary>
	public void SetDialogInput( CmtUIEventSystem input )
	{
		for( int i=0; _dlgConv != null && i<_dlgConv.Length; i++ ){
			_dlgConv[ i ].SetEventSystem( input );
		}
	}

	/// <summary>
	/// Hands the pads that scroll the dialogs' texts the input gate.
	/// </summary>
	public void SetDialogScrollInput( CmtUIEventSystem input )
	{
		for( int i=0; _dlgConv != null && i<_dlgConv.Length; i++ ){
			_dlgConv[ i ].SetPadEventSystem( input );
		}
	}

	/// <summary>
	/// Puts the dialogs on a draw layer.
	/// </summary>
	protected void SetDialogLayer( short layer )
	{
		for( int i=0; _dlgConv != null && i<_dlgConv.Length; i++ ){
			_dlgConv[ i ].SetDepth( layer );
		}
	}

	/// <summary>
	/// Once a frame before Run: takes up a push on each open dialog, and finishes the dialogs
	/// that have closed.
	/// </summary>
	protected void UpdateDialog()
	{
		InitDlg();
		for( int i=0; i<_dlg.Length; i++ ){
			sDlg dlg = _dlg[ i ];
			if( dlg.state == eDlgState.close && _dlgConv[ i ].GetState() == eGuiState.non ){
				dlg.state = eDlgState.non;
				if( _dispDlg == i ){
					_dispDlg = -1;
				}
			}else if( dlg.state == eDlgState.open ){
				int push = _dlgConv[ i ].GetPushBtn();
				sDlgConvBtnInfo[] btn = dlg.info[ dlg.page ].btn;
				if( push != -1 && push < btn.Length ){
					dlg.push = btn[ push ].id;
					NextDialog( i );
				}
			}
		}
	}

	private void InitDlg()
	{
		if( _dlg != null ){
			return;
		}
		int dlgNum = _dlgConv != null ? _dlgConv.Length : 0;
		_dlg = new sDlg[ dlgNum ];
		for( int i=0; i<dlgNum; i++ ){
			_dlg[ i ] = new sDlg();
		}
	}

	private sDlg GetDlg( int dlgNo )
	{
		InitDlg();
		if( dlgNo < 0 || dlgNo >= _dlg.Length ){
			return null;
		}
		return _dlg[ dlgNo ];
	}

	private void AddDlgInfo( int dlgNo, string titleText, CguiCoDlgConv.eTitle title, string text, sDlgConvBtnInfo[] btn, sDlgConvItemInfo[] item )
	{
		sDlg dlg = GetDlg( dlgNo );
		if( dlg == null ){
			Debug.LogWarning( name + ": there is no dialog " + dlgNo );
			return;
		}
		sDlgInfo info = new sDlgInfo();
		info.titleText = titleText;
		info.titleIsText = titleText != null;
		info.title = title;
		info.text = text;
		info.btn = btn != null ? btn : new sDlgConvBtnInfo[ 0 ];
		info.item = item != null ? item : new sDlgConvItemInfo[ 0 ];
		dlg.info.Add( info );
	}

	private void NextDialog( int dlgNo )
	{
		sDlg dlg = GetDlg( dlgNo );
		if( dlg == null || dlg.state != eDlgState.open ){
			return;
		}
		dlg.page++;
		if( dlg.page < dlg.info.Count ){
			ShowDlgInfo( _dlgConv[ dlgNo ], dlg.info[ dlg.page ] );
		}else{
			dlg.state = eDlgState.close;
			_dlgConv[ dlgNo ].Close();
		}
	}

	/// <summary>
	/// Shows a page: the title, the text, the buttons and, on the dialog's icons, the items.
	/// </summary>
	private static void ShowDlgInfo( CguiCoDlgConv gui, sDlgInfo info )
	{
		if( info.titleIsText ){
			gui.SetTitle( info.titleText );
		}else{
			gui.SetTitle( info.title );
		}
		gui.SetText( info.text );
		gui.SetButtonNum( info.btn.Length );
		for( int i=0; i<info.btn.Length; i++ ){
			gui.ButtonSetting( i, info.btn[ i ].button, info.btn[ i ].moji, info.btn[ i ].enable );
		}
		CguiObject.sChild[] child = gui.ChildInfoArray;
		int itemNo = 0;
		for( int i=0; child != null && i<child.Length; i++ ){
			CguiCoIcnAll icon = child[ i ].gui as CguiCoIcnAll;
			if( icon == null ){
				continue;
			}
			if( itemNo < info.item.Length ){
				sDlgConvItemInfo item = info.item[ itemNo ];
				icon.SetIconType( item.type );
				icon.SetMainIcon( item.sprite, item.id );
				icon.SetItemNum( item.num );
				icon.Hide( false );
			}else{
				icon.Hide( true );
			}
			itemNo++;
		}
	}
}
