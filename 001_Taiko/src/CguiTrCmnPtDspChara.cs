using UnityEngine;

/// <summary>
/// The character board of a training screen: the character's picture, element and frame on
/// layers, and the name on font 0.
/// </summary>
public class CguiTrCmnPtDspChara : CguiAe
{
	private enum eLayer
	{
		chara,
		element,
		frame,
	}

	/// <summary>
	/// Shows the name.
	/// </summary>
	public void SetCharaName( string name )
	{
		_fontCtrl.GetFontObject( 0 ).SetText( name );
	}

	/// <summary>
	/// Shows the element.
	/// </summary>
	public void SetElement( Sprite element )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.element ), element );
	}

	/// <summary>
	/// Shows the picture.
	/// </summary>
	public void SetCharaSprite( Sprite sprite )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.chara ), sprite );
	}

	/// <summary>
	/// Shows the frame.
	/// </summary>
	public void SetFrame( Sprite frame )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.frame ), frame );
	}
}
