using System;

namespace Taiko
{
	/// <summary>
	/// 認証APIの正常レスポンス
	/// </summary>
	[Serializable]
	public class ResponseData
	{
		public string statusCode;		// ステータスコード（"0"で成功）
		public string userUuid;			// UUID
		public ulong userId;			// ユーザーID
		public string publicUserId;		// 公開ユーザーID
		public string sessionId;		// セッションID
		public string expireDatetime;	// セッションの有効期限
	}
}
