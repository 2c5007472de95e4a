using UnityEngine;

/// <summary>
/// Plays the states of an Animator by number. A state ends once its length has passed; in this
/// build, with no clips, that is at once.
/// </summary>
public class Canimator : MonoBehaviour
{
	private Animator			_animator = null;
	/// <summary>
	/// The state names, by number.
	/// </summary>
	private string[]			_stateName = new string[ 0 ];
	private CanimatorMotion		_motion = null;
	private float				_length = 0f;
	private float				_speed = 1f;
	private bool				_pause = false;

	/// <summary>
	/// Sets the state names and the animator; with none given, the one on this object.
	/// </summary>
	public void InitAnimation( string[] stateName, Animator animator )
	{
		_stateName = stateName;
		_animator = animator != null ? animator : GetComponent<Animator>();
	}

	/// <summary>
	/// Plays a state from its start.
	/// </summary>
	public void Play( int state )
	{
		if( state < 0 || state >= _stateName.Length ){
			return;
		}
		_length = 0f;
		if( _animator != null ){
			_animator.Play( _stateName[ state ] );
			_length = _animator.GetCurrentAnimatorStateInfo( 0 ).length;
		}
		_motion = new CanimatorMotion();
		_motion.state = state;
		_motion.time = 0f;
		_motion.playing = _length > 0f;
	}

	/// <summary>
	/// The motion playing, or null before the first Play.
	/// </summary>
	public CanimatorMotion GetMotion()
	{
		return _motion;
	}

	/// <summary>
	/// Whether a state is playing.
	/// </summary>
	public bool IsPlaying()
	{
		return _motion != null && _motion.playing;
	}

	/// <summary>
	/// Pauses or resumes.
	/// </summary>
	public void SetPause( bool pause )
	{
		_pause = pause;
		ApplySpeed();
	}

	/// <summary>
	/// Sets the speed.
	/// </summary>
	public void SetAnimSpeed( float speed )
	{
		_speed = speed;
		ApplySpeed();
	}

	private void ApplySpeed()
	{
		if( _animator != null ){
			_animator.speed = _pause ? 0f : _speed;
		}
	}

	private void Update()
	{
		if( _motion == null || !_motion.playing || _pause ){
			return;
		}
		_motion.time += Time.deltaTime * _speed;
		if( _motion.time >= _length ){
			_motion.playing = false;
		}
	}
}
