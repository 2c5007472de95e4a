/// <summary>
/// The frame in the chara status that holds the character picture as its first child GUI.
/// </summary>
public class CguiStcInChara : CguiAe
{
	/// <summary>
	/// The child GUI it holds.
	/// </summary>
	public CguiStcChara GetChildClass()
	{
		return GetChildInfo( 0 ).gui as CguiStcChara;
	}
}
