using UnityEngine;

/// <summary>
/// The name plate of a god on a training screen: its name and reading on fonts, its element and
/// frame on layers, and its stars, each a change sprite: 0 the usual star, 1 the red one.
/// </summary>
public class CguiTrToDspName : CguiAe
{
	private enum eLayer
	{
		element,
		frame,
		star,		// The stars follow: star, star + 1, ...
	}

	private enum eFont
	{
		name,
		kana,
	}

	private const int			cStarMax = 5;

	/// <summary>
	/// Shows the god's name, reading, stars, element and frame.
	/// </summary>
	public void SetGodInfo( string name, string kana, int starNum, Sprite element, Sprite frame, bool starRed )
	{
		_fontCtrl.GetFontObject( (int)eFont.name ).SetText( name );
		_fontCtrl.GetFontObject( (int)eFont.kana ).SetText( kana );
		SetElementSpr( element );
		SetFrameSpr( frame );
		for( int i=0; i<cStarMax; i++ ){
			int layerIdx = ConvLayerIdx( (int)eLayer.star + i );
			_ae.SetLayerActive( layerIdx, i < starNum );
			_ae.SetLayerSprite( layerIdx, _changeSprite[ starRed ? 1 : 0 ] );
		}
	}

	/// <summary>
	/// Shows the element.
	/// </summary>
	public void SetElementSpr( Sprite element )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.element ), element );
	}

	/// <summary>
	/// Shows the frame.
	/// </summary>
	public void SetFrameSpr( Sprite frame )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.frame ), frame );
	}
}
