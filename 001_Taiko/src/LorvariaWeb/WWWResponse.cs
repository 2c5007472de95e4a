using elrinex.response;

namespace LorvariaWeb
{
	/// <summary>
	/// 通信結果の入れ物（成功時のみresObjectが入る）
	/// </summary>
	public class WWWResponse<T> where T : ResponseBase
	{
		public T resObject;			// 成功時のレスポンス（失敗時はnull）
		public ErrorData error;		// エラー内容
		public string password;		// サインアップで発行されたパスワード
		public string text;			// 受信したテキスト
	}
}
