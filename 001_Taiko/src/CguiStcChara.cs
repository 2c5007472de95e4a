using UnityEngine;

/// <summary>
/// The character's full picture in the chara status.
/// </summary>
public class CguiStcChara : CguiAe
{
	private enum eLayer
	{
		chara,
	}

	/// <summary>
	/// Shows the picture; null hides it.
	/// </summary>
	public void SetCharaTex( Sprite tex )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.chara ), tex );
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.chara ), tex != null );
	}
}
