/*
 * Persists four authentication values, the uuid, user id, public user id and e-mail, in Unity's
 * PlayerPrefs under fixed keys. Each has a static getter, saver and remover; the savers and
 * removers share the private Save and Remove helpers, which write to disk at once and turn any
 * exception into a logged false. The string getters return an empty string when the key is absent.
 */
using System;
using UnityEngine;

namespace Taiko
{
	/// <summary>
	/// 認証情報の永続化（PlayerPrefs）
	/// Keeps the uuid, user id, public user id and e-mail on the device.
	/// </summary>
	public class TaikoSaveData
	{
		private const string KEY_UUID			= "TaikoAuth.uuid";
		private const string KEY_USER_ID		= "TaikoAuth.userId";
		private const string KEY_PUBLIC_USER_ID	= "TaikoAuth.publicUserId";
		private const string KEY_USER_EMAIL		= "TaikoAuth.email";

		/// <summary>
		/// 保存されているUUID（なければ空文字）
		/// </summary>
		public static string GetUuid()
		{
			return PlayerPrefs.GetString( KEY_UUID, string.Empty );
		}

		public static bool SaveUuid( string uuid )
		{
			return Save( KEY_UUID, uuid );
		}

		public static bool RemoveUuid()
		{
			return Remove( KEY_UUID );
		}

		/// <summary>
		/// 保存されているuser_id（なければ0）
		/// </summary>
		public static ulong GetUserId()
		{
			ulong userId;
			// A stored "12345" parses to 12345; an empty or corrupted string such as "abc" fails
			// TryParse and yields 0, the same as no saved id.
			return ulong.TryParse( PlayerPrefs.GetString( KEY_USER_ID, string.Empty ), out userId ) ? userId : 0;
		}

		public static bool SaveUserId( ulong userId )
		{
			// PlayerPrefs ints are 32-bit and too small for a ulong, so the id is kept as a
			// decimal string.
			return Save( KEY_USER_ID, userId.ToString() );
		}

		public static bool RemoveUserId()
		{
			return Remove( KEY_USER_ID );
		}

		public static string GetPublicUserId()
		{
			return PlayerPrefs.GetString( KEY_PUBLIC_USER_ID, string.Empty );
		}

		public static bool SavePublicUserId( string publicUserId )
		{
			return Save( KEY_PUBLIC_USER_ID, publicUserId );
		}

		public static bool RemovePublicUserId()
		{
			return Remove( KEY_PUBLIC_USER_ID );
		}

		public static string GetUserEmail()
		{
			return PlayerPrefs.GetString( KEY_USER_EMAIL, string.Empty );
		}

		public static bool SaveUserEmail( string email )
		{
			return Save( KEY_USER_EMAIL, email );
		}

		public static bool RemoveUserEmail()
		{
			return Remove( KEY_USER_EMAIL );
		}

		/// <summary>
		/// 書き込み（失敗時はfalse）
		/// </summary>
		private static bool Save( string key, string value )
		{
			try
			{
				PlayerPrefs.SetString( key, value );
				PlayerPrefs.Save();
				return true;
			}
			catch( Exception e )
			{
				Debug.LogException( e );
				return false;
			}
		}

		/// <summary>
		/// 削除（失敗時はfalse）
		/// </summary>
		private static bool Remove( string key )
		{
			try
			{
				PlayerPrefs.DeleteKey( key );
				PlayerPrefs.Save();
				return true;
			}
			catch( Exception e )
			{
				Debug.LogException( e );
				return false;
			}
		}
	}
}
