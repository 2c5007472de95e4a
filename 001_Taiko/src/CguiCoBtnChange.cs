/// <summary>
/// The button that changes a screen's view; its type picks its sprite.
/// </summary>
public class CguiCoBtnChange : CguiMenuBase
{
	/// <summary>
	/// What the button changes to.
	/// </summary>
	public enum eType
	{
		list,
		sort,
	}

	/// <summary>
	/// Shows the type's change sprite on layer 0.
	/// </summary>
	public void SetType( eType type )
	{
		if( (int)type < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( 0 ), _changeSprite[ (int)type ] );
		}
	}
}
