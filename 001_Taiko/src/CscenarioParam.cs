using System.Collections.Generic;

/// <summary>
/// シナリオ情報: which characters' scenario lists have been loaded from the server, so a screen
/// asks for each one only the first time.
/// </summary>
public class CscenarioParam
{
	private static HashSet<int> _loaded = new HashSet<int>();

	/// <summary>
	/// Whether this character's scenario list has been loaded already.
	/// </summary>
	public static bool IsFirstLoad(int charaID)
	{
		return _loaded.Contains(charaID);
	}

	/// <summary>
	/// Records that this character's scenario list has been loaded (on the server's answer).
	/// </summary>
	public static void SetFirstLoad(int charaID)
	{
		_loaded.Add(charaID);
	}
}
