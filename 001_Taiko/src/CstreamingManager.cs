using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the versions of the streamed files on the device (the .DAT files of the cache folder): each has a
/// version file beside it (.DATV) that holds its version number.
/// </summary>
public class CstreamingManager
{
	private const string			cVersionExtension = ".DATV";

	private static CstreamingManager	_instance = null;
	private Dictionary<string, int>	_version = new Dictionary<string, int>();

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

	/// <summary>
	/// Reads the version files on the device again, from the whole cache folder; a file whose
	/// version cannot be read, or that has none, counts as not downloaded.
	/// </summary>
	public void LoadVersionData()
	{
		_version.Clear();
		string folder = Cpath.GetPath( ePath.cache );
		if( !Directory.Exists( folder ) ){
			return;
		}
		foreach( string file in Directory.GetFiles( folder, "*" + cVersionExtension, SearchOption.AllDirectories ) ){
			int version;
			if( Path.GetExtension( file ) == cVersionExtension && int.TryParse( File.ReadAllText( file ).Trim(), out version ) ){
				_version[ Path.GetFileNameWithoutExtension( file ) ] = version;
			}
		}
	}
}
