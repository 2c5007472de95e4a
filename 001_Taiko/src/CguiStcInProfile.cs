/// <summary>
/// The frame in the chara status that holds the profile as its first child GUI.
/// </summary>
public class CguiStcInProfile : CguiAe
{
	/// <summary>
	/// The child GUI it holds.
	/// </summary>
	public CguiStcProfile GetChildClass()
	{
		return GetChildInfo( 0 ).gui as CguiStcProfile;
	}
}
