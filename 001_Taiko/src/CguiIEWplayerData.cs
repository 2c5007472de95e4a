using UnityEngine;

/// <summary>
/// One row of an event ranking: the player's place, name, rank and points, the god they lead with
/// (child 0: its icon, with its level, stars, element and kinds on layers) and their character
/// (child 1). The row itself is button 0, the god button 1 and the character button 2.
/// </summary>
public class CguiIEWplayerData : CguiAe
{
	private enum eChild
	{
		god,
		chara,
	}

	private enum eLayer
	{
		god_element,
		chara_element,
		star,		// The stars follow: star, star + 1, ...
		rui = star + cStarMax,	// The kinds follow the same way.
	}

	private enum eFont
	{
		ranking,
		name,
		rank,
		point,
		god_lv,
		chara_lv,
	}

	private const int			cStarMax = 5;
	private const int			cRuiMax = 3;

	/// <summary>
	/// Shows the player's place, name, rank and points.
	/// </summary>
	public void SetRanking( string name, int rank, int ranking, long point )
	{
		SetText( eFont.ranking, ranking.ToString() );
		SetText( eFont.name, name );
		SetText( eFont.rank, "Rank " + rank );
		SetText( eFont.point, point + "pt" );
	}

	/// <summary>
	/// Shows the god: its icon, level, stars and element.
	/// </summary>
	public void SetGod( Sprite icon, int lv, int starNum, Sprite element, int godID )
	{
		CguiCoItemSet gui = _childInfo[ (int)eChild.god ].gui as CguiCoItemSet;
		gui.SetItem( icon, godID, eItemCategory.mat );
		SetText( eFont.god_lv, "Lv." + lv );
		for( int i=0; i<cStarMax; i++ ){
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.star + i ), i < starNum );
		}
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.god_element ), element );
	}

	/// <summary>
	/// Shows the god's kinds; the places past them are hidden.
	/// </summary>
	public void SetGodRui( Sprite[] rui )
	{
		for( int i=0; i<cRuiMax; i++ ){
			int layerIdx = ConvLayerIdx( (int)eLayer.rui + i );
			_ae.SetLayerActive( layerIdx, i < rui.Length );
			if( i < rui.Length ){
				_ae.SetLayerSprite( layerIdx, rui[ i ] );
			}
		}
	}

	/// <summary>
	/// Shows the character: its icon, level and element.
	/// </summary>
	public void SetChara( int charaID, Sprite icon, int lv, Sprite element )
	{
		CguiCoItemSet gui = _childInfo[ (int)eChild.chara ].gui as CguiCoItemSet;
		gui.SetItem( icon, charaID, eItemCategory.mat );
		SetText( eFont.chara_lv, "Lv." + lv );
		_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.chara_element ), element );
	}

	/// <summary>
	/// Drops the presses in progress.
	/// </summary>
	public void BtnClear()
	{
		_menuCtrl.ClearBtnAll();
	}

	private void SetText( eFont font, string text )
	{
		_fontCtrl.GetFontObject( (int)font ).SetText( text );
	}

	protected override void Init()
	{
		base.Init();

		_menuCtrl.InitSetBtnNum( 3 );
		_menuCtrl.SetBtnInfo( 0, _buttonCtrl, 0 );
		_menuCtrl.SetBtnInfo( 1, _childInfo[ (int)eChild.god ].gui.GetButtonCtrl(), 1 );
		_menuCtrl.SetBtnInfo( 2, _childInfo[ (int)eChild.chara ].gui.GetButtonCtrl(), 2 );
	}
}
