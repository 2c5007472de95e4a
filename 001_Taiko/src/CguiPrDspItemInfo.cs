using UnityEngine;

/// <summary>
/// One row of the present box: the item icon (child 0), the claim button (child 1), the texts
/// item, name, day and time, and the small kind icons on its rui layers.
/// </summary>
public class CguiPrDspItemInfo : CguiAe
{
	private bool		_history;						//!< 履歴表示中.

	private enum eChild
	{
		item,
		get,
	}

	private enum eFont
	{
		item,
		name,
		day,
		time,
		num
	}

	private enum eLayer
	{
		rui0,
		rui1,
		rui2,
		num
	}

	/// <summary>
	/// Shows the row's texts on its fonts.
	/// </summary>
	public void SetPresentStr( string item, string name, string day, string time )
	{
		SetFontText( (int)eFont.item, item );
		SetFontText( (int)eFont.name, name );
		SetFontText( (int)eFont.day, day );
		SetFontText( (int)eFont.time, time );
	}

	/// <summary>
	/// The history shows what was received: the claim button is hidden there.
	/// </summary>
	public void SetHistory( bool history )
	{
		_history = history;
		_childInfo[(int)eChild.get].gui.Hide( _history );
	}

	public void SetItemType( CguiCoIcnAll.eIconType type )
	{
		GetIcon().SetIconType( type );
	}

	public void SetItem( long masterId, Sprite sp )
	{
		GetIcon().SetMainIcon( sp, masterId );
	}

	public void SetSubIcon( Sprite subSp )
	{
		GetIcon().SetSubIcon( subSp );
	}

	public void SetItemNum( int num )
	{
		GetIcon().SetItemNum( num );
	}

	public void SetItemStarNum( int num )
	{
		GetIcon().SetItemStarNum( num, true );
	}

	public void SetItemLv( int lv )
	{
		GetIcon().SetItemLv( lv );
	}

	/// <summary>
	/// Shows the given kind icons on the rui layers in order; layers without an icon are hidden.
	/// </summary>
	public void SetRuiIcon( Sprite[] ruiIcon )
	{
		for( int i=0; i<(int)eLayer.num; i++ ) {
			Sprite spr = ( ruiIcon != null && i < ruiIcon.Length ) ? ruiIcon[i] : null;
			int layer = ConvLayerIdx( (int)eLayer.rui0 + i );
			_ae.SetLayerSprite( layer, spr );
			_ae.SetLayerActive( layer, spr != null );
		}
	}

	private CguiCoIcnAll GetIcon()
	{
		return _childInfo[(int)eChild.item].gui as CguiCoIcnAll;
	}

	private void SetFontText( int fontIdx, string str )
	{
		CfontObject fontObj = _fontCtrl.GetFontObject( fontIdx );
		fontObj.SetText( str );
	}

	/// <summary>
	/// The claim button is registered as menu button 0.
	/// </summary>
	protected override void Begin()
	{
		base.Begin();
		_menuCtrl.InitSetBtnNum( 1 );
		_menuCtrl.SetBtnInfo( 0, _childInfo[(int)eChild.get].gui.GetButtonCtrl(), 0 );
	}

	/// <summary>
	/// Opening shows the children again, so the history state is applied again.
	/// </summary>
	public override void Open( float time = 0.0f )
	{
		base.Open( time );
		_childInfo[(int)eChild.get].gui.Hide( _history );
	}
}
