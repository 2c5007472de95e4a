using UnityEngine;

/// <summary>
/// A god's picture (layer 0).
/// </summary>
public class CguiCoGodPic : CguiAe
{
	/// <summary>
	/// Shows the picture.
	/// </summary>
	public void SetSprite( Sprite sprite )
	{
		_ae.SetLayerSprite( ConvLayerIdx( 0 ), sprite );
	}
}
