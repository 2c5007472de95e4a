using elrinex.entity;
using mt.ui;
using UnityEngine;

/// <summary>
/// The web page cover: it shows the page of the URL master row that SetUrlId names in the web
/// view, with its close button (GUI 0 of its state manager) over it, until the close button or
/// the back key is pressed.
/// </summary>
public class CwebViewManager : CcoverBase
{
	private enum eGui
	{
		close,
	}

	private WebViewObject			_webView = null;
	private int						_urlId = 0;
	private CmtUIEventSystem		_scroll = null;
	private bool					_scrollEnabled = true;

	/// <summary>
	/// Names the URL master row of the page that Open shows.
	/// </summary>
	public void SetUrlId( int urlId )
	{
		_urlId = urlId;
	}

	/// <summary>
	/// Makes the web view, once, and keeps it hidden until Open.
	/// </summary>
	public void Ready()
	{
		if( _webView == null ){
			_webView = gameObject.AddComponent<WebViewObject>();
			_webView.Init();
		}
		_webView.SetVisibility( false );
	}

	/// <summary>
	/// Shows the page, with the close button. While it is shown, the scroll gate given is shut, so
	/// that nothing under the page scrolls with it.
	/// </summary>
	public override void Open()
	{
		Ready();
		UrlMasterData url = Cserver.GetMasterURL( _urlId );
		if( url == null || string.IsNullOrEmpty( url.path ) ){
			Debug.LogWarning( "CwebViewManager: URL " + _urlId + " has no page" );
		}else{
			_webView.LoadURL( LorvariaHttp.GetWebViewUrl() + "/" + url.path );
			_webView.SetVisibility( true );
		}
		if( _scroll != null ){
			_scrollEnabled = _scroll.Enabled;
			_scroll.Enabled = false;
		}
		base.Open();
	}

	/// <summary>
	/// Hides the page and the close button, and opens the scroll gate again as it was.
	/// </summary>
	public override void Close()
	{
		if( _webView != null ){
			_webView.SetVisibility( false );
		}
		if( _scroll != null ){
			_scroll.Enabled = _scrollEnabled;
		}
		base.Close();
	}

	/// <summary>
	/// Takes the scroll gate that the page shuts while it is shown.
	/// </summary>
	public override void SetScrollInput( CmtUIEventSystem input )
	{
		_scroll = input;
	}

	/// <summary>
	/// The close button or the back key closes the page.
	/// </summary>
	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.close ) ){
			return;
		}
		CbuttonCtrl close = _stateMgr[ 0 ].GetGui( (int)eGui.close ).GetButtonCtrl();
		if( close.IsPush() || Input.GetKeyDown( KeyCode.Escape ) ){
			Close();
		}
	}
}
