using mt.ui;
using UnityEngine;

/// <summary>
/// A cover: a screen part that opens over a flow (or over the shop) and closes again, with the
/// lifecycle of a flow without the server requests: Init on creation, LoadFile and Begin before
/// the first frame, then Run, LateRun and CalcGui each frame, then UnloadFile and Term when it goes.
/// Without an override, Open draws state 0 of the first state manager, Close draws nothing, and
/// the cover has ended once none of its GUIs is drawn.
/// </summary>
public class CcoverBase : CsequenceBase
{
	/// <summary>
	/// Opens the cover.
	/// </summary>
	public virtual void Open()
	{
		_stateMgr[ 0 ].SetState( 0 );
	}

	/// <summary>
	/// Closes the cover.
	/// </summary>
	public virtual void Close()
	{
		_stateMgr[ 0 ].SetState( -1 );
	}

	/// <summary>
	/// Whether the cover has closed.
	/// </summary>
	public virtual bool IsEnd()
	{
		for( int i=0; _stateMgr[ 0 ].GetGui( i ) != null; i++ ){
			if( _stateMgr[ 0 ].IsDraw( i ) ){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Hands the cover's buttons the input gate.
	/// </summary>
	public virtual void SetGuiInput( CmtUIEventSystem input )
	{
		for( int i=0; _stateMgr[ 0 ].GetGui( i ) != null; i++ ){
			_stateMgr[ 0 ].SetGuiInput( i, input );
		}
	}

	/// <summary>
	/// Hands the cover's scrolling the input gate.
	/// </summary>
	public virtual void SetScrollInput( CmtUIEventSystem input )
	{
	}

	private void Awake()
	{
		Init();
	}

	private void Start()
	{
		LoadFile();
		Begin();
	}

	private void Update()
	{
		UpdateDialog();
		Run();
	}

	private void LateUpdate()
	{
		LateRun();
		CalcGui();
	}

	private void OnDestroy()
	{
		UnloadFile();
		Term();
	}
}
