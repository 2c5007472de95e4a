/// <summary>
/// The folders that the game keeps on the device (Cpath.GetPath).
/// </summary>
public enum ePath
{
	cache,		// downloaded files: asset bundles, sounds, movies and their version files
}
