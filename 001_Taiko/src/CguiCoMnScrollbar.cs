/// <summary>
/// The common frame of a scroll bar: child 0 is the bar.
/// </summary>
public class CguiCoMnScrollbar : CguiAe
{
	/// <summary>
	/// The bar.
	/// </summary>
	public CguiScrollBarBase GetScrollBar()
	{
		return _childInfo[ 0 ].gui as CguiScrollBarBase;
	}

	/// <summary>
	/// Sets the length of the bar.
	/// </summary>
	public void SetSize( int length )
	{
		CguiScrollBarBase bar = GetScrollBar();
		if( bar != null ){
			bar.SetScrollBarSize( length );
		}
	}
}
