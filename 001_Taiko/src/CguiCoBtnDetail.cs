/// <summary>
/// The button that opens a detail view; its type picks its sprite.
/// </summary>
public class CguiCoBtnDetail : CguiMenuBase
{
	/// <summary>
	/// What the button opens.
	/// </summary>
	public enum eType
	{
		detail,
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
