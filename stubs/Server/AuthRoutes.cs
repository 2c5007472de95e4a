// Stand-in for the game's auth server (not rebuilt), answering on 127.0.0.1.
// Auth routes and the player/account state: register, auth, device change and SNS links.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace StubServer
{
	public sealed partial class StandInServer
	{
		/// <summary>One player account.</summary>
		internal sealed class Account
		{
			/// <summary>Numeric user id, from 1000001 up.</summary>
			public ulong UserId;

			/// <summary>9 uppercase letters/digits, unique.</summary>
			public string PublicUserId;

			/// <summary>Device-change password; null until set.</summary>
			public string DeviceChangePassword;

			/// <summary>E-mail; null until set, may be empty.</summary>
			public string Email;
		}

		private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		/// <summary>Accounts by user id.</summary>
		internal readonly Dictionary<ulong, Account> Accounts = new Dictionary<ulong, Account>();

		/// <summary>uuid → user id of the account it is bound to now.</summary>
		internal readonly Dictionary<string, ulong> UuidToUser = new Dictionary<string, ulong>();

		/// <summary>sessionId → uuid.</summary>
		internal readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();

		/// <summary>SNS key (snsName + ":" + platformUserId) → user id.</summary>
		internal readonly Dictionary<string, ulong> SnsLinks = new Dictionary<string, ulong>();

		private ulong nextUserId = 1000001;

		private void AddAuthRoutes()
		{
			Routes["/user/register"] = Register;
			Routes["/user/auth"] = Auth;
			Routes["/devicechange/id"] = b => WithSession(b, (uuid, sid, user) => Success(uuid, user, sid));
			Routes["/devicechange/email"] = b => WithSession(b, (uuid, sid, user) => SetEmail(b, uuid, sid, user));
			Routes["/devicechange/email/link"] = b => WithSession(b, (uuid, sid, user) => MoveByEmail(b, uuid, sid, false));
			Routes["/devicechange/id/complete"] = b => WithSession(b, (uuid, sid, user) => MoveByEmail(b, uuid, sid, true));
			Routes["/user/sns/connect"] = b => WithSession(b, (uuid, sid, user) => SnsConnect(b, uuid, sid, user));
			Routes["/devicechange/sns/link"] = b => WithSession(b, (uuid, sid, user) => MoveBySns(b, uuid, sid, false));
			Routes["/devicechange/sns/complete"] = b => WithSession(b, (uuid, sid, user) => MoveBySns(b, uuid, sid, true));
		}

		private Reply Register(JsonObject body)
		{
			Account account = new Account { UserId = nextUserId++, PublicUserId = NewPublicId() };
			Accounts[account.UserId] = account;
			string uuid = Guid.NewGuid().ToString("D");
			UuidToUser[uuid] = account.UserId;
			return Success(uuid, account, NewSession(uuid));
		}

		private Reply Auth(JsonObject body)
		{
			string uuid = Field(body, "userUuid");
			if (string.IsNullOrEmpty(uuid))
				return Reply.Error(400, "E1001", "invalid request");
			ulong userId;
			if (!UuidToUser.TryGetValue(uuid, out userId))
				return Reply.Error(400, "E1002", "unknown user");
			return Success(uuid, Accounts[userId], NewSession(uuid));
		}

		private Reply SetEmail(JsonObject body, string uuid, string sessionId, Account user)
		{
			string password = Field(body, "deviceChangePassword");
			if (string.IsNullOrEmpty(password))
				return Reply.Error(400, "E1001", "invalid request");
			user.DeviceChangePassword = password;
			user.Email = Field(body, "email") ?? "";
			return Success(uuid, user, sessionId);
		}

		/// <summary>email/link (check only) and id/complete (re-bind the uuid): target found by public id or e-mail.</summary>
		private Reply MoveByEmail(JsonObject body, string uuid, string sessionId, bool complete)
		{
			string key = Field(body, "email");
			string password = Field(body, "deviceChangePassword");
			if (string.IsNullOrEmpty(key) || password == null)
				return Reply.Error(400, "E1001", "invalid request");
			Account target = null;
			foreach (Account a in Accounts.Values)
			{
				if (a.PublicUserId == key || (!string.IsNullOrEmpty(a.Email) && a.Email == key))
				{
					target = a;
					break;
				}
			}
			if (target == null)
				return Reply.Error(400, "E1005", "account not found");
			if (target.DeviceChangePassword == null || target.DeviceChangePassword != password)
				return Reply.Error(400, "E1004", "device change password does not match");
			if (complete)
				UuidToUser[uuid] = target.UserId;
			return Success(uuid, target, sessionId);
		}

		private Reply SnsConnect(JsonObject body, string uuid, string sessionId, Account user)
		{
			string key = SnsKey(body);
			if (key == null)
				return Reply.Error(400, "E1001", "invalid request");
			SnsLinks[key] = user.UserId;
			return Success(uuid, user, sessionId);
		}

		/// <summary>sns/link (check only) and sns/complete (re-bind the uuid): target found by SNS key.</summary>
		private Reply MoveBySns(JsonObject body, string uuid, string sessionId, bool complete)
		{
			string key = SnsKey(body);
			if (key == null)
				return Reply.Error(400, "E1001", "invalid request");
			ulong userId;
			if (!SnsLinks.TryGetValue(key, out userId))
				return Reply.Error(400, "E1005", "account not found");
			if (complete)
				UuidToUser[uuid] = userId;
			return Success(uuid, Accounts[userId], sessionId);
		}

		/// <summary>Runs a handler with the live session's uuid, id and user; 401 E1003 if the session is unknown.</summary>
		private Reply WithSession(JsonObject body, Func<string, string, Account, Reply> handler)
		{
			string sessionId = Field(body, "sessionId");
			string uuid;
			ulong userId;
			if (string.IsNullOrEmpty(sessionId) || !Sessions.TryGetValue(sessionId, out uuid) || !UuidToUser.TryGetValue(uuid, out userId))
				return Reply.Error(401, "E1003", "invalid session");
			return handler(uuid, sessionId, Accounts[userId]);
		}

		private static string SnsKey(JsonObject body)
		{
			string name = Field(body, "snsName");
			string platformUserId = Field(body, "platformUserId");
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(platformUserId))
				return null;
			return name + ":" + platformUserId;
		}

		private string NewSession(string uuid)
		{
			string sessionId = Guid.NewGuid().ToString("N");
			Sessions[sessionId] = uuid;
			return sessionId;
		}

		private string NewPublicId()
		{
			while (true)
			{
				char[] chars = new char[9];
				for (int i = 0; i < chars.Length; i++)
					chars[i] = Alphabet[Random.Shared.Next(Alphabet.Length)];
				string id = new string(chars);
				bool taken = false;
				foreach (Account a in Accounts.Values)
					taken |= a.PublicUserId == id;
				if (!taken)
					return id;
			}
		}

		/// <summary>The success body: all six fields, with the given uuid, account and session.</summary>
		private static Reply Success(string uuid, Account account, string sessionId)
		{
			JsonObject body = new JsonObject
			{
				["statusCode"] = "0",
				["userUuid"] = uuid,
				["userId"] = account.UserId,
				["publicUserId"] = account.PublicUserId,
				["sessionId"] = sessionId,
				["expireDatetime"] = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
			};
			return Reply.Ok(body);
		}
	}
}
