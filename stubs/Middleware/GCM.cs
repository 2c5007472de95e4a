// Stand-in for the Android push plugin (GCM registration, an outside plugin, not rebuilt): it
// reaches no push service. Register logs the sender id and answers at once with a made-up device
// token.
using System;
using UnityEngine;

public static class GCM
{
	public static void Register( string senderId, Action<string> onRegistered, Action<string> onError )
	{
		string token = "standin-device-token-" + Guid.NewGuid().ToString( "N" ).Substring( 0, 12 );
		Debug.Log( "GCM: register " + senderId + " -> " + token );
		onRegistered( token );
	}
}
