/// <summary>
/// The frame in the chara status that holds the character picture's frame as its first child GUI.
/// </summary>
public class CguiStcSetChara : CguiAe
{
	/// <summary>
	/// The child GUI it holds.
	/// </summary>
	public CguiStcInChara GetChildClass()
	{
		return GetChildInfo( 0 ).gui as CguiStcInChara;
	}
}
