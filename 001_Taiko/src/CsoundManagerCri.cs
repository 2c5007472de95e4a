using UnityEngine;

/// <summary>
/// Plays the game's sounds on the CRI middleware: one sound source a sound type.
/// </summary>
public class CsoundManagerCri : CsoundManager
{
	/// <summary>
	/// The channels.
	/// </summary>
	public enum SoundType
	{
		Bgm,
		Voice,
		Se,
		System,
	}

	/// <summary>
	/// What a sound answers.
	/// </summary>
	public enum ActionType
	{
		None,
		Touch,
	}

	private CriAtomSource[]		_source = null;

	/// <summary>
	/// Plays a cue on a channel.
	/// </summary>
	public void Play( int cueId, bool loop, float fadeTime, SoundType soundType, ActionType actionType )
	{
		Play( cueId, loop, fadeTime, (int)soundType, (int)actionType, 0 );
	}

	/// <summary>
	/// Plays a cue on the source of its sound type; an unknown type plays on the last one.
	/// </summary>
	public override void Play( int cueId, bool loop, float fadeTime = 0f, int soundType = 0, int actionType = 0, int priority = 0 )
	{
		CriAtomSource source = _source[ Mathf.Clamp( soundType, 0, _source.Length - 1 ) ];
		source.loop = loop;
		source.Play( cueId );
	}

	private void Awake()
	{
		_source = new CriAtomSource[ System.Enum.GetValues( typeof(SoundType) ).Length ];
		for( int i=0; i<_source.Length; i++ ){
			_source[ i ] = gameObject.AddComponent<CriAtomSource>();
		}
	}
}
