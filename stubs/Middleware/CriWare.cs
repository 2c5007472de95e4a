// Stand-in for the CRI ADX2 audio middleware (CriWare): the library initializer, the error
// handler and the Atom components that CcriApi loads from prefabs, and the sound source that
// CsoundManagerCri plays cues on. Nothing is heard: a source only keeps its cue and loop state.
using UnityEngine;

public class CriWareInitializer : MonoBehaviour { }

public class CriWareErrorHandler : MonoBehaviour { }

public class CriAtom : MonoBehaviour { }

public class CriAtomSource : MonoBehaviour
{
	private int _cueId = -1;

	public bool loop { get; set; }

	/// <summary>Starts the cue of this id.</summary>
	public void Play( int cueId ){ _cueId = cueId; }

	public void Stop(){ _cueId = -1; }
}
