using UnityEngine;

/// <summary>
/// The character's status page in the chara status: level, trust, the stats and element values on
/// their fonts, the exp gauge, the element icons, and one name, text and icon an ability.
/// </summary>
public class CguiStcStatus : CguiAe
{
	public enum eFont
	{
		lv,
		trust,
		hp,
		def,
		str,
		coopStr,
		element1,
		element2,
		element3,
		element4,
		element5,
		element6,
		/// <summary>
		/// The abilities' fonts follow, a name and a text each.
		/// </summary>
		ability,
	}

	private enum eLayer
	{
		gauge,
		element,
		/// <summary>
		/// After the six element icons come the ability icons.
		/// </summary>
		ability = element + 6,
	}

	private CbuttonCtrl _scrollPad;
	private int _itemNum;

	/// <summary>
	/// Keeps the pad that scrolls the abilities.
	/// </summary>
	public void SetScrollPad( CbuttonCtrl scrollPad )
	{
		_scrollPad = scrollPad;
	}

	public void SetText( eFont font, string text )
	{
		SetFont( (int)font, text );
	}

	public void SetLv( int lv )
	{
		SetText( eFont.lv, lv.ToString() );
	}

	public void SetTrust( int trust )
	{
		SetText( eFont.trust, trust.ToString() );
	}

	/// <summary>
	/// Fills the exp gauge to a rate from 0 to 1.
	/// </summary>
	public void SetGauge( float rate )
	{
		_ae.SetLayerScale( ConvLayerIdx( (int)eLayer.gauge ), new Vector3( rate, 1f, 1f ) );
	}

	/// <summary>
	/// Shows as many ability rows as the character has, hiding the others.
	/// </summary>
	public void SetItemNum( int num )
	{
		for( int i = num; i < _itemNum; i++ ){
			SetFont( (int)eFont.ability + i * 2, string.Empty );
			SetFont( (int)eFont.ability + i * 2 + 1, string.Empty );
			SetAbilityIcon( i, null );
		}
		_itemNum = num;
	}

	public void SetAbilityText( int idx, string name, string text )
	{
		SetFont( (int)eFont.ability + idx * 2, name );
		SetFont( (int)eFont.ability + idx * 2 + 1, text );
	}

	/// <summary>
	/// Shows an ability's icon; null hides it.
	/// </summary>
	public void SetAbilityIcon( int idx, Sprite tex )
	{
		SetLayerSprite( (int)eLayer.ability + idx, tex );
	}

	/// <summary>
	/// Shows an element's icon; null hides it.
	/// </summary>
	public void SetElementTex( int idx, Sprite tex )
	{
		SetLayerSprite( (int)eLayer.element + idx, tex );
	}

	private void SetFont( int fontNo, string text )
	{
		CfontObject fontObject = _fontCtrl.GetFontObject( fontNo );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}

	private void SetLayerSprite( int layer, Sprite tex )
	{
		_ae.SetLayerSprite( ConvLayerIdx( layer ), tex );
		_ae.SetLayerActive( ConvLayerIdx( layer ), tex != null );
	}
}
