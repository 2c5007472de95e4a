using UnityEngine;

/// <summary>
/// ジャイロ制御.
/// </summary>
public class Cgyro
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public Cgyro()
	{
	}

	/// <summary>
	/// 有効フラグの設定.
	/// </summary>
	public static void SetEnabled( bool enabled )
	{
		// Unity only gives readings from the gyro after it has been enabled.
		Input.gyro.enabled = enabled;
	}

	/// <summary>
	/// インターバルの設定.
	/// </summary>
	public static void SetInterval( float interval )
	{
		Input.gyro.updateInterval = interval;
	}

	/// <summary>
	/// 加速の取得.
	/// </summary>
	public static Vector3 GetAcceleration()
	{
		// This is Unity's acceleration with gravity taken out, not the raw sensor value.
		return Input.gyro.userAcceleration;
	}

	/// <summary>
	/// 姿勢の取得.
	/// </summary>
	public static Quaternion GetAttitude()
	{
		return Input.gyro.attitude;
	}
}
