using UnityEngine;

/// <summary>
/// The character's name plate and tension in the chara status.
/// </summary>
public class CguiStcName : CguiAe
{
	public enum eFont
	{
		tension,
	}

	private enum eLayer
	{
		name,
	}

	/// <summary>
	/// Shows the tension (motivation) value on its font.
	/// </summary>
	public void SetTension( int tension )
	{
		CfontObject fontObject = _fontCtrl.GetFontObject( (int)eFont.tension );
		if( fontObject != null ){
			fontObject.SetText( tension.ToString() );
		}
	}

	/// <summary>
	/// Shows the name plate picture; null hides it.
	/// </summary>
	public void SetNameTex( Sprite tex )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.name ), tex );
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.name ), tex != null );
	}
}
