using UnityEngine;

/// <summary>
/// The flow manager (a flow's _flowMgr): it runs one flow at a time. When the running flow asks
/// for the next one (EndProc), the manager checks that the next one can be loaded; the flow then
/// ends itself and hands over, and the manager destroys it, remembers it as the previous flow and
/// loads the prefab flow/&lt;eFlowList name&gt; of the next. It also keeps the screen fade, the
/// background that outlives flows, and the flow that a detour started from.
/// </summary>
public class CflowManager : MonoBehaviour
{
	/// <summary>
	/// The flows whose classes are not part of this build.
	/// </summary>
	private static readonly eFlowList[] cNotInBuild =
	{
		eFlowList.splash,
		eFlowList.download,
		eFlowList.home,
		eFlowList.gacha_anim,
		eFlowList.ikesu,
		eFlowList.ikesu_event,
		eFlowList.training_top,
		eFlowList.training_strong,
		eFlowList.training_skill,
		eFlowList.training_evolve,
		eFlowList.training_offering,
		eFlowList.training_virtue,
		eFlowList.mix,
		eFlowList.debug,
	};

	/// <summary>
	/// Where the flows' prefabs are, under Resources.
	/// </summary>
	private const string			cFlowPath = "flow/";

	private static CflowManager		_instance = null;

	/// <summary>
	/// The screen fade: open is black, closed is clear.
	/// </summary>
	[SerializeField]
	private CfadeCtrl				_fade = null;

	private CflowBase				_flow = null;
	private eFlowList				_flowNo = eFlowList.non;
	private eFlowList				_next = eFlowList.non;
	private eFlowList				_prev = eFlowList.non;
	private eFlowList				_exceptionPrev = eFlowList.non;
	private eFlowList				_enteredFrom = eFlowList.non;
	private CguiAe					_bg = null;

	/// <summary>
	/// Makes the manager from its prefab, once, and keeps it across flows.
	/// </summary>
	public static CflowManager Initialize( string path )
	{
		if( _instance == null ){
			GameObject go = Instantiate( Resources.Load( path ) ) as GameObject;
			if( go != null ){
				go.name = "flowManager";
				_instance = go.GetComponent<CflowManager>();
				DontDestroyOnLoad( go );
			}
		}
		return _instance;
	}

	/// <summary>
	/// The manager; null until Initialize.
	/// </summary>
	public static CflowManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Loads a flow, as the editor opens a scene: at once when no flow runs, otherwise once the
	/// running flow has ended as its EndProc would end it. A flow that cannot be loaded is
	/// refused and the running one stays; answers whether the flow is on its way. A prev other
	/// than non becomes the previous flow, as if the flow were entered from it.
	/// </summary>
	public bool ChangeFlow( eFlowList flow, eFlowList prev = eFlowList.non )
	{
		if( !IsLoadable( flow, true ) ){
			return false;
		}
		if( _flow != null && _next != eFlowList.non ){
			Debug.Log( "CflowManager: " + _flowNo + " is already ending" );
			return false;
		}
		_next = flow;
		_enteredFrom = prev;
		if( _flow == null ){
			Load();
		}else{
			_flow.StartEnd( flow, 0f, 0.25f, true );
		}
		return true;
	}

	/// <summary>
	/// Makes a flow the running one; the flows call it from their Init. Coming back to the flow
	/// that a detour started from ends the detour.
	/// </summary>
	public void AttachFlow( eFlowList flow, CflowBase flowBase )
	{
		_flow = flowBase;
		_flowNo = flow;
		if( _exceptionPrev == flow ){
			_exceptionPrev = eFlowList.non;
		}
	}

	/// <summary>
	/// Takes a flow off as it ends; the flows call it from their Term. With releaseBg, the
	/// background set with SetBgObject goes with it.
	/// </summary>
	public void DetachFlow( eFlowList flow, bool releaseBg = true )
	{
		if( releaseBg && _bg != null ){
			Destroy( _bg.gameObject );
			_bg = null;
		}
		if( _flowNo == flow ){
			_flow = null;
		}
	}

	/// <summary>
	/// The flow that ran before the running one, or non.
	/// </summary>
	public eFlowList GetPrev()
	{
		return _prev;
	}

	/// <summary>
	/// The flow that a detour started from (SetExceptionFlow), until the detour comes back to
	/// it; non when there is none.
	/// </summary>
	public eFlowList GetExceptionPrevFlow()
	{
		return _exceptionPrev;
	}

	/// <summary>
	/// Shows a background that stays behind the flows until a flow lets it go; the one before
	/// is destroyed.
	/// </summary>
	public void SetBgObject( CguiAe bg )
	{
		if( _bg != null && _bg != bg ){
			Destroy( _bg.gameObject );
		}
		_bg = bg;
		if( _bg != null ){
			DontDestroyOnLoad( _bg.gameObject );
			_bg.Open();
		}
	}

	/// <summary>
	/// The id of the background shown, or 0 when there is none.
	/// </summary>
	public int GetBgId()
	{
		return _bg != null ? _bg.GetInstanceID() : 0;
	}

	/// <summary>
	/// Takes the next flow that the running one asks for, if it can be loaded.
	/// </summary>
	public bool RequestNext( eFlowList flow, bool force )
	{
		if( !IsLoadable( flow, force ) ){
			return false;
		}
		_next = flow;
		return true;
	}

	/// <summary>
	/// A flow has ended (after its Term): it is destroyed and the next one is loaded.
	/// </summary>
	public void EndFlow( CflowBase flowBase )
	{
		_prev = _flowNo;
		_flow = null;
		Destroy( flowBase.gameObject );
		Load();
	}

	/// <summary>
	/// Marks the running flow as the one a detour starts from, or clears the mark.
	/// </summary>
	public void SetExceptionFlow( bool exception )
	{
		_exceptionPrev = exception ? _flowNo : eFlowList.non;
	}

	/// <summary>
	/// Clears the screen over time seconds.
	/// </summary>
	public void FadeIn( float time )
	{
		_fade.SetMaxTime( time );
		_fade.Close();
	}

	/// <summary>
	/// Darkens the screen over time seconds.
	/// </summary>
	public void FadeOut( float time )
	{
		_fade.SetMaxTime( time );
		_fade.Open();
	}

	/// <summary>
	/// Whether the screen has gone dark.
	/// </summary>
	public bool IsEndFadeOut()
	{
		return _fade.GetState() == eGuiState.idle;
	}

	/// <summary>
	/// Whether a flow can be loaded; if not, says why. The running flow can be loaded again only
	/// with force.
	/// </summary>
	private bool IsLoadable( eFlowList flow, bool force )
	{
		if( !System.Enum.IsDefined( typeof(eFlowList), flow ) || flow == eFlowList.non ){
			Debug.Log( "CflowManager: " + flow + " is not a flow" );
			return false;
		}
		if( System.Array.IndexOf( cNotInBuild, flow ) >= 0 ){
			Debug.Log( "CflowManager: " + flow + " is not part of this build" );
			return false;
		}
		if( !force && _flow != null && flow == _flowNo ){
			Debug.Log( "CflowManager: " + flow + " is running already" );
			return false;
		}
		if( Resources.Load<GameObject>( cFlowPath + flow ) == null ){
			Debug.LogError( "CflowManager: there is no prefab " + cFlowPath + flow );
			return false;
		}
		return true;
	}

	private void Load()
	{
		eFlowList flow = _next;
		_next = eFlowList.non;
		_flowNo = flow;
		if( _enteredFrom != eFlowList.non ){
			_prev = _enteredFrom;
			_enteredFrom = eFlowList.non;
		}
		Debug.Log( "CflowManager: " + flow );
		GameObject go = Instantiate( Resources.Load<GameObject>( cFlowPath + flow ) );
		go.name = flow.ToString();
	}
}
