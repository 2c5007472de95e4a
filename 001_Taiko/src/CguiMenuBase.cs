using UnityEngine;

/// <summary>
/// A GUI whose children are its buttons: each child's button is registered in its CmenuCtrl under
/// the child's number.
/// </summary>
public class CguiMenuBase : CguiAe
{
	protected override void Init()
	{
		base.Init();

		if( _menuCtrl == null ){
			return;
		}
		_menuCtrl.InitSetBtnNum( _childInfo.Length );
		for( int i=0; i<_childInfo.Length; i++ ){
			if( _childInfo[ i ].gui != null ){
				_menuCtrl.SetBtnInfo( i, _childInfo[ i ].gui.GetComponent<CbuttonCtrl>(), i );
			}
		}
	}
}
