using UnityEngine;

/// <summary>
/// The persistent menu frame over the flows: its parts are GUIs of its state manager, and it
/// keeps the common icons that the screens show. The flows drive it through CflowBase's helpers.
/// </summary>
public class CmainMenu : MonoBehaviour
{
	/// <summary>
	/// The parts of the frame, by their number in its state manager. The state menu draws the
	/// menu and the back button; the cover is drawn on its own.
	/// </summary>
	public enum eState
	{
		menu,
		back,
		cover,
	}

	/// <summary>
	/// The common icons, in the order of their sprites.
	/// </summary>
	public enum eCmnIcon
	{
		yen,
		friendPoint,
	}

	/// <summary>
	/// The common small icons, in the order of their sprites.
	/// </summary>
	public enum eCmnSmallIcon
	{
		gold,
		yen,
	}

	private static CmainMenu		_mainMenu = null;

	/// <summary>
	/// The parts, by eState.
	/// </summary>
	[SerializeField]
	private CstateManager			_stateMgr = null;

	[SerializeField]
	private Sprite[]				_cmnIcon = null;

	[SerializeField]
	private Sprite[]				_cmnSmallIcon = null;

	/// <summary>
	/// Makes the frame from its prefab, once, and keeps it across flows.
	/// </summary>
	public static void Initialize( string path )
	{
		if( _mainMenu == null ){
			GameObject menuObject = Instantiate( Resources.Load( path ) ) as GameObject;
			if( menuObject != null ){
				menuObject.name = "mainMenu";
				_mainMenu = menuObject.GetComponent<CmainMenu>();
				DontDestroyOnLoad( menuObject );
			}
		}
	}

	/// <summary>
	/// The frame; null until Initialize.
	/// </summary>
	public static CmainMenu Instance
	{
		get { return _mainMenu; }
	}

	/// <summary>
	/// The state manager of the parts.
	/// </summary>
	public CstateManager GetStateMgr()
	{
		return _stateMgr;
	}

	/// <summary>
	/// A common icon, or null when the frame has none for it.
	/// </summary>
	public Sprite GetCmnIcon( eCmnIcon icon )
	{
		return (int)icon < _cmnIcon.Length ? _cmnIcon[ (int)icon ] : null;
	}

	/// <summary>
	/// A common small icon, or null when the frame has none for it.
	/// </summary>
	public Sprite GetCmnSmallIcon( eCmnSmallIcon icon )
	{
		return (int)icon < _cmnSmallIcon.Length ? _cmnSmallIcon[ (int)icon ] : null;
	}
}
