using System;

namespace Taiko
{
	/// <summary>
	/// 認証APIのエラーレスポンス
	/// </summary>
	[Serializable]
	public class ErrorResponseData
	{
		public string code;							// エラーコード
		public string message;						// エラーメッセージ
		public int gameServerResponseCode;			// ゲームサーバのレスポンスコード
		public string gameServerResponseMessage;	// ゲームサーバのレスポンスメッセージ
	}
}
