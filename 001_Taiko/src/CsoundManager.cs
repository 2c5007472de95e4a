using UnityEngine;

/// <summary>
/// The sound player that the game asks for by cue id; CsoundManagerCri plays on the CRI middleware.
/// </summary>
public abstract class CsoundManager : MonoBehaviour
{
	private static CsoundManager	_instance = null;

	/// <summary>
	/// The sound player, made on first use.
	/// </summary>
	public static CsoundManager Instance
	{
		get {
			if( _instance == null ){
				GameObject managerObject = new GameObject( "soundManager" );
				DontDestroyOnLoad( managerObject );
				_instance = managerObject.AddComponent<CsoundManagerCri>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Plays a cue: looped or not, fading in over fadeTime seconds, on a sound type's channel, as an
	/// action type, at a priority.
	/// </summary>
	public abstract void Play( int cueId, bool loop, float fadeTime = 0f, int soundType = 0, int actionType = 0, int priority = 0 );
}
