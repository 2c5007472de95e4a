/// <summary>
/// The character's detail text page in the chara status, scrolled by a pad.
/// </summary>
public class CguiStcDetail : CguiAe
{
	public enum eFont
	{
		text,
	}

	private CbuttonCtrl _scrollPad;

	/// <summary>
	/// Keeps the pad that scrolls the text.
	/// </summary>
	public void SetScrollPad( CbuttonCtrl scrollPad )
	{
		_scrollPad = scrollPad;
	}

	/// <summary>
	/// Shows the detail text on its font.
	/// </summary>
	public void SetText( string text )
	{
		CfontObject fontObject = _fontCtrl.GetFontObject( (int)eFont.text );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}
}
