using System;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the login, session and device-change requests.
	/// </summary>
	[Serializable]
	public class AuthResponse : ResponseBase
	{
		public string statusCode;		// "0" is success; other codes name the reason
		public string sessionId;
		public string publicUserId;		// id the player can show to others
		public long userId;
		public string expireDatetime;	// session end, ISO 8601
		public string password;			// device-change password, sent once at signup
	}
}
