using UnityEngine;

/// <summary>
/// Interpolation rates from 0 to 1 of a value over its range.
/// </summary>
public static class Clerp
{
	/// <summary>
	/// The straight rate: value / range, held within 0 to 1.
	/// </summary>
	public static float Lerp( float value, float range )
	{
		return Mathf.Clamp01( value / range );
	}

	/// <summary>
	/// The accelerating rate: slow at first, fast at the end.
	/// </summary>
	public static float LerpAdd( float value, float range )
	{
		float rate = Lerp( value, range );
		return rate * rate;
	}

	/// <summary>
	/// The decelerating rate: fast at first, slow at the end.
	/// </summary>
	public static float LerpSub( float value, float range )
	{
		float rate = 1f - Lerp( value, range );
		return 1f - rate * rate;
	}
}
