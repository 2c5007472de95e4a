/// <summary>
/// The form that gives the account an e-mail and a password for a device transfer: three fields,
/// the e-mail, the password and the password again, each a button (numbered in that order) that
/// opens the keyboard, and a caution text. The passwords show as one '*' a character.
/// </summary>
public class CguiTfPub : CguiMenuBase
{
	private enum eFont
	{
		id,
		pw,
		checkPw,
		caution,
	}

	/// <summary>
	/// Shows the caution text of a text master id.
	/// </summary>
	public void SetCautionText( int textId )
	{
		_fontCtrl.GetFontObject( (int)eFont.caution ).SetText( Cserver.GetMasterTextText( textId ) );
	}

	/// <summary>
	/// Shows the e-mail.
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

	/// <summary>
	/// Shows the password typed again, hidden.
	/// </summary>
	public void SetCheckPW( string checkPw )
	{
		_fontCtrl.GetFontObject( (int)eFont.checkPw ).SetText( new string( '*', checkPw.Length ) );
	}
}
