using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The area top's carousel: one button per summon area on a ring that scrolls along x and loops,
/// and the banners below it. A button is a copy of the row template under the list, with its icon
/// (Image) and the area's number (Text); the GUI's CmenuCtrl reports it by index. The banners are
/// two buttons with their own CmenuCtrl; fonts 0 and 1 show the banner's open dates.
/// </summary>
public class CguiIkMnTop : CguiChangeSprite
{
	/// <summary>
	/// The distance between two buttons on the ring.
	/// </summary>
	private const float	c_btnSpace = 100f;

	/// <summary>
	/// The scroll speed of the snap animation, per second.
	/// </summary>
	private const float	c_animSpeed = 1000f;

	[SerializeField] private GameObject		_row;
	[SerializeField] private Transform		_list;
	[SerializeField] private GameObject		_bannerRoot;
	[SerializeField] private CmenuCtrl		_bannerMenu;
	[SerializeField] private CbuttonCtrl[]	_bannerBtn;

	private List<GameObject>	_rows = new List<GameObject>();
	private bool[]				_lock = new bool[ 0 ];
	private int[]				_type = new int[ 0 ];
	private long[]				_id = new long[ 0 ];

	private float				_x;
	private float				_target;
	private bool				_anim;

	/// <summary>
	/// The ring's scroll position now.
	/// </summary>
	public float X
	{
		get { return _x; }
	}

	/// <summary>
	/// Makes the buttons, one per area, all unlocked and without icon until SetIcon.
	/// </summary>
	public void SetBtnNum( int num )
	{
		for( int i = 0; i < _rows.Count; i++ ){
			Destroy( _rows[ i ] );
		}
		_rows.Clear();
		_lock = new bool[ num ];
		_type = new int[ num ];
		_id = new long[ num ];

		_menuCtrl.InitSetBtnNum( num );
		for( int i = 0; i < num; i++ ){
			GameObject row = Instantiate( _row, _list );
			row.name = "area" + i;
			row.SetActive( true );
			CbuttonCtrl btn = row.GetComponent<CbuttonCtrl>();
			btn.SetEventSystem( _eventSystem );
			_menuCtrl.SetBtnInfo( i, btn, i );
			_rows.Add( row );
		}
		SetPositionX( _x );
	}

	/// <summary>
	/// Shows an area on its button: the icon, the area's number and whether it is locked; keeps its
	/// type and id.
	/// </summary>
	public void SetIcon( int btnNo, Sprite icon, bool lockFlg, int type, long id )
	{
		_lock[ btnNo ] = lockFlg;
		_type[ btnNo ] = type;
		_id[ btnNo ] = id;

		GameObject row = _rows[ btnNo ];
		UnityEngine.UI.Image image = row.GetComponentInChildren<UnityEngine.UI.Image>();
		if( image != null ){
			image.sprite = icon;
		}
		row.GetComponentInChildren<UnityEngine.UI.Text>().text = "Area " + id + ( lockFlg ? " (locked)" : "" );
	}

	/// <summary>
	/// Whether the area on a button is locked.
	/// </summary>
	public bool GetLock( int btnNo )
	{
		return _lock[ btnNo ];
	}

	/// <summary>
	/// The type (AreaTopMasterData.type) of the area on a button.
	/// </summary>
	public int GetType( int btnNo )
	{
		return _type[ btnNo ];
	}

	/// <summary>
	/// The area top id of the area on a button.
	/// </summary>
	public long GetCosmosID( int btnNo )
	{
		return _id[ btnNo ];
	}

	/// <summary>
	/// Scrolls the ring: button i sits at i * space + x, wrapped so the ring loops around the
	/// centre. The GUI itself stays where it is.
	/// </summary>
	public new void SetPositionX( float x )
	{
		_x = x;
		float len = _rows.Count * c_btnSpace;
		for( int i = 0; i < _rows.Count; i++ ){
			float px = i * c_btnSpace + x;
			px -= Mathf.Floor( ( px + len * 0.5f ) / len ) * len;
			Vector3 pos = _rows[ i ].transform.localPosition;
			pos.x = px;
			_rows[ i ].transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Lets the buttons answer or not (a drag is not a tap).
	/// </summary>
	public void SetBtnEnabled( bool enable )
	{
		_menuCtrl.SetBtnEnableAll( enable );
	}

	/// <summary>
	/// Starts scrolling the ring to a position.
	/// </summary>
	public void StartAnim( float x )
	{
		_target = x;
		_anim = true;
	}

	/// <summary>
	/// Starts scrolling the ring so that a button comes to the centre.
	/// </summary>
	public void StartAnim( int btnNo )
	{
		float len = _rows.Count * c_btnSpace;
		float target = -btnNo * c_btnSpace;
		// Take the shorter way round the ring.
		while( target - _x > len * 0.5f ){
			target -= len;
		}
		while( _x - target > len * 0.5f ){
			target += len;
		}
		StartAnim( target );
	}

	/// <summary>
	/// Whether the ring has stopped.
	/// </summary>
	public bool IsEnd()
	{
		return !_anim;
	}

	/// <summary>
	/// Puts the ring where its animation would end.
	/// </summary>
	public void SkipAnim()
	{
		if( _anim ){
			_anim = false;
			SetPositionX( _target );
		}
	}

	/// <summary>
	/// The area on a button has been chosen: no button answers any more.
	/// </summary>
	public void PlayFix( int btnNo )
	{
		_menuCtrl.SetBtnEnableAll( false );
		Vector3 pos = _rows[ btnNo ].transform.localPosition;
		pos.z = -10f;
		_rows[ btnNo ].transform.localPosition = pos;
	}

	/// <summary>
	/// Hides or shows the banners.
	/// </summary>
	public void HideBanner( bool hide )
	{
		_bannerRoot.SetActive( !hide );
	}

	/// <summary>
	/// The banner pushed this frame, or -1.
	/// </summary>
	public int GetPushBanner()
	{
		return _bannerMenu.GetPushBtn();
	}

	/// <summary>
	/// One banner image: the first banner shows it and the second is hidden.
	/// </summary>
	public void SetBanner( Sprite banner )
	{
		SetBannerSprite( 0, banner );
		_bannerBtn[ 1 ].gameObject.SetActive( false );
	}

	/// <summary>
	/// Two banner images, one on each banner.
	/// </summary>
	public void SetBanner( Sprite banner0, Sprite banner1 )
	{
		SetBannerSprite( 0, banner0 );
		SetBannerSprite( 1, banner1 );
		_bannerBtn[ 1 ].gameObject.SetActive( true );
	}

	/// <summary>
	/// The banner's open period.
	/// </summary>
	public void SetText( string startDate, string endDate )
	{
		SetText( 0, startDate );
		SetText( 1, endDate );
	}

	public override void SetEventSystem( mt.ui.CmtUIEventSystem eventSystem )
	{
		base.SetEventSystem( eventSystem );
		for( int i = 0; i < _rows.Count; i++ ){
			_rows[ i ].GetComponent<CbuttonCtrl>().SetEventSystem( eventSystem );
		}
		for( int i = 0; i < _bannerBtn.Length; i++ ){
			_bannerBtn[ i ].SetEventSystem( eventSystem );
		}
	}

	protected override void Init()
	{
		base.Init();
		_bannerMenu.InitSetBtnNum( _bannerBtn.Length );
		for( int i = 0; i < _bannerBtn.Length; i++ ){
			_bannerMenu.SetBtnInfo( i, _bannerBtn[ i ], i );
		}
	}

	protected override void Run()
	{
		base.Run();
		if( !_anim ){
			return;
		}
		float step = c_animSpeed * Time.deltaTime;
		if( Mathf.Abs( _target - _x ) <= step ){
			_anim = false;
			SetPositionX( _target );
		}
		else{
			SetPositionX( _x + ( _target > _x ? step : -step ) );
		}
	}

	private void SetBannerSprite( int bannerNo, Sprite sprite )
	{
		UnityEngine.UI.Image image = _bannerBtn[ bannerNo ].GetComponent<UnityEngine.UI.Image>();
		if( image != null ){
			image.sprite = sprite;
		}
	}
}
