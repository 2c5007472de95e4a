/// <summary>
/// The frame in the chara status that holds the name plate as its first child GUI.
/// </summary>
public class CguiStcInName : CguiAe
{
	/// <summary>
	/// The child GUI it holds.
	/// </summary>
	public CguiStcName GetChildClass()
	{
		return GetChildInfo( 0 ).gui as CguiStcName;
	}
}
