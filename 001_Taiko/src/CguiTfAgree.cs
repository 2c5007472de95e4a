/// <summary>
/// The device transfer's confirmation: the code of the account found and that account's board
/// (its first child).
/// </summary>
public class CguiTfAgree : CguiParent
{
	/// <summary>
	/// Shows the code.
	/// </summary>
	public void SetID( string id )
	{
		_fontCtrl.GetFontObject( 0 ).SetText( id );
	}

	/// <summary>
	/// The account's board.
	/// </summary>
	public CguiFriPtFriendList GetData()
	{
		return GetChild( 0 ) as CguiFriPtFriendList;
	}
}
