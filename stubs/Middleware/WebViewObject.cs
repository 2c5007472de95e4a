// Stand-in for the web-view plugin (WebViewObject of unity-webview, an outside plugin, not
// rebuilt): it draws no page; loading a page prints its URL.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private bool _visible;

	public void Init( Action<string> cb = null ){ }
	public void LoadURL( string url ){ Console.WriteLine( "WebView: " + url ); }
	public void SetVisibility( bool v ){ _visible = v; }
}
