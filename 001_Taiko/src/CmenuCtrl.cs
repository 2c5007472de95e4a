using UnityEngine;

/// <summary>
/// The buttons of one GUI by index: which one was pushed or long pressed this frame, and switching
/// them on and off.
/// </summary>
public class CmenuCtrl : MonoBehaviour
{
	/// <summary>
	/// A registered button and the number it reports.
	/// </summary>
	private struct sBtnInfo
	{
		public CbuttonCtrl		ctrl;
		public int				id;
	}

	private sBtnInfo[]			_btn = new sBtnInfo[ 0 ];

	/// <summary>
	/// Buttons that the prefab lists for a GUI with no code of its own to register them; each
	/// reports its index. With none listed, Awake leaves what a GUI registers untouched.
	/// </summary>
	[SerializeField] private CbuttonCtrl[]	_btnList = new CbuttonCtrl[ 0 ];

	private void Awake()
	{
		if( _btnList.Length == 0 ){
			return;
		}
		InitSetBtnNum( _btnList.Length );
		for( int i=0; i<_btnList.Length; i++ ){
			SetBtnInfo( i, _btnList[ i ], i );
		}
	}

	/// <summary>
	/// Makes room for the buttons; earlier ones are dropped.
	/// </summary>
	public void InitSetBtnNum( int num )
	{
		_btn = new sBtnInfo[ num ];
		for( int i=0; i<num; i++ ){
			_btn[ i ].id = -1;
		}
	}

	/// <summary>
	/// Registers the button at an index, with the number that it reports.
	/// </summary>
	public void SetBtnInfo( int idx, CbuttonCtrl ctrl, int id )
	{
		if( idx < 0 || idx >= _btn.Length ){
			return;
		}
		_btn[ idx ].ctrl = ctrl;
		_btn[ idx ].id = id;
	}

	/// <summary>
	/// The number of the button pushed this frame, or -1.
	/// </summary>
	public int GetPushBtn()
	{
		for( int i=0; i<_btn.Length; i++ ){
			if( _btn[ i ].ctrl != null && _btn[ i ].ctrl.IsPush() ){
				return _btn[ i ].id;
			}
		}
		return -1;
	}

	/// <summary>
	/// The number of the button long pressed this frame, or -1.
	/// </summary>
	public int GetLongPressBtn()
	{
		for( int i=0; i<_btn.Length; i++ ){
			if( _btn[ i ].ctrl != null && _btn[ i ].ctrl.IsLongPress() ){
				return _btn[ i ].id;
			}
		}
		return -1;
	}

	/// <summary>
	/// Switches the button at an index on or off.
	/// </summary>
	public void SetBtnEnable( int idx, bool enable )
	{
		if( idx < 0 || idx >= _btn.Length || _btn[ idx ].ctrl == null ){
			return;
		}
		_btn[ idx ].ctrl.SetBtnEnable( enable );
	}

	/// <summary>
	/// Switches every button on or off.
	/// </summary>
	public void SetBtnEnableAll( bool enable )
	{
		for( int i=0; i<_btn.Length; i++ ){
			SetBtnEnable( i, enable );
		}
	}

	/// <summary>
	/// Drops the presses in progress.
	/// </summary>
	public void ClearBtnAll()
	{
		for( int i=0; i<_btn.Length; i++ ){
			if( _btn[ i ].ctrl != null ){
				_btn[ i ].ctrl.Clear();
			}
		}
	}
}
