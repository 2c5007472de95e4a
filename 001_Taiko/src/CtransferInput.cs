/// <summary>
/// The device transfer's form: two fields, the code (an e-mail) and the password, each a button
/// that opens the keyboard, numbered as ePutBtn. The password shows as one '*' a character.
/// </summary>
public class CtransferInput : CguiMenuBase
{
	/// <summary>
	/// The fields' buttons.
	/// </summary>
	public enum ePutBtn
	{
		id,
		pw,
	}

	private enum eFont
	{
		id,
		pw,
	}

	/// <summary>
	/// Shows the code.
	/// </summary>
	public void SetID( string id )
	{
		_fontCtrl.GetFontObject( (int)eFont.id ).SetText( id );
	}

	/// <summary>
	/// Shows the password, hidden.
	/// </summary>
	public void SetPW( string pw )
	{
		_fontCtrl.GetFontObject( (int)eFont.pw ).SetText( new string( '*', pw.Length ) );
	}
}
