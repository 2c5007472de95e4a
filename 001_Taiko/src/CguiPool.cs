using UnityEngine;

/// <summary>
/// A pool of GUIs: slots are activated by type and opened and closed by number. With auto delete
/// on, a slot frees itself once its GUI has closed.
/// </summary>
public class CguiPool : CobjectPool
{
	/// <summary>
	/// The GUI of each slot.
	/// </summary>
	protected CguiObject[]		_gui = new CguiObject[ 0 ];
	/// <summary>
	/// Whether a slot frees itself once its GUI has closed.
	/// </summary>
	protected bool				_autoDel = true;
	/// <summary>
	/// Whether each slot's GUI has been opened since the slot was activated.
	/// </summary>
	private bool[]				_opened = new bool[ 0 ];

	/// <summary>
	/// Closes every GUI.
	/// </summary>
	public virtual void CloseAll()
	{
		for( int i=0; i<_gui.Length; i++ ){
			if( _obj[ i ].active ){
				Close( i, false );
			}
		}
	}

	/// <summary>
	/// Opens the GUI of a slot, unless it is open already; force opens it again.
	/// </summary>
	public void Open( int guiNo, bool force )
	{
		if( guiNo < 0 || guiNo >= _gui.Length || _gui[ guiNo ] == null ){
			return;
		}
		eGuiState state = _gui[ guiNo ].GetState();
		if( force || state == eGuiState.non || state == eGuiState.close ){
			_gui[ guiNo ].Open();
		}
		_opened[ guiNo ] = true;
	}

	/// <summary>
	/// Closes the GUI of a slot, unless it is closed already; force also hides it at once.
	/// </summary>
	public void Close( int guiNo, bool force )
	{
		if( guiNo < 0 || guiNo >= _gui.Length || _gui[ guiNo ] == null ){
			return;
		}
		eGuiState state = _gui[ guiNo ].GetState();
		if( state == eGuiState.open || state == eGuiState.idle ){
			_gui[ guiNo ].Close();
		}
		if( force ){
			_gui[ guiNo ].gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Makes the slots (see CobjectPool) and room for their GUIs.
	/// </summary>
	protected override int InitObjectPool( int max, float zMin, float zMax, bool swap, bool dynamic )
	{
		max = base.InitObjectPool( max, zMin, zMax, swap, dynamic );
		_gui = new CguiObject[ max ];
		_opened = new bool[ max ];
		return max;
	}

	/// <summary>
	/// Makes the GUI of a type from a prefab into a slot.
	/// </summary>
	protected override void CreateObject( int guiNo, int type, int resNo )
	{
		base.CreateObject( guiNo, type, resNo );
		if( guiNo >= 0 && guiNo < _obj.Length && _obj[ guiNo ].obj != null ){
			_gui[ guiNo ] = _obj[ guiNo ].obj.GetComponent<CguiObject>();
		}
	}

	/// <summary>
	/// Takes a free slot of a type; returns it, or -1 when none is free.
	/// </summary>
	protected int ActiveObject( int type )
	{
		for( int i=0; i<_obj.Length; i++ ){
			if( !_obj[ i ].active && _obj[ i ].type == type && _gui[ i ] != null ){
				_obj[ i ].active = true;
				_opened[ i ] = false;
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Frees a slot and hides its GUI.
	/// </summary>
	protected void InactiveObject( int guiNo )
	{
		if( guiNo < 0 || guiNo >= _obj.Length || !_obj[ guiNo ].active ){
			return;
		}
		_obj[ guiNo ].active = false;
		_opened[ guiNo ] = false;
		if( _gui[ guiNo ] != null ){
			_gui[ guiNo ].gameObject.SetActive( false );
		}
		InactiveTrigger( guiNo );
	}

	/// <summary>
	/// With auto delete on, frees the slots whose GUI has closed.
	/// </summary>
	protected override void Run()
	{
		base.Run();
		if( !_autoDel ){
			return;
		}
		for( int i=0; i<_gui.Length; i++ ){
			if( _obj[ i ].active && _opened[ i ] && _gui[ i ] != null && _gui[ i ].GetState() == eGuiState.non ){
				InactiveObject( i );
			}
		}
	}
}
