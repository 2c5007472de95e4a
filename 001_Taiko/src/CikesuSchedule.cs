/// <summary>
/// The summon schedule cover over the area top. GUIs: 0 close, 1 summon (goes on to the summon),
/// 2 boss (the boss status of the first boss the player has met; nothing when none). Close and summon close the
/// cover; what was pushed stays until it opens again. While the boss status is up, the menu frame
/// set with SetCont is hidden.
/// </summary>
public class CikesuSchedule : CcoverBase
{
	private enum eGui
	{
		close,
		ikesu,
		boss,
	}

	private CguiCoCont	_cont;
	private bool		_pushEnd;
	private bool		_ikesu;
	private bool		_bossStatus;
	private long		_bossID;

	/// <summary>
	/// The main menu's frame that the cover's screens show on.
	/// </summary>
	public void SetCont( CguiCoCont cont )
	{
		_cont = cont;
	}

	/// <summary>
	/// Whether the summon button closed the cover.
	/// </summary>
	public bool IsIkesu()
	{
		return _ikesu;
	}

	/// <summary>
	/// Whether the close button closed the cover.
	/// </summary>
	public bool IsPushEnd()
	{
		return _pushEnd;
	}

	/// <summary>
	/// Whether the boss status was asked for and is not over yet.
	/// </summary>
	public bool IsBossStatus()
	{
		return _bossStatus;
	}

	/// <summary>
	/// The boss asked for (0 when none is).
	/// </summary>
	public long GetBossID()
	{
		return _bossID;
	}

	/// <summary>
	/// The boss status has closed: the frame and the schedule's buttons come back.
	/// </summary>
	public void EndBossStatus()
	{
		_bossStatus = false;
		_bossID = 0;
		if( _cont != null ){
			_cont.Hide( false );
		}
		SetBtnEnable( true );
	}

	public override void Open()
	{
		_pushEnd = false;
		_ikesu = false;
		_bossStatus = false;
		_bossID = 0;
		SetBtnEnable( true );
		base.Open();
	}

	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.close ) || _bossStatus ){
			return;
		}
		if( IsPush( eGui.close ) ){
			_pushEnd = true;
			Close();
		}
		else if( IsPush( eGui.ikesu ) ){
			_ikesu = true;
			Close();
		}
		else if( IsPush( eGui.boss ) ){
			// No boss status while the enemy box is not set up or holds no boss.
			CenemyParam param = ( CenemyBox.Instance != null ) ? CenemyBox.Instance.GetParam( 0 ) : null;
			if( param != null ){
				_bossID = param.uniqueID;
				_bossStatus = true;
				SetBtnEnable( false );
				if( _cont != null ){
					_cont.Hide( true );
				}
			}
		}
	}

	private bool IsPush( eGui gui )
	{
		return _stateMgr[ 0 ].GetGui( (int)gui ).GetButtonCtrl().IsPush();
	}

	private void SetBtnEnable( bool enable )
	{
		for( int i = (int)eGui.close; i <= (int)eGui.boss; i++ ){
			_stateMgr[ 0 ].GetGui( i ).GetButtonCtrl().SetBtnEnable( enable );
		}
	}
}
