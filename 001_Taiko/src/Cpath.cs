using UnityEngine;

/// <summary>
/// Where the game's folders are on the device: under the application's persistent data folder.
/// </summary>
public class Cpath
{
	/// <summary>
	/// The full path of a folder.
	/// </summary>
	public static string GetPath( ePath path )
	{
		return System.IO.Path.Combine( Application.persistentDataPath, path.ToString() );
	}
}
