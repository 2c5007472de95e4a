using UnityEngine;

/// <summary>
/// The training screens' god card: it shows the chosen god's name and level on its fonts and plays
/// the training productions (e.g. the limit break) with the materials used. One per training
/// flow, reached through Instance.
/// </summary>
public class CtrCharaGuiManager : MonoBehaviour
{
	/// <summary>
	/// Productions StartProduct plays.
	/// </summary>
	public enum eProduceState
	{
		non = -1,
		over_complete,
	}

	private enum eFont
	{
		name,
		lv,
		item,
	}

	/// <summary>
	/// Length of a production; the effect art is blank, so only its time runs.
	/// </summary>
	private const float c_produceTime = 0.5f;

	private static CtrCharaGuiManager _instance;

	/// <summary>
	/// The training flows whose production effects are loaded, kept across flows so that the god
	/// box can load them before the training flow starts.
	/// </summary>
	private static System.Collections.Generic.HashSet<eFlowList> _effectFlows = new System.Collections.Generic.HashSet<eFlowList>();

	[SerializeField]
	private CfontCtrl _fontCtrl;

	private CcoverBase _godStatusCover;
	private long _godID;
	private int _charaID;
	private long[] _useItem = new long[ 0 ];
	private int[] _useNum = new int[ 0 ];
	private eProduceState _produce = eProduceState.non;
	private float _time;

	public static CtrCharaGuiManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Loads the production effects of a training flow (their art is blank, so they are ready at
	/// once).
	/// </summary>
	public static void LoadEffect( eFlowList flow )
	{
		_effectFlows.Add( flow );
	}

	public static void UnloadEffect( eFlowList flow )
	{
		_effectFlows.Remove( flow );
	}

	/// <summary>
	/// Whether the production effects of a training flow have been loaded.
	/// </summary>
	public static bool IsEndLoadEffect( eFlowList flow )
	{
		return _effectFlows.Contains( flow );
	}

	/// <summary>
	/// The cover that shows the god's full status from the card.
	/// </summary>
	public void SetGodStatusCover( CcoverBase cover )
	{
		_godStatusCover = cover;
	}

	/// <summary>
	/// The god box unique ID of the god on the card.
	/// </summary>
	public void SetGodID( long godID )
	{
		_godID = godID;
	}

	/// <summary>
	/// The character that goes with the god.
	/// </summary>
	public void SetCharaID( int charaID )
	{
		_charaID = charaID;
	}

	/// <summary>
	/// Shows the card of the god set by SetGodID as the box holds it now.
	/// </summary>
	public void Open()
	{
		CgodParam god = CgodBox.Instance.GetParam( _godID );
		SetText( eFont.name, god != null ? god.name : "" );
		SetText( eFont.lv, god != null ? god.lv.ToString() : "" );
	}

	/// <summary>
	/// The materials the next production shows as used.
	/// </summary>
	public void SetUseItemIcon( long[] item, int[] num )
	{
		_useItem = item;
		_useNum = num;
	}

	/// <summary>
	/// Starts a production (an eProduceState) with the materials set last.
	/// </summary>
	public void StartProduct( int produce )
	{
		_produce = (eProduceState)produce;
		_time = 0f;
		string used = "";
		for( int i = 0; i < _useItem.Length; i++ ){
			ItemName( ref used, _useItem[ i ], _useNum[ i ] );
		}
		SetText( eFont.item, used );
	}

	public bool IsEndProduct()
	{
		return _produce == eProduceState.non;
	}

	private void ItemName( ref string text, long itemID, int num )
	{
		elrinex.entity.ItemMasterData item = Cserver.GetMasterItem( itemID );
		text += ( text.Length > 0 ? "\n" : "" ) + ( item != null ? item.name : itemID.ToString() ) + " x" + num;
	}

	private void SetText( eFont font, string text )
	{
		if( _fontCtrl == null ){
			return;
		}
		CfontObject fontObject = _fontCtrl.GetFontObject( (int)font );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	private void Update()
	{
		if( _produce == eProduceState.non ){
			return;
		}
		_time += Time.deltaTime;
		if( _time >= c_produceTime ){
			_produce = eProduceState.non;
		}
	}

	private void OnDestroy()
	{
		if( _instance == this ){
			_instance = null;
		}
	}
}
