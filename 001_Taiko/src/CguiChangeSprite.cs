using mt.ae;
using UnityEngine;

/// <summary>
/// A GUI whose layers' sprites, visibility and texts are changed by number. Layer numbers go
/// through the layer index table; sprite numbers pick from the change sprites.
/// </summary>
public class CguiChangeSprite : CguiParent
{
	/// <summary>
	/// Shows a change sprite on a layer; a sprite number out of range changes nothing.
	/// </summary>
	public void SetSprite( int layerNo, int spriteNo )
	{
		if( _changeSprite == null || spriteNo < 0 || spriteNo >= _changeSprite.Length ){
			return;
		}
		_ae.SetLayerSprite( ConvLayerIdx( layerNo ), _changeSprite[ spriteNo ] );
	}

	/// <summary>
	/// Shows a sprite on a layer.
	/// </summary>
	public void SetSprite( int layerNo, Sprite sprite )
	{
		_ae.SetLayerSprite( ConvLayerIdx( layerNo ), sprite );
	}

	/// <summary>
	/// Shows or hides a layer.
	/// </summary>
	public void SetLayerActive( int layerNo, bool active )
	{
		_ae.SetLayerActive( ConvLayerIdx( layerNo ), active );
	}

	/// <summary>
	/// A layer, or null.
	/// </summary>
	public CmtAELayer GetLayer( int layerNo )
	{
		return _ae.GetLayer( ConvLayerIdx( layerNo ) );
	}

	/// <summary>
	/// A font object, or null.
	/// </summary>
	public CfontObject GetFontObject( int fontNo )
	{
		if( _fontCtrl == null ){
			return null;
		}
		return _fontCtrl.GetFontObject( fontNo );
	}

	/// <summary>
	/// Shows a text on a font object.
	/// </summary>
	public void SetText( int fontNo, string text )
	{
		CfontObject font = GetFontObject( fontNo );
		if( font != null ){
			font.SetText( text );
		}
	}

	/// <summary>
	/// Shows a text on a font object, at a size and anchor.
	/// </summary>
	public void SetFont( int fontNo, string text, float fontSize, eFontAnchor anchor )
	{
		CfontObject font = GetFontObject( fontNo );
		if( font != null ){
			font.SetText( text );
			font.SetFontSize( fontSize );
			font.SetAnchor( anchor );
		}
	}
}
