using UnityEngine;

namespace Taiko
{
	/// <summary>
	/// 端末情報
	/// </summary>
	public class TaikoDevice
	{
		/// <summary>
		/// OS種別コード（1:iOS 2:Android 0:その他）
		/// </summary>
		public static int GetOsTypeCode()
		{
			switch( Application.platform )
			{
				case RuntimePlatform.IPhonePlayer:
					return 1;
				case RuntimePlatform.Android:
					return 2;
				default:
					return 0;
			}
		}

		/// <summary>
		/// 端末名
		/// </summary>
		public static string GetDeviceName()
		{
			return SystemInfo.deviceModel;
		}
	}
}
