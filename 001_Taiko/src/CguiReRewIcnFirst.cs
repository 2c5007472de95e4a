/// <summary>
/// The badge on a reward icon: new character, limit break, crystal or new item. Layer 0 shows the
/// type's change sprite (numbered from newGod); non hides it.
/// </summary>
public class CguiReRewIcnFirst : CguiChangeSprite
{
	/// <summary>
	/// Kind of badge.
	/// </summary>
	public enum eType
	{
		non = -1,
		newGod,
		overGod,
		crystal,
		newItem,
	}

	/// <summary>
	/// Shows the badge of a type, or none.
	/// </summary>
	public void SetType( eType type )
	{
		Hide( type == eType.non );
		if( type != eType.non ){
			SetSprite( 0, (int)type );
		}
	}
}
