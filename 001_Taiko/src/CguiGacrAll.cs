using UnityEngine;

/// <summary>
/// The gacha result screen: the rewards drawn as icons, the balance window and the buttons to
/// draw again. Children: 0 the balance window (CguiGacList), 1 the buy buttons (CguiGacBtnList),
/// then the reward tiles (CguiChangeSprite with a button; child 0 of a tile is its badge,
/// CguiReRewIcnFirst). Tile fonts: 0 count, 1 level, 2 stars, 3 box stock; tile layers: 0 icon,
/// 1 element or sub icon, 2 present mark, 3 rare glow, 4 on the kind icons.
/// </summary>
public class CguiGacrAll : CguiAe
{
	private enum eChild
	{
		list,
		btnList,
		icon,
	}

	private enum eLayer
	{
		icon,
		sub,
		present,
		rare,
		rui,
	}

	private enum eFont
	{
		count,
		lv,
		star,
		box,
	}

	private int _iconNum;

	/// <summary>
	/// The balance window.
	/// </summary>
	public CguiGacList GetListClass()
	{
		return _childInfo[ (int)eChild.list ].gui as CguiGacList;
	}

	/// <summary>
	/// Shows as many reward tiles as rewards; a push on tile i reports i.
	/// </summary>
	public void SetIconNum( int num )
	{
		int tiles = _childInfo.Length - (int)eChild.icon;
		_iconNum = Mathf.Min( num, tiles );
		_menuCtrl.InitSetBtnNum( tiles );
		for( int i = 0; i < tiles; i++ ){
			CguiObject tile = _childInfo[ (int)eChild.icon + i ].gui;
			_menuCtrl.SetBtnInfo( i, tile.GetComponent<CbuttonCtrl>(), i );
			tile.gameObject.SetActive( i < _iconNum );
		}
	}

	/// <summary>
	/// The reward tile pushed this frame, or -1.
	/// </summary>
	public int GetPushNo()
	{
		return _menuCtrl.GetPushBtn();
	}

	/// <summary>
	/// The buy button pushed this frame (CguiGacBtnList.eBtn), or -1.
	/// </summary>
	public int GetPushPlayBtn()
	{
		return _childInfo[ (int)eChild.btnList ].gui.GetMenuCtrl().GetPushBtn();
	}

	/// <summary>
	/// Shows how many buy buttons there are.
	/// </summary>
	public void SetupBtnNum( int num )
	{
		( _childInfo[ (int)eChild.btnList ].gui as CguiGacBtnList ).SetupBtnNum( num );
	}

	/// <summary>
	/// Shows one buy button.
	/// </summary>
	public void SetupBtnView( CguiGacBtnList.eBtn btn, int lotCnt, Cgacha.ePayType type, long itemID, Sprite icon, long cost, int publicity, bool soldOut )
	{
		( _childInfo[ (int)eChild.btnList ].gui as CguiGacBtnList ).SetupBtnView( btn, lotCnt, type, itemID, icon, cost, publicity, soldOut );
	}

	/// <summary>
	/// Shows or hides a tile's present mark (a bonus came with the reward).
	/// </summary>
	public void SetIconPresent( int idx, bool present )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile != null ){
			tile.SetLayerActive( (int)eLayer.present, present );
		}
	}

	/// <summary>
	/// Shows a tile's box stock; a negative number shows none.
	/// </summary>
	public void SetIconBoxNum( int idx, int num, int max )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile != null ){
			tile.SetText( (int)eFont.box, ( num >= 0 && max >= 0 ) ? num + "/" + max : "" );
		}
	}

	/// <summary>
	/// Shows a tile's level and stars (characters); items show neither.
	/// </summary>
	public void SetGodIconData( int idx, CguiCoIcnAll.eIconType type, int lv, int star )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile == null ){
			return;
		}
		bool god = type == CguiCoIcnAll.eIconType.god;
		tile.SetText( (int)eFont.lv, god ? "Lv." + lv : "" );
		tile.SetText( (int)eFont.star, god ? new string( '*', star ) : "" );
	}

	/// <summary>
	/// Shows or hides a tile's rare glow.
	/// </summary>
	public void SetRareEff( int idx, bool rare )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile != null ){
			tile.SetLayerActive( (int)eLayer.rare, rare );
		}
	}

	/// <summary>
	/// The object of a tile, where effects on it are attached.
	/// </summary>
	public GameObject GetIconPos( int idx )
	{
		CguiChangeSprite tile = Tile( idx );
		return ( tile != null ) ? tile.gameObject : null;
	}

	/// <summary>
	/// Shows a tile's badge.
	/// </summary>
	public void SetIconState( int idx, CguiReRewIcnFirst.eType type )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile != null ){
			( tile.GetChild( 0 ) as CguiReRewIcnFirst ).SetType( type );
		}
	}

	/// <summary>
	/// Shows a tile's pictures and count.
	/// </summary>
	public void SetIconSprite( int idx, CguiCoIcnAll.eIconType type, int id, Sprite main, Sprite sub, int count )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile == null ){
			return;
		}
		tile.SetSprite( (int)eLayer.icon, main );
		tile.SetSprite( (int)eLayer.sub, sub );
		tile.SetText( (int)eFont.count, count > 1 ? "x" + count : "" );
	}

	/// <summary>
	/// Shows a character tile's kind icons.
	/// </summary>
	public void SetIconRui( int idx, Sprite[] rui )
	{
		CguiChangeSprite tile = Tile( idx );
		if( tile == null ){
			return;
		}
		for( int i = 0; i < rui.Length; i++ ){
			tile.SetSprite( (int)eLayer.rui + i, rui[ i ] );
		}
	}

	/// <summary>
	/// Opens with the tiles past the rewards left out.
	/// </summary>
	public override void Open( float time = 0f )
	{
		base.Open( time );
		for( int i = (int)eChild.icon + _iconNum; i < _childInfo.Length; i++ ){
			_childInfo[ i ].gui.gameObject.SetActive( false );
		}
	}

	private CguiChangeSprite Tile( int idx )
	{
		if( idx < 0 || idx >= _iconNum ){
			return null;
		}
		return _childInfo[ (int)eChild.icon + idx ].gui as CguiChangeSprite;
	}
}
