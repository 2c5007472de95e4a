/// <summary>
/// The frame in the chara status that holds the status panel as its first child GUI.
/// </summary>
public class CguiStcInStatus : CguiAe
{
	/// <summary>
	/// The child GUI it holds.
	/// </summary>
	public CguiStcStatus GetChildClass()
	{
		return GetChildInfo( 0 ).gui as CguiStcStatus;
	}
}
