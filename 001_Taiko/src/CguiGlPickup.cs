using UnityEngine;

/// <summary>
/// The featured prizes of a gacha (flow gacha_list), a strip that scrolls on by itself. Its
/// children are the tiles (CguiChangeSprite with a button); tile i shows featured prize i. Tile
/// fonts: 0 level or count, 1 stars; tile layers: 0 icon, 1 element, 2 on the kind icons.
/// </summary>
public class CguiGlPickup : CguiScrollBase
{
	private const int cRuiLayer = 2;

	private int[] _id = new int[ 0 ];

	/// <summary>
	/// Makes room for the featured prizes.
	/// </summary>
	public override void InitSetObjectNum( int num )
	{
		base.InitSetObjectNum( num );
		_id = new int[ num ];
		for( int i = 0; i < num; i++ ){
			_id[ i ] = -1;
		}
		_menuCtrl.InitSetBtnNum( _childInfo.Length );
		for( int i = 0; i < _childInfo.Length; i++ ){
			_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetComponent<CbuttonCtrl>(), i );
			UpdateChildDisp( i, i < num );
		}
	}

	/// <summary>
	/// Shows a featured prize; a character's id is what a push on it reports.
	/// </summary>
	public void SetGodInfo( int idx, int lv, int rarity, int id, CguiCoIcnAll.eIconType type, Sprite icon, Sprite element, Sprite[] rui )
	{
		if( idx < 0 || idx >= _id.Length ){
			return;
		}
		_id[ idx ] = ( type == CguiCoIcnAll.eIconType.god ) ? id : -1;
		if( idx >= _childInfo.Length ){
			return;
		}
		CguiChangeSprite tile = _childInfo[ idx ].gui as CguiChangeSprite;
		tile.SetText( 0, lv > 0 ? lv.ToString() : "" );
		tile.SetText( 1, rarity > 0 ? new string( '*', rarity ) : "" );
		tile.SetSprite( 0, icon );
		tile.SetSprite( 1, element );
		for( int i = 0; i < rui.Length; i++ ){
			tile.SetSprite( cRuiLayer + i, rui[ i ] );
		}
	}

	/// <summary>
	/// Seconds without a touch before the strip scrolls on by itself.
	/// </summary>
	public void SetWaitTime( float time )
	{
		SetAutoScrTime( time );
	}

	/// <summary>
	/// The character id of the tile long pressed this frame, or -1.
	/// </summary>
	public int GetPressGodID()
	{
		return IdOf( _menuCtrl.GetLongPressBtn() );
	}

	/// <summary>
	/// The character id of the tile pushed this frame, or -1.
	/// </summary>
	public int GetPushGodID()
	{
		return IdOf( _menuCtrl.GetPushBtn() );
	}

	private int IdOf( int idx )
	{
		return ( idx >= 0 && idx < _id.Length ) ? _id[ idx ] : -1;
	}
}
