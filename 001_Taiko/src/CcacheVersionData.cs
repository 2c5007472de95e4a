using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the versions of downloaded files on the device: each file of the cache folder has a
/// version file beside it that holds its version number.
/// </summary>
public abstract class CcacheVersionData
{
	private readonly string			_versionExtension;
	private Dictionary<string, int>	_version = new Dictionary<string, int>();

	protected CcacheVersionData( string versionExtension )
	{
		_versionExtension = versionExtension;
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
		foreach( string file in Directory.GetFiles( folder, "*" + _versionExtension, SearchOption.AllDirectories ) ){
			int version;
			if( Path.GetExtension( file ) == _versionExtension && int.TryParse( File.ReadAllText( file ).Trim(), out version ) ){
				_version[ Path.GetFileNameWithoutExtension( file ) ] = version;
			}
		}
	}
}
