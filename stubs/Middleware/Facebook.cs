// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB, an outside SDK, not rebuilt): it
// talks to no one. Init completes at once and calls its callback; each app event is logged.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init( InitDelegate onInitComplete )
		{
			IsInitialized = true;
			Debug.Log( "FB: Init" );
			if( onInitComplete != null ) onInitComplete();
		}

		public static void LogAppEvent( string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null )
		{
			string text = "FB: LogAppEvent " + logEvent;
			if( parameters != null ){
				foreach( KeyValuePair<string, object> p in parameters ) text += " " + p.Key + "=" + p.Value;
			}
			Debug.Log( text );
		}
	}
}
