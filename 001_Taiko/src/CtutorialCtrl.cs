/// <summary>
/// チュートリアル制御.
/// </summary>
public class CtutorialCtrl
{
	/// <summary>
	/// ID of the tutorial's first step, where a new player starts.
	/// </summary>
	public const long c_startTutorialID = 1;
}
