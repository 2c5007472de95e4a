/// <summary>
/// A page arrow of an event window: its picture (layer 0) is picked from the change sprites.
/// </summary>
public class CguiIEWarrow : CguiAe
{
	/// <summary>
	/// The pictures, in the order of the change sprites: back and next, each on and off.
	/// </summary>
	public enum eTexture
	{
		mae_on,
		mae_off,
		tugi_on,
		tugi_off,
	}

	/// <summary>
	/// Sets the picture.
	/// </summary>
	public void SetTexture( eTexture texture )
	{
		if( (int)texture < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( 0 ), _changeSprite[ (int)texture ] );
		}
	}
}
