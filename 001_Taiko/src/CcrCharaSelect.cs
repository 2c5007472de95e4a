using System.Collections.Generic;
using mt.ui;
using UnityEngine;

/// <summary>
/// The character pick over the deck edit: a row per character in the chara box (its name and
/// level on the row's Text), and a close button (GUI 0). A push on a row picks the character; a
/// long press asks for its status. Characters switched off with SetEnableStudent do not answer.
/// </summary>
public class CcrCharaSelect : CcoverBase
{
	private const float				cRowHeight = 100f;

	private enum eGui
	{
		close,
	}

	[SerializeField]
	private GameObject				_row = null;
	[SerializeField]
	private Transform				_list = null;
	[SerializeField]
	private CmenuCtrl				_menu = null;

	private List<GameObject>		_rows = new List<GameObject>();
	private List<CcharaParam>		_params = new List<CcharaParam>();
	private HashSet<int>			_disable = new HashSet<int>();
	private CmtUIEventSystem		_input = null;

	/// <summary>
	/// Lets a character (by its master id) be picked, or not.
	/// </summary>
	public void SetEnableStudent( int charaID, bool enable )
	{
		if( enable ){
			_disable.Remove( charaID );
		} else {
			_disable.Add( charaID );
		}
	}

	/// <summary>
	/// The character picked this frame, or null.
	/// </summary>
	public CcharaParam GetPushCharaCp()
	{
		return GetCp( _menu.GetPushBtn() );
	}

	/// <summary>
	/// The character whose status is asked for (long press) this frame, or null.
	/// </summary>
	public CcharaParam GetPushCharaStatusCp()
	{
		return GetCp( _menu.GetLongPressBtn() );
	}

	/// <summary>
	/// Lists the chara box's characters, then opens.
	/// </summary>
	public override void Open()
	{
		for( int i=0; i<_rows.Count; i++ ){
			Destroy( _rows[ i ] );
		}
		_rows.Clear();
		_params.Clear();
		for( int i=0; CcharaBox.Instance != null && CcharaBox.Instance.GetParam( i ) != null; i++ ){
			_params.Add( CcharaBox.Instance.GetParam( i ) );
		}
		_menu.InitSetBtnNum( _params.Count );
		for( int i=0; i<_params.Count; i++ ){
			GameObject row = Instantiate( _row, _list );
			row.name = "row" + i;
			row.transform.localPosition = new Vector3( 0f, -i * cRowHeight, 0f );
			row.SetActive( true );
			row.GetComponentInChildren<UnityEngine.UI.Text>().text = _params[ i ].name + " Lv." + _params[ i ].lv;
			CbuttonCtrl btn = row.GetComponent<CbuttonCtrl>();
			btn.SetEventSystem( _input );
			_menu.SetBtnInfo( i, btn, i );
			_rows.Add( row );
		}
		base.Open();
	}

	/// <summary>
	/// Closes, with the rows.
	/// </summary>
	public override void Close()
	{
		for( int i=0; i<_rows.Count; i++ ){
			_rows[ i ].SetActive( false );
		}
		base.Close();
	}

	public override void SetGuiInput( CmtUIEventSystem input )
	{
		_input = input;
		for( int i=0; i<_rows.Count; i++ ){
			_rows[ i ].GetComponent<CbuttonCtrl>().SetEventSystem( input );
		}
		base.SetGuiInput( input );
	}

	protected override void Run()
	{
		if( _stateMgr[ 0 ].IsDraw( (int)eGui.close ) && _stateMgr[ 0 ].GetGui( (int)eGui.close ).GetButtonCtrl().IsPush() ){
			Close();
		}
	}

	private CcharaParam GetCp( int idx )
	{
		if( idx < 0 || idx >= _params.Count || !_rows[ idx ].activeSelf || _disable.Contains( _params[ idx ].charaID ) ){
			return null;
		}
		return _params[ idx ];
	}
}
