using UnityEngine;

/// <summary>
/// An item icon: its picture (layer 0), its frame (layer 1, a change sprite by type), its count on
/// font 0 and its touch frame (layer 2) when it is used as a button.
/// </summary>
public class CguiCoItemSet : CguiAe
{
	private enum eLayer
	{
		icon,
		frame,
		btn,
	}

	/// <summary>
	/// The colour of an icon shown as not active.
	/// </summary>
	private static readonly Color cNotActiveColor = new Color( 0.5f, 0.5f, 0.5f, 1f );

	private long				_itemID = 0;
	private eItemCategory		_category = eItemCategory.mat;

	/// <summary>
	/// Shows an item's picture.
	/// </summary>
	public void SetItem( Sprite sprite, long itemID, eItemCategory category )
	{
		_itemID = itemID;
		_category = category;
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.icon ), sprite );
		_ae.SetMasterColor( Color.white );
	}

	/// <summary>
	/// Shows the frame of a type.
	/// </summary>
	public void SetType( int type )
	{
		if( type >= 0 && type < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.frame ), _changeSprite[ type ] );
		}
	}

	/// <summary>
	/// Shows the count.
	/// </summary>
	public void SetValue( int value )
	{
		if( _fontCtrl != null && _fontCtrl.GetFontObject( 0 ) != null ){
			_fontCtrl.GetFontObject( 0 ).SetText( value.ToString() );
		}
	}

	/// <summary>
	/// Shows the icon greyed out.
	/// </summary>
	public void SetNotActive()
	{
		_ae.SetMasterColor( cNotActiveColor );
	}

	/// <summary>
	/// Uses the icon as a button or not: its touches and its touch frame.
	/// </summary>
	public void SetBtnUse( bool use )
	{
		SetBtnEnable( use );
		_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.btn ), use );
	}

	/// <summary>
	/// Switches the icon's touches on or off.
	/// </summary>
	public void SetBtnEnable( bool enable )
	{
		CbuttonCtrl ctrl = GetComponent<CbuttonCtrl>();
		if( ctrl != null ){
			ctrl.SetBtnEnable( enable );
		}
	}
}
