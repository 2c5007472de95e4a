/// <summary>
/// A GUI that holds others: its children by number.
/// </summary>
public class CguiParent : CguiAe
{
	/// <summary>
	/// A child, or null for a number out of range.
	/// </summary>
	public CguiObject GetChild( int childNo )
	{
		if( _childInfo == null || childNo < 0 || childNo >= _childInfo.Length ){
			return null;
		}
		return _childInfo[ childNo ].gui;
	}
}
