using UnityEngine;

/// <summary>
/// A heart of the trust effect: born at a point, it waits its delay, then speeds up towards the
/// point it is thrown at, and ends at its end point.
/// </summary>
public class CguiCrTrustHeart : CguiAe
{
	/// <summary>
	/// Pixels a second that each second adds to the speed, for a throw of power 1.
	/// </summary>
	private const float			cAccel = 2000f;

	private float				_delay = 0f;
	private float				_speed = 0f;
	private Vector3				_endPos;

	/// <summary>
	/// Places the heart, to fly after a delay in seconds.
	/// </summary>
	public void Born( Vector3 pos, float delay )
	{
		SetPosition( pos );
		UpdateTransform();
		_delay = delay;
		_speed = 0f;
	}

	/// <summary>
	/// Moves the heart on for this frame towards a point: its power and a random part of it make
	/// the speed grow.
	/// </summary>
	public void Throw( Vector3 target, float vRange, float power )
	{
		float update = Ctime.GetUpdate();
		if( _delay > 0f ){
			_delay -= update;
			return;
		}
		_speed += (power + vRange) * cAccel * update;

		Vector3 pos = GetPosition();
		Vector3 dist = target - pos;
		float step = _speed * update;
		if( dist.magnitude <= step ){
			pos = target;
		}else{
			pos += dist.normalized * step;
		}
		SetPosition( pos );
		UpdateTransform();
	}

	/// <summary>
	/// Sets the point where the heart ends.
	/// </summary>
	public void SetEndPos( Vector3 pos )
	{
		_endPos = pos;
	}

	/// <summary>
	/// Whether the heart has reached its end point.
	/// </summary>
	public bool IsEnd()
	{
		return Vector3.Distance( GetPosition(), _endPos ) < 0.01f;
	}
}
