/// <summary>
/// チュートリアル制御.
/// </summary>
public class CtutorialCtrl
{
	/// <summary>
	/// What the screens tell the running tutorial has happened (CflowBase.SetTutorialCommand).
	/// </summary>
	public enum eCommand
	{
		server_end,		// a server request has been answered
		push_god,		// a character has been picked in the box
		play_other,		// the screen has moved on
	}

	/// <summary>
	/// ID of the tutorial's first step, where a new player starts.
	/// </summary>
	public const long c_startTutorialID = 1;
}
