using UnityEngine;

/// <summary>
/// One board of the title list: the title's name and how it is earned on its fonts, its icon and
/// board art on its layers, and the "in use" stamp (child 0).
/// </summary>
public class CguiTsBoard : CguiAe
{
	private bool		_use;							//!< 使用中.

	private enum eChild
	{
		stamp,
	}

	private enum eFont
	{
		name,
		terms,
	}

	private enum eLayer
	{
		icon,
		board,
	}

	/// <summary>
	/// Shows the title's name and the text of how it is earned.
	/// </summary>
	public void SetTitleData( string name, string termsText )
	{
		_fontCtrl.GetFontObject( (int)eFont.name ).SetText( name );
		_fontCtrl.GetFontObject( (int)eFont.terms ).SetText( termsText );
	}

	/// <summary>
	/// Shows the title's icon and board art.
	/// </summary>
	public void SetTitleSprite( Sprite icon, Sprite board )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.icon ), icon );
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.board ), board );
	}

	/// <summary>
	/// Shows whether the title is in use: the stamp stands finished or is hidden.
	/// </summary>
	public void SetUse( bool use )
	{
		_use = use;
		CguiObject stamp = _childInfo[(int)eChild.stamp].gui;
		if( _use ){
			stamp.Open( 0f );
		}
		stamp.Hide( !_use );
	}

	/// <summary>
	/// The title has just been put to use or taken off: the stamp is pressed from its first frame
	/// or hidden.
	/// </summary>
	public void ChangeUse( bool use )
	{
		_use = use;
		CguiObject stamp = _childInfo[(int)eChild.stamp].gui;
		stamp.Hide( !_use );
		if( _use ){
			stamp.Play( 0, false, 0f, false );
		}
	}

	/// <summary>
	/// Opening shows the children again, so the stamp follows the kept state.
	/// </summary>
	public override void Open( float time = 0f )
	{
		base.Open( time );
		_childInfo[(int)eChild.stamp].gui.Hide( !_use );
	}
}
