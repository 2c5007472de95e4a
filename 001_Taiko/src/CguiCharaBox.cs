using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The chara box's list: one row a character in the box's order, each showing the character's
/// name and level, its icon, its element icon and a mark when it is in the deck, and answering
/// through the list's CmenuCtrl by its index.
/// </summary>
public class CguiCharaBox : CguiObject
{
	/// <summary>
	/// What the getters answer when nothing was pushed.
	/// </summary>
	public const int NOT_PUSH = -1;

	/// <summary>
	/// Distance between two rows.
	/// </summary>
	private const float c_rowHeight = 100f;

	[SerializeField]
	private GameObject _row;
	[SerializeField]
	private Transform _list;

	private List<GameObject> _rows = new List<GameObject>();
	private CbuttonCtrl _scrollPad;
	private eFlowList _prevFlow = eFlowList.non;

	/// <summary>
	/// Keeps the flow the box was opened from.
	/// </summary>
	public void SetPrevFlow( eFlowList prevFlow )
	{
		_prevFlow = prevFlow;
	}

	/// <summary>
	/// Keeps the pad that scrolls the list.
	/// </summary>
	public void SetScrollPad( CbuttonCtrl scrollPad )
	{
		_scrollPad = scrollPad;
	}

	/// <summary>
	/// Builds one row a character, each a button of the list's menu answering its index.
	/// </summary>
	public void InitSetObjectNum( int num )
	{
		for( int i = 0; i < _rows.Count; i++ ){
			Destroy( _rows[ i ] );
		}
		_rows.Clear();

		_menuCtrl.InitSetBtnNum( num );
		for( int i = 0; i < num; i++ ){
			GameObject row = Instantiate( _row, _list );
			row.name = "row" + i;
			row.transform.localPosition = new Vector3( 0f, -i * c_rowHeight, 0f );
			row.SetActive( true );
			CbuttonCtrl btn = row.GetComponent<CbuttonCtrl>();
			btn.SetEventSystem( _eventSystem );
			_menuCtrl.SetBtnInfo( i, btn, i );
			_rows.Add( row );
		}
	}

	/// <summary>
	/// Hands the rows' buttons the input gate as well as the box's own.
	/// </summary>
	public override void SetEventSystem( mt.ui.CmtUIEventSystem eventSystem )
	{
		base.SetEventSystem( eventSystem );
		for( int i = 0; i < _rows.Count; i++ ){
			_rows[ i ].GetComponent<CbuttonCtrl>().SetEventSystem( eventSystem );
		}
	}

	/// <summary>
	/// Shows a row's character name (from the master data; its number without a row) and level,
	/// and its icon when one is given.
	/// </summary>
	public void SetCharaInfo( int idx, int charaID, int lv, Sprite tex )
	{
		elrinex.entity.StudentMasterData master = Cserver.GetMasterChara( charaID );
		string name = master != null ? master.name : "No." + charaID;
		_rows[ idx ].transform.Find( "name" ).GetComponent<Text>().text = name + " Lv." + lv;
		if( tex != null ){
			SetCharaIcon( idx, tex );
		}
	}

	/// <summary>
	/// Shows or hides a row's in-deck mark.
	/// </summary>
	public void SetUseIcon( int idx, bool use )
	{
		_rows[ idx ].transform.Find( "use" ).gameObject.SetActive( use );
	}

	public void SetCharaIcon( int idx, Sprite tex )
	{
		_rows[ idx ].transform.Find( "icon" ).GetComponent<Image>().sprite = tex;
	}

	public void SetElementIcon( int idx, Sprite tex )
	{
		_rows[ idx ].transform.Find( "element" ).GetComponent<Image>().sprite = tex;
	}

	/// <summary>
	/// Index of the first row shown; every row is built, so the list starts at the first.
	/// </summary>
	public int GetDispInfoStartIdx()
	{
		return 0;
	}

	public int GetPushBoxIdx()
	{
		return _menuCtrl.GetPushBtn();
	}

	public int GetPressBoxIdx()
	{
		return _menuCtrl.GetLongPressBtn();
	}

	public void EnableBtn( bool enable )
	{
		_menuCtrl.SetBtnEnableAll( enable );
	}
}
