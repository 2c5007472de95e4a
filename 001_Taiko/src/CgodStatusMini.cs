/// <summary>
/// The small god status over the god box and the deck edit: the god's name and level, and buttons
/// to its full status, to training and back to the deck. GUIs: 0 the panel (CguiChangeSprite;
/// fonts 0 name, 1 level), 1 close, 2 status, 3 training, 4 return to the deck. The pushed button
/// closes the cover and is kept in pushNum.
/// </summary>
public class CgodStatusMini : CcoverBase
{
	public const int NOT_PUSH = 0;
	public const int BTN_STATUS = 1;
	public const int BTN_TRANING_TOP = 2;
	public const int BTN_RETURN_GODDECK = 3;

	private enum eGui
	{
		panel,
		close,
		status,
		training,
		deck,
	}

	private int _pushNum = NOT_PUSH;

	/// <summary>
	/// The button that closed the cover last (NOT_PUSH for close).
	/// </summary>
	public int pushNum
	{
		get { return _pushNum; }
	}

	/// <summary>
	/// The god shown; the panel shows it at once.
	/// </summary>
	public void SetGodParam( CgodParam param )
	{
		CguiChangeSprite panel = _stateMgr[ 0 ].GetGui( (int)eGui.panel ) as CguiChangeSprite;
		panel.SetText( 0, param.name );
		panel.SetText( 1, "Lv." + param.lv );
	}

	/// <summary>
	/// Opened from the deck edit, whose god is already in a deck: the button back to the deck
	/// (which opens the god box for that slot) is shown there only.
	/// </summary>
	public void SetDeckEdit( bool deckEdit )
	{
		_stateMgr[ 0 ].GetGui( (int)eGui.deck ).gameObject.SetActive( deckEdit );
	}

	/// <summary>
	/// In the tutorial only the button back to the deck answers.
	/// </summary>
	public void SetBtnTutorial()
	{
		_stateMgr[ 0 ].GetGui( (int)eGui.close ).GetButtonCtrl().SetBtnEnable( false );
		_stateMgr[ 0 ].GetGui( (int)eGui.status ).GetButtonCtrl().SetBtnEnable( false );
		_stateMgr[ 0 ].GetGui( (int)eGui.training ).GetButtonCtrl().SetBtnEnable( false );
	}

	public override void Open()
	{
		_pushNum = NOT_PUSH;
		for( int i = (int)eGui.close; i <= (int)eGui.deck; i++ ){
			_stateMgr[ 0 ].GetGui( i ).GetButtonCtrl().SetBtnEnable( true );
		}
		base.Open();
	}

	protected override void Run()
	{
		if( !_stateMgr[ 0 ].IsDraw( (int)eGui.close ) ){
			return;
		}
		int[] btn = { NOT_PUSH, BTN_STATUS, BTN_TRANING_TOP, BTN_RETURN_GODDECK };
		for( int i = 0; i < btn.Length; i++ ){
			if( _stateMgr[ 0 ].GetGui( (int)eGui.close + i ).GetButtonCtrl().IsPush() ){
				_pushNum = btn[ i ];
				Close();
				return;
			}
		}
	}
}
