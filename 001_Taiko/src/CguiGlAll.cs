using UnityEngine;

/// <summary>
/// The line-up list of a gacha (flow gacha_list): one row per prize, with its icon, element,
/// level or stars, rate, box stock and kind icons. Its children are the rows (CguiChangeSprite
/// with a button); row i shows prize i. Row fonts: 0 level, 1 stars, 2 rate, 3 box stock; row
/// layers: 0 icon, 1 element, 2 new mark, 3 bonus mark, 4 on the kind icons. Own fonts: 0 box
/// stock of the whole gacha; own layers: 0 gacha type (a change sprite per CgachaData.eGachaType).
/// </summary>
public class CguiGlAll : CguiScrollBase
{
	private const int cRuiLayer = 4;

	private int[]		_id = new int[ 0 ];
	private long[][]	_rui = new long[ 0 ][];

	/// <summary>
	/// Shows the gacha's type.
	/// </summary>
	public void SetGachaType( CgachaData.eGachaType type )
	{
		if( _changeSprite != null && (int)type < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( 0 ), _changeSprite[ (int)type ] );
		}
	}

	/// <summary>
	/// Shows the box stock of the whole gacha.
	/// </summary>
	public void SetBoxNum( int num, int max )
	{
		_fontCtrl.GetFontObject( 0 ).SetText( num + "/" + max );
	}

	/// <summary>
	/// Makes room for the prizes.
	/// </summary>
	public override void InitSetObjectNum( int num )
	{
		base.InitSetObjectNum( num );
		_id = new int[ num ];
		_rui = new long[ num ][];
		for( int i = 0; i < num; i++ ){
			_id[ i ] = -1;
			_rui[ i ] = new long[ 0 ];
		}
		// The menu reports the prize number of the row pushed.
		_menuCtrl.InitSetBtnNum( _childInfo.Length );
		for( int i = 0; i < _childInfo.Length; i++ ){
			_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetComponent<CbuttonCtrl>(), i );
			UpdateChildDisp( i, i < num );
		}
	}

	/// <summary>
	/// Shows a prize's level, stars, icon and element; id is what a push on it reports.
	/// </summary>
	public void SetGodInfo( int idx, int lv, int rarity, Sprite icon, Sprite element, int id )
	{
		CguiChangeSprite row = Row( idx );
		if( idx >= 0 && idx < _id.Length ){
			_id[ idx ] = id;
		}
		if( row == null ){
			return;
		}
		row.SetText( 0, lv > 0 ? lv.ToString() : "" );
		row.SetText( 1, rarity > 0 ? new string( '*', rarity ) : "" );
		row.SetSprite( 0, icon );
		row.SetSprite( 1, element );
	}

	/// <summary>
	/// Shows a prize's rate, marks and box stock; keeps its kind ids for the kind icons.
	/// </summary>
	public void SetInfo( int idx, int id, double rate, CguiCoIcnAll.eIconType type, bool newFlag, long[] rui, bool bonus, int boxNum, int boxMax )
	{
		if( idx < 0 || idx >= _id.Length ){
			return;
		}
		_id[ idx ] = ( type == CguiCoIcnAll.eIconType.god ) ? id : -1;
		_rui[ idx ] = rui != null ? rui : new long[ 0 ];
		CguiChangeSprite row = Row( idx );
		if( row == null ){
			return;
		}
		row.SetText( 2, rate > 0 ? rate.ToString( "0.##" ) + "%" : "" );
		row.SetText( 3, boxMax > 0 ? boxNum + "/" + boxMax : "" );
		row.SetLayerActive( 2, newFlag );
		row.SetLayerActive( 3, bonus );
	}

	/// <summary>
	/// The first prize on show.
	/// </summary>
	public int GetDispInfoStartIdx()
	{
		return Mathf.Max( 0, GetOfsBtnIdx( Offset ) );
	}

	/// <summary>
	/// Shows a prize's icon.
	/// </summary>
	public void SetIcon( int idx, Sprite icon )
	{
		CguiChangeSprite row = Row( idx );
		if( row != null ){
			row.SetSprite( 0, icon );
		}
	}

	/// <summary>
	/// Shows a prize's element.
	/// </summary>
	public void SetElement( int idx, Sprite element )
	{
		CguiChangeSprite row = Row( idx );
		if( row != null ){
			row.SetSprite( 1, element );
		}
	}

	/// <summary>
	/// The kind ids of a prize.
	/// </summary>
	public long[] GetRuiId( int idx )
	{
		return ( idx >= 0 && idx < _rui.Length ) ? _rui[ idx ] : new long[ 0 ];
	}

	/// <summary>
	/// Shows one kind icon of a prize.
	/// </summary>
	public void SetRuiIcon( int idx, int no, Sprite icon )
	{
		CguiChangeSprite row = Row( idx );
		if( row != null ){
			row.SetSprite( cRuiLayer + no, icon );
		}
	}

	/// <summary>
	/// The character id of the row long pressed this frame, or -1.
	/// </summary>
	public int GetPressGodID()
	{
		return IdOf( _menuCtrl.GetLongPressBtn() );
	}

	/// <summary>
	/// The character id of the row pushed this frame, or -1.
	/// </summary>
	public int GetPushGodID()
	{
		return IdOf( _menuCtrl.GetPushBtn() );
	}

	private int IdOf( int idx )
	{
		return ( idx >= 0 && idx < _id.Length ) ? _id[ idx ] : -1;
	}

	private CguiChangeSprite Row( int idx )
	{
		if( idx < 0 || idx >= _childInfo.Length ){
			return null;
		}
		return _childInfo[ idx ].gui as CguiChangeSprite;
	}
}
