/// <summary>
/// Keeps the versions of the downloaded movies (.ssm) on the device (version files .ssmv in the cache folder).
/// </summary>
public class CmovieDownloader : CcacheVersionData
{
	private static CmovieDownloader	_instance = null;

	private CmovieDownloader() : base( ".ssmv" ){ }

	/// <summary>
	/// The manager, made on first use.
	/// </summary>
	public static CmovieDownloader Instance
	{
		get {
			if( _instance == null ){
				_instance = new CmovieDownloader();
			}
			return _instance;
		}
	}
}
