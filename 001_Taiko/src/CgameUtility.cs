using UnityEngine;

/// <summary>
/// Helpers for positions and angles.
/// </summary>
public static class CgameUtility
{
	/// <summary>
	/// The angle, in degrees, from one point to another in the x-y plane; 0 points along +x.
	/// </summary>
	public static float GetTargetDegree( Vector3 from, Vector3 to )
	{
		return (float)System.Math.Atan2( to.y - from.y, to.x - from.x ) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// A point at a random distance from min to max from pos, in a random direction in the x-y
	/// plane.
	/// </summary>
	public static Vector3 VecRandomPos( Vector3 pos, float min, float max )
	{
		float angle = Random.Range( 0f, 360f ) * Mathf.Deg2Rad;
		float length = Random.Range( min, max );
		return new Vector3( pos.x + Mathf.Cos( angle ) * length, pos.y + Mathf.Sin( angle ) * length, pos.z );
	}
}
