/// <summary>
/// The character status cover: one character's name, level and stats over the flow. GUIs: 0 the
/// panel (CguiChangeSprite; fonts 0 name, 1 level, 2 hp, 3 defence), 1 the close button.
/// </summary>
public class CgodStatus : CcoverBase
{
	private enum eGui
	{
		panel,
		close,
	}

	/// <summary>
	/// The character shown; the panel shows it at once.
	/// </summary>
	public void SetGodParam( CgodParam param )
	{
		CguiChangeSprite panel = _stateMgr[ 0 ].GetGui( (int)eGui.panel ) as CguiChangeSprite;
		panel.SetText( 0, param.name );
		panel.SetText( 1, "Lv." + param.lv );
		panel.SetText( 2, param.hp.ToString() );
		panel.SetText( 3, param.def.ToString() );
	}

	private long _uniqueID;
	private bool _favo;

	/// <summary>
	/// The god the status is about and its favourite flag, as the box holds them.
	/// </summary>
	public void SetUniqueData( long uniqueID, bool favo )
	{
		_uniqueID = uniqueID;
		_favo = favo;
	}

	/// <summary>
	/// Shows the god of the box with this unique ID.
	/// </summary>
	public void SetGodUniqueId( long uniqueID )
	{
		_uniqueID = uniqueID;
		SetGodParam( CgodBox.Instance.GetParam( uniqueID ) );
	}

	/// <summary>
	/// Closes on the close button or the back key.
	/// </summary>
	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.close ) ){
			return;
		}
		if( _stateMgr[ 0 ].GetGui( (int)eGui.close ).GetButtonCtrl().IsPush() || UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.Escape ) ){
			Close();
		}
	}
}
