using UnityEngine;
using System.Collections.Generic;
using elrinex.entity;

/// <summary>
/// The god box's list: one row a god, in the box's visible order (filter and sort applied), each
/// showing the god's name and level and answering through the list's CmenuCtrl by its index; and
/// the button that opens the sort window.
/// </summary>
public class CgodBoxGuiManager : MonoBehaviour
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
	[SerializeField]
	private CmenuCtrl _menu;
	[SerializeField]
	private CbuttonCtrl _sortBtn;

	private List<GameObject> _rows = new List<GameObject>();
	private List<bool> _limit = new List<bool>();
	private mt.ui.CmtUIEventSystem _input;
	private eFlowList _prevFlow = eFlowList.non;

	/// <summary>
	/// Builds the rows for the flow the chosen god goes to next (non: just the box).
	/// </summary>
	public void Initialize( eFlowList nextFlow )
	{
		CgodBox.Instance.GodUpdateSort();
		ReSetting( nextFlow );
	}

	/// <summary>
	/// Builds the rows again from the box's visible list.
	/// </summary>
	public void ReSetting( eFlowList nextFlow )
	{
		for( int i = 0; i < _rows.Count; i++ ){
			Destroy( _rows[ i ] );
		}
		_rows.Clear();
		_limit.Clear();

		// Only the gods the filter lets through are in the visible list.
		int num = 0;
		while( CgodBox.Instance.GetParam( num ) != null ){
			num++;
		}
		_menu.InitSetBtnNum( num );
		for( int i = 0; i < num; i++ ){
			CgodParam param = CgodBox.Instance.GetParam( i );
			GameObject row = Instantiate( _row, _list );
			row.name = "row" + i;
			row.transform.localPosition = new Vector3( 0f, -i * c_rowHeight, 0f );
			row.SetActive( true );
			row.GetComponentInChildren<UnityEngine.UI.Text>().text = param.name + " Lv." + param.lv;
			CbuttonCtrl btn = row.GetComponent<CbuttonCtrl>();
			btn.SetEventSystem( _input );
			_menu.SetBtnInfo( i, btn, i );
			_rows.Add( row );
			_limit.Add( IsLimit( param, nextFlow ) );
		}
	}

	public void SetPrevFlow( eFlowList prevFlow )
	{
		_prevFlow = prevFlow;
	}

	public void SetGuiInput( mt.ui.CmtUIEventSystem input )
	{
		_input = input;
		for( int i = 0; i < _rows.Count; i++ ){
			_rows[ i ].GetComponent<CbuttonCtrl>().SetEventSystem( input );
		}
		_sortBtn.SetEventSystem( input );
	}

	/// <summary>
	/// The rows do not scroll in this build; the scroll gate has nothing to drive.
	/// </summary>
	public void SetScrollInput( mt.ui.CmtUIEventSystem input )
	{
	}

	public void BoxOpen()
	{
		_list.gameObject.SetActive( true );
		EnableBtn( true );
	}

	public void BoxEndProc()
	{
		EnableBtn( false );
	}

	public void UnloadFile()
	{
	}

	/// <summary>
	/// The position of the row of the rarest god (the first of them), for the tutorial's pointer.
	/// </summary>
	public Vector3 GetMostRareGodPos()
	{
		int best = -1;
		int rarity = int.MinValue;
		for( int i = 0; i < _rows.Count; i++ ){
			CgodParam param = CgodBox.Instance.GetParam( i );
			if( param.godRarityID > rarity ){
				rarity = param.godRarityID;
				best = i;
			}
		}
		return best < 0 ? Vector3.zero : _rows[ best ].transform.position;
	}

	/// <summary>
	/// The index of the god whose row was tapped this frame, or NOT_PUSH.
	/// </summary>
	public int GetPushBoxIdx()
	{
		return _menu.GetPushBtn();
	}

	/// <summary>
	/// The index of the god whose row was long pressed this frame, or NOT_PUSH.
	/// </summary>
	public int GetPressBoxIdx()
	{
		return _menu.GetLongPressBtn();
	}

	/// <summary>
	/// 0 when the sort button was tapped this frame, or NOT_PUSH.
	/// </summary>
	public int GetPushSort()
	{
		return _sortBtn.IsPush() ? 0 : NOT_PUSH;
	}

	public void EnableBtn( bool enable )
	{
		_menu.SetBtnEnableAll( enable );
		_sortBtn.SetBtnEnable( enable );
	}

	/// <summary>
	/// Whether the god at this index is already at the limit of what the next flow would raise.
	/// </summary>
	public bool IsLimitInfo( int idx )
	{
		return _limit[ idx ];
	}

	private static bool IsLimit( CgodParam param, eFlowList nextFlow )
	{
		RarityMasterData rarity = Cserver.GetMasterRarity( param.godRarityID );
		if( rarity == null ){
			return false;
		}
		switch( nextFlow ){
		case eFlowList.mix:
		case eFlowList.training_strong:
			return param.over < rarity.levelMax.Length && param.lv >= rarity.levelMax[ param.over ];
		case eFlowList.training_evolve:
			return param.lv < rarity.evolPossibleLevel;
		case eFlowList.training_limit:
			return param.over >= rarity.levelMax.Length - 1;
		}
		return false;
	}
}
