// Stand-in for the game's wrapper of the Adjust attribution tracker (an outside SDK, not rebuilt):
// each event it would send is logged.
using UnityEngine;

public class CadjustManager
{
	private static readonly CadjustManager _instance = new CadjustManager();

	public static CadjustManager Instance { get { return _instance; } }

	public void ReachPurchasePage(){ Debug.Log( "Adjust: reached the purchase page" ); }
	public void SendToken( string token ){ Debug.Log( "Adjust: event " + token ); }
	public void SendToken( string token, double price ){ Debug.Log( "Adjust: event " + token + " revenue " + price ); }
}
