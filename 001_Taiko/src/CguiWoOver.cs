using UnityEngine;

/// <summary>
/// The frame over the work list: its title on sprite layer 0, the category tabs (children 0 to 3,
/// registered as menu buttons 0 to 3) and each tab's update marker (children 4 to 7).
/// </summary>
public class CguiWoOver : CguiChangeSprite
{
	private const int	cTabNum = 4;					//!< タブ数.

	private int			_selectIdx;						//!< 選択中のタブ.

	/// <summary>
	/// Shows the tab as selected (full colour) and the others as idle.
	/// </summary>
	public void SetTabSelect( int idx )
	{
		_selectIdx = idx;
		for( int i=0; i<cTabNum; i++ ){
			CguiChangeSprite tab = _childInfo[ i ].gui as CguiChangeSprite;
			if( tab != null ){
				tab.SetSprite( 0, ( i == _selectIdx ) ? 0 : 1 );
			}
		}
	}

	/// <summary>
	/// Shows or hides a tab's update marker.
	/// </summary>
	public void SetTabUpdateIcn( int idx, bool enable )
	{
		if( idx < 0 || idx >= cTabNum ){
			return;
		}
		_childInfo[ cTabNum + idx ].gui.Hide( !enable );
	}

	/// <summary>
	/// A tab with nothing in it: it is greyed and cannot be pressed.
	/// </summary>
	public void SetDisableIdx( int idx )
	{
		if( idx < 0 || idx >= cTabNum ){
			return;
		}
		_menuCtrl.SetBtnEnable( idx, false );
		_childInfo[ idx ].gui.SetMasterColor( Color.gray );
	}

	/// <summary>
	/// Puts every tab back as it starts: pressable and in full colour, the first one selected.
	/// </summary>
	public void ResetPos()
	{
		for( int i=0; i<cTabNum; i++ ){
			_menuCtrl.SetBtnEnable( i, true );
			_childInfo[ i ].gui.SetMasterColor( Color.white );
		}
		SetTabSelect( 0 );
	}

	protected override void Init()
	{
		base.Init();
		if( _menuCtrl == null ){
			return;
		}
		_menuCtrl.InitSetBtnNum( cTabNum );
		for( int i=0; i<cTabNum; i++ ){
			_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetComponent<CbuttonCtrl>(), i );
		}
	}
}
