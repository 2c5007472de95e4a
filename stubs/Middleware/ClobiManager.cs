// Stand-in for the community-service wrapper (the service is not rebuilt): its one call is logged.
using UnityEngine;

public static class ClobiManager
{
	public static void officialCommunityHandler(){ Debug.Log( "ClobiManager: the community service is not part of this build" ); }
}
