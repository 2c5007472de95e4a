using UnityEngine;

/// <summary>
/// The game's clock.
/// </summary>
public static class Ctime
{
	/// <summary>
	/// The seconds that this frame moves time on.
	/// </summary>
	public static float GetUpdate()
	{
		return Time.deltaTime;
	}
}
