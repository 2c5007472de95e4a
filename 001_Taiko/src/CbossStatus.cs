/// <summary>
/// The boss status cover, opened from the summon schedule: the boss's number and how often the
/// player has beaten it, in the boss's colour. GUIs: 0 the panel (CguiChangeSprite; fonts 0 boss,
/// 1 down count; change sprites by colour), 1 close. The close button closes the cover.
/// </summary>
public class CbossStatus : CcoverBase
{
	private enum eGui
	{
		panel,
		close,
	}

	/// <summary>
	/// The boss shown and its colour (a change sprite number); the panel shows it at once.
	/// </summary>
	public void SetBossID( int bossID, int color )
	{
		CguiChangeSprite panel = _stateMgr[ 0 ].GetGui( (int)eGui.panel ) as CguiChangeSprite;
		CenemyParam param = CenemyBox.Instance.GetParam( (long)bossID );
		panel.SetText( 0, "Boss " + bossID );
		panel.SetText( 1, "Down " + ( param != null ? param.downCount : 0 ) );
		panel.SetSprite( 0, color );
	}

	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.close ) ){
			return;
		}
		if( _stateMgr[ 0 ].GetGui( (int)eGui.close ).GetButtonCtrl().IsPush() ){
			Close();
		}
	}
}
