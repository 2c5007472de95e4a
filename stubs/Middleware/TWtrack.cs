// Stand-in for the TWtrack tracking SDK (an outside tracker, not rebuilt): each event is logged.
using UnityEngine;

public static class TWtrack
{
	public static void start(){ Debug.Log( "TWtrack: start" ); }
	public static void sendActivatedAPPEvent( string publicUserId ){ Debug.Log( "TWtrack: activated " + publicUserId ); }
	public static void sendmailEvent( string publicUserId ){ Debug.Log( "TWtrack: mail " + publicUserId ); }
	public static void sendPayment( string item, double price, string publicUserId, string currency ){ Debug.Log( "TWtrack: payment " + item + " " + price + " " + currency + " " + publicUserId ); }
	public static void workevent( int workId, string publicUserId ){ Debug.Log( "TWtrack: work " + workId + " " + publicUserId ); }
}
