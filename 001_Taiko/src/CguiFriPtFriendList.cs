/// <summary>
/// A player's board, as the lists of players show it. Its type chooses whether its buttons (its
/// children) show: the board of type non has none.
/// </summary>
public class CguiFriPtFriendList : CguiParent
{
	/// <summary>
	/// What the board is for.
	/// </summary>
	public enum eBoardType
	{
		non,
	}

	private eBoardType			_type = eBoardType.non;

	/// <summary>
	/// Sets what the board is for, and shows or hides its buttons.
	/// </summary>
	public void SetType( eBoardType type )
	{
		_type = type;
		for( int i=0; i<GetChildInfoCount(); i++ ){
			GetChild( i ).gameObject.SetActive( _type != eBoardType.non );
		}
	}
}
