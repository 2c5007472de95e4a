using UnityEngine;

/// <summary>
/// The line-up list of a gacha (flow gacha_list): one row per prize, with its icon, element,
/// level or stars, rate, box stock and kind icons. Its children are the rows (CguiChangeSprite
/// with a button), recycled as the list scrolls: row i shows the prize GetDispInfoStartIdx() + i.
/// Row fonts: 0 level, 1 stars, 2 rate, 3 box stock; row layers: 0 icon, 1 element, 2 new mark,
/// 3 bonus mark, 4 on the kind icons. Own fonts: 0 box stock of the whole gacha; own layers: 0
/// gacha type (a change sprite per CgachaData.eGachaType).
/// </summary>
public class CguiGlAll : CguiScrollBase
{
	private const int cRuiLayer = 4;
	private const float cRowHeight = 80f;

	/// <summary>
	/// What a prize's row shows, kept so that the row that shows the prize after a scroll shows it.
	/// </summary>
	private struct sInfo
	{
		public int		id;
		public string	lv;
		public string	star;
		public string	rate;
		public string	box;
		public bool		newFlag;
		public bool		bonus;
		public long[]	rui;
	}

	private sInfo[]		_info = new sInfo[ 0 ];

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
		_info = new sInfo[ num ];
		for( int i = 0; i < num; i++ ){
			_info[ i ].id = -1;
			_info[ i ].lv = _info[ i ].star = _info[ i ].rate = _info[ i ].box = "";
			_info[ i ].rui = new long[ 0 ];
		}
		// The menu reports the row pushed; IdOf turns it into the prize on that row.
		_menuCtrl.InitSetBtnNum( _childInfo.Length );
		for( int i = 0; i < _childInfo.Length; i++ ){
			_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetComponent<CbuttonCtrl>(), i );
		}
		UpdateSetInfo();
	}

	/// <summary>
	/// Shows a prize's level, stars, icon and element; id is what a push on it reports.
	/// </summary>
	public void SetGodInfo( int idx, int lv, int rarity, Sprite icon, Sprite element, int id )
	{
		if( idx < 0 || idx >= _info.Length ){
			return;
		}
		_info[ idx ].id = id;
		_info[ idx ].lv = lv > 0 ? lv.ToString() : "";
		_info[ idx ].star = rarity > 0 ? new string( '*', rarity ) : "";
		ShowInfo( idx );
		SetIcon( idx, icon );
		SetElement( idx, element );
	}

	/// <summary>
	/// Shows a prize's rate, marks and box stock; keeps its kind ids for the kind icons.
	/// </summary>
	public void SetInfo( int idx, int id, double rate, CguiCoIcnAll.eIconType type, bool newFlag, long[] rui, bool bonus, int boxNum, int boxMax )
	{
		if( idx < 0 || idx >= _info.Length ){
			return;
		}
		_info[ idx ].id = ( type == CguiCoIcnAll.eIconType.god ) ? id : -1;
		_info[ idx ].rui = rui != null ? rui : new long[ 0 ];
		_info[ idx ].rate = rate > 0 ? rate.ToString( "0.##" ) + "%" : "";
		_info[ idx ].box = boxMax > 0 ? boxNum + "/" + boxMax : "";
		_info[ idx ].newFlag = newFlag;
		_info[ idx ].bonus = bonus;
		ShowInfo( idx );
	}

	/// <summary>
	/// The first prize on show.
	/// </summary>
	public int GetDispInfoStartIdx()
	{
		return Mathf.Max( 0, GetOfsBtnIdx( Offset ) );
	}

	/// <summary>
	/// Shows a prize's icon, if the prize is on show.
	/// </summary>
	public void SetIcon( int idx, Sprite icon )
	{
		CguiChangeSprite row = Row( idx );
		if( row != null ){
			row.SetSprite( 0, icon );
		}
	}

	/// <summary>
	/// Shows a prize's element, if the prize is on show.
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
		return ( idx >= 0 && idx < _info.Length ) ? _info[ idx ].rui : new long[ 0 ];
	}

	/// <summary>
	/// Shows one kind icon of a prize, if the prize is on show.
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

	protected override void Init()
	{
		base.Init();
		m_dispObjRow = _childInfo.Length;
		m_endScrChildIdx = _childInfo.Length - 1;
		m_objSize = new Vector2( 0f, cRowHeight );
	}

	/// <summary>
	/// The rows now show the prizes from a new first one.
	/// </summary>
	protected override void UpdateMenuIdx()
	{
		for( int i = 0; i < _childInfo.Length; i++ ){
			ShowInfo( GetDispInfoStartIdx() + i );
		}
	}

	private void ShowInfo( int idx )
	{
		CguiChangeSprite row = Row( idx );
		if( row == null || idx >= _info.Length ){
			return;
		}
		row.SetText( 0, _info[ idx ].lv );
		row.SetText( 1, _info[ idx ].star );
		row.SetText( 2, _info[ idx ].rate );
		row.SetText( 3, _info[ idx ].box );
		row.SetLayerActive( 2, _info[ idx ].newFlag );
		row.SetLayerActive( 3, _info[ idx ].bonus );
	}

	private int IdOf( int row )
	{
		int idx = row < 0 ? -1 : GetDispInfoStartIdx() + row;
		return ( idx >= 0 && idx < _info.Length ) ? _info[ idx ].id : -1;
	}

	/// <summary>
	/// The row that shows a prize, or null when the prize is not on show.
	/// </summary>
	private CguiChangeSprite Row( int idx )
	{
		int row = idx - GetDispInfoStartIdx();
		if( idx < 0 || row < 0 || row >= _childInfo.Length ){
			return null;
		}
		return _childInfo[ row ].gui as CguiChangeSprite;
	}
}
