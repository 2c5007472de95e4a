using UnityEngine;

/// <summary>
/// The icon of anything a screen lists: a god, a chara, an enemy or an item icon child, of which
/// the type shows one, with the element, sub icon, level and star layers and texts on top.
/// </summary>
public class CguiCoIcnAll : CguiAe
{
	/// <summary>
	/// What the icon shows.
	/// </summary>
	public enum eIconType
	{
		non,
		god,
		costume,
		item,
		gift,
		gem,
	}

	private enum eChild
	{
		god,
		chara,
		enemy,
		item,
	}

	private enum eLayer
	{
		element,
		sub,
		star,		// The stars follow: star, star + 1, ...
	}

	private enum eFont
	{
		lv,
	}

	/// <summary>
	/// The most stars shown.
	/// </summary>
	private const int			cStarMax = 5;

	private eIconType			_type = eIconType.non;

	/// <summary>
	/// The god icon.
	/// </summary>
	public CguiCoItemSet GetIconGod()
	{
		return GetIcon( eChild.god );
	}

	/// <summary>
	/// The chara icon.
	/// </summary>
	public CguiCoItemSet GetIconChara()
	{
		return GetIcon( eChild.chara );
	}

	/// <summary>
	/// The enemy icon.
	/// </summary>
	public CguiCoItemSet GetIconEnemy()
	{
		return GetIcon( eChild.enemy );
	}

	/// <summary>
	/// The item icon.
	/// </summary>
	public CguiCoItemSet GetIconItem()
	{
		return GetIcon( eChild.item );
	}

	/// <summary>
	/// Shows the icon child of a type and hides the others; non hides all.
	/// </summary>
	public void SetIconType( eIconType type )
	{
		_type = type;
		CguiCoItemSet shown = GetTypeIcon();
		for( int i=0; i<=(int)eChild.item; i++ ){
			CguiCoItemSet icon = GetIcon( (eChild)i );
			if( icon != null ){
				icon.gameObject.SetActive( icon == shown );
			}
		}
	}

	/// <summary>
	/// Shows a picture on the icon of the type.
	/// </summary>
	public void SetMainIcon( Sprite sprite, long id )
	{
		CguiCoItemSet icon = GetTypeIcon();
		if( icon != null ){
			icon.SetItem( sprite, id, GetCategory() );
		}
	}

	/// <summary>
	/// Shows a count on the icon of the type.
	/// </summary>
	public void SetItemNum( int num )
	{
		CguiCoItemSet icon = GetTypeIcon();
		if( icon != null ){
			icon.SetValue( num );
		}
	}

	/// <summary>
	/// Shows a number of stars, or none.
	/// </summary>
	public void SetItemStarNum( int starNum, bool show )
	{
		for( int i=0; i<cStarMax; i++ ){
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.star + i ), show && i < starNum );
		}
	}

	/// <summary>
	/// Shows the element; null hides it.
	/// </summary>
	public void SetElement( Sprite sprite )
	{
		SetLayerSprite( eLayer.element, sprite );
	}

	/// <summary>
	/// Shows the sub icon; null hides it.
	/// </summary>
	public void SetSubIcon( Sprite sprite )
	{
		SetLayerSprite( eLayer.sub, sprite );
	}

	/// <summary>
	/// Shows the level.
	/// </summary>
	public void SetItemLv( int lv )
	{
		if( _fontCtrl != null && _fontCtrl.GetFontObject( (int)eFont.lv ) != null ){
			_fontCtrl.GetFontObject( (int)eFont.lv ).SetText( "Lv." + lv );
		}
	}

	/// <summary>
	/// Uses the icons as buttons or not.
	/// </summary>
	public void SetBtnUse( bool use )
	{
		for( int i=0; i<=(int)eChild.item; i++ ){
			CguiCoItemSet icon = GetIcon( (eChild)i );
			if( icon != null ){
				icon.SetBtnUse( use );
			}
		}
	}

	private CguiCoItemSet GetIcon( eChild child )
	{
		if( (int)child >= _childInfo.Length ){
			return null;
		}
		return _childInfo[ (int)child ].gui as CguiCoItemSet;
	}

	/// <summary>
	/// The icon child that the type shows: gods and costumes on the god icon, the rest on the item
	/// icon.
	/// </summary>
	private CguiCoItemSet GetTypeIcon()
	{
		switch( _type ){
			case eIconType.non:
				return null;
			case eIconType.god:
			case eIconType.costume:
				return GetIcon( eChild.god );
			default:
				return GetIcon( eChild.item );
		}
	}

	private eItemCategory GetCategory()
	{
		switch( _type ){
			case eIconType.gift:
				return eItemCategory.gift;
			case eIconType.gem:
				return eItemCategory.gem;
			default:
				return eItemCategory.mat;
		}
	}

	private void SetLayerSprite( eLayer layer, Sprite sprite )
	{
		_ae.SetLayerSprite( ConvLayerIdx( (int)layer ), sprite );
		_ae.SetLayerActive( ConvLayerIdx( (int)layer ), sprite != null );
	}
}
