/// <summary>
/// Top bar of an event window: its heading (layer 0, a change sprite by type) and its tabs (the
/// children), of which one is selected; touching a tab selects it.
/// </summary>
public class CguiIEWwindowUp : CguiAe
{
	/// <summary>
	/// The window's kind, in the order of the change sprites.
	/// </summary>
	public enum eType
	{
		reward,
		ranking,
	}

	private int					_tabNum = 0;
	private int					_selectTab = 0;

	/// <summary>
	/// Shows the heading of a kind.
	/// </summary>
	public void SetType( eType type )
	{
		if( (int)type < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( 0 ), _changeSprite[ (int)type ] );
		}
	}

	/// <summary>
	/// Shows the first num tabs, hides the others and selects the first.
	/// </summary>
	public void InitSetTabNum( int num )
	{
		_tabNum = num;
		_menuCtrl.InitSetBtnNum( num );
		for( int i=0; i<_childInfo.Length; i++ ){
			_childInfo[ i ].gui.Hide( i >= num );
			if( i < num ){
				_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetButtonCtrl(), i );
			}
		}
		SelectTab( 0 );
	}

	/// <summary>
	/// Shows a tab's word.
	/// </summary>
	public void SetTabStr( int idx, string text )
	{
		CguiIEWtab tab = _childInfo[ idx ].gui as CguiIEWtab;
		tab.SetStr( text );
	}

	/// <summary>
	/// The selected tab.
	/// </summary>
	public int GetSelectTabIdx()
	{
		return _selectTab;
	}

	private void SelectTab( int idx )
	{
		_selectTab = idx;
		for( int i=0; i<_tabNum && i<_childInfo.Length; i++ ){
			CguiIEWtab tab = _childInfo[ i ].gui as CguiIEWtab;
			tab.SetSprite( i == idx );
		}
	}

	protected override void Run()
	{
		base.Run();

		int push = _menuCtrl.GetPushBtn();
		if( push != -1 ){
			SelectTab( push );
		}
	}
}
