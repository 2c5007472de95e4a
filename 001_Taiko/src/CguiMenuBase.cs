using UnityEngine;

/// <summary>
/// A GUI whose children hold its buttons: the children's buttons are registered in its CmenuCtrl in
/// child order (button 0 is the first child with a button), each reporting its child's number.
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
		int btnNum = 0;
		for( int i=0; i<_childInfo.Length; i++ ){
			CbuttonCtrl btn = _childInfo[ i ].gui != null ? _childInfo[ i ].gui.GetComponent<CbuttonCtrl>() : null;
			if( btn != null ){
				_menuCtrl.SetBtnInfo( btnNum++, btn, i );
			}
		}
	}
}
