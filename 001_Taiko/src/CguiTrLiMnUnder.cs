using UnityEngine;

/// <summary>
/// Lower panel of the limit break: one material slot per child button (child 0 and 1). Each slot
/// shows the material's name, owned and needed counts and the cost on its fonts, and its icon on
/// its AE layer; a campaign mark sits on the layer after the slots.
/// </summary>
public class CguiTrLiMnUnder : CguiMenuBase
{
	/// <summary>
	/// Fonts of one slot; slot n uses fonts n * num + font.
	/// </summary>
	private enum eFont
	{
		name,
		num,
		need,
		cost,
		num_max,
	}

	private enum eLayer
	{
		item0,
		item1,
		campaign,
	}

	/// <summary>
	/// Material item ID per slot, kept with its icon.
	/// </summary>
	private int[] _itemID = new int[ 2 ];

	private void SetFont( int idx, eFont font, string text )
	{
		if( _fontCtrl == null ){
			return;
		}
		CfontObject fontObject = _fontCtrl.GetFontObject( idx * (int)eFont.num_max + (int)font );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}

	/// <summary>
	/// The material's name and its owned / needed counts.
	/// </summary>
	public void SetItemText( int idx, string name, int num, int need )
	{
		SetFont( idx, eFont.name, name );
		SetFont( idx, eFont.num, num.ToString() );
		SetFont( idx, eFont.need, need.ToString() );
	}

	/// <summary>
	/// The money the limit break costs with this slot's material.
	/// </summary>
	public void SetCost( int idx, int cost )
	{
		SetFont( idx, eFont.cost, cost.ToString() );
	}

	/// <summary>
	/// The material's icon on the slot's layer.
	/// </summary>
	public void SetItem( int idx, Sprite icon, int itemID )
	{
		_itemID[ idx ] = itemID;
		if( _ae != null ){
			_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.item0 + idx ), icon );
		}
	}

	/// <summary>
	/// Shows or hides a slot; a hidden slot's button does not answer.
	/// </summary>
	public void SetActive( int idx, bool active )
	{
		_childInfo[ idx ].gui.Hide( !active );
		_menuCtrl.SetBtnEnable( idx, active );
		if( _ae != null ){
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.item0 + idx ), active );
		}
	}

	/// <summary>
	/// Shows the campaign mark while a limit-break campaign runs.
	/// </summary>
	public void SetCampaignFlg( bool campaign )
	{
		if( _ae != null ){
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.campaign ), campaign );
		}
	}

	/// <summary>
	/// The slot whose button was pushed this frame, or -1.
	/// </summary>
	public int GetPushBtn()
	{
		return _menuCtrl.GetPushBtn();
	}
}
