/// <summary>
/// Keeps the versions of the streamed files (.DAT) on the device (version files .DATV in the cache folder).
/// </summary>
public class CstreamingManager : CcacheVersionData
{
	private static CstreamingManager	_instance = null;

	private CstreamingManager() : base( ".DATV" ){ }

	/// <summary>
	/// The manager, made on first use.
	/// </summary>
	public static CstreamingManager Instance
	{
		get {
			if( _instance == null ){
				_instance = new CstreamingManager();
			}
			return _instance;
		}
	}
}
