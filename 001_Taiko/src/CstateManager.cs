using mt.ui;
using UnityEngine;

/// <summary>
/// The GUIs of a flow, a cover or a screen part, by number, with the table of which GUIs each
/// state draws. Setting a state opens the GUIs it draws and closes the others. Each GUI sits on
/// its own draw layer above the master layer.
/// </summary>
public class CstateManager : MonoBehaviour
{
	/// <summary>
	/// A state: the numbers of the GUIs it draws.
	/// </summary>
	[System.Serializable]
	public struct sState
	{
		public int[]				draw;
	}

	/// <summary>
	/// The GUIs, by number.
	/// </summary>
	[SerializeField]
	private CguiObject[]			_gui = null;

	/// <summary>
	/// Each GUI's draw layer above the master layer; a GUI not listed is on layer 0.
	/// </summary>
	[SerializeField]
	private short[]					_layer = null;

	/// <summary>
	/// The states, by number.
	/// </summary>
	[SerializeField]
	private sState[]				_state = null;

	private short					_masterLayer = 0;

	/// <summary>
	/// A GUI, or null for a number out of range.
	/// </summary>
	public CguiObject GetGui( int guiNo )
	{
		if( _gui == null || guiNo < 0 || guiNo >= _gui.Length ){
			return null;
		}
		return _gui[ guiNo ];
	}

	/// <summary>
	/// Hands a GUI the input gate that its buttons obey.
	/// </summary>
	public void SetGuiInput( int guiNo, CmtUIEventSystem input )
	{
		CguiObject gui = GetGui( guiNo );
		if( gui != null ){
			gui.SetEventSystem( input );
		}
	}

	/// <summary>
	/// Draws what a state draws: its GUIs open, the others close. A number with no state closes
	/// every GUI. With force, the GUIs already open open again.
	/// </summary>
	public void SetState( int state, bool force = false )
	{
		for( int i=0; _gui != null && i<_gui.Length; i++ ){
			SetDraw( i, IsDrawnBy( state, i ), 0f, force );
		}
	}

	/// <summary>
	/// Opens (over time seconds) or closes one GUI. With force, an open GUI opens again, and a
	/// closing one is hidden at once.
	/// </summary>
	public void SetDraw( int guiNo, bool draw, float time, bool force )
	{
		CguiObject gui = GetGui( guiNo );
		if( gui == null ){
			return;
		}
		eGuiState state = gui.GetState();
		if( draw ){
			if( force || state == eGuiState.non || state == eGuiState.close ){
				gui.Open( time );
			}
		}else{
			if( state == eGuiState.open || state == eGuiState.idle ){
				gui.Close();
			}
			if( force ){
				gui.gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Whether a GUI is drawn: opening, open or still closing.
	/// </summary>
	public bool IsDraw( int guiNo )
	{
		CguiObject gui = GetGui( guiNo );
		return gui != null && gui.GetState() != eGuiState.non;
	}

	/// <summary>
	/// Sets the layer that the GUIs' own layers count from.
	/// </summary>
	public void SetMasterLayer( short masterLayer )
	{
		_masterLayer = masterLayer;
		for( int i=0; _gui != null && i<_gui.Length; i++ ){
			if( _gui[ i ] != null ){
				_gui[ i ].SetDepth( _masterLayer + GetLayer( i ) );
			}
		}
	}

	/// <summary>
	/// The layer just above the top GUI: where what must draw over these GUIs begins.
	/// </summary>
	public short GetMaxLayer()
	{
		short top = 0;
		for( int i=0; _gui != null && i<_gui.Length; i++ ){
			if( GetLayer( i ) > top ){
				top = GetLayer( i );
			}
		}
		return (short)(_masterLayer + top + 1);
	}

	private short GetLayer( int guiNo )
	{
		return _layer != null && guiNo < _layer.Length ? _layer[ guiNo ] : (short)0;
	}

	private bool IsDrawnBy( int state, int guiNo )
	{
		if( _state == null || state < 0 || state >= _state.Length || _state[ state ].draw == null ){
			return false;
		}
		return System.Array.IndexOf( _state[ state ].draw, guiNo ) >= 0;
	}

	private void Awake()
	{
		SetMasterLayer( _masterLayer );
	}
}
