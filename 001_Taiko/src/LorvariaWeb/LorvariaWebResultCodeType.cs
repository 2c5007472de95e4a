namespace LorvariaWeb
{
	/// <summary>
	/// 通信結果
	/// </summary>
	public enum LorvariaWebResultCodeType
	{
		SUCCESS,			// 成功
		NETWORK_ERROR,		// 接続できなかった
		TIMEOUT,			// タイムアウト
		SESSION_ERROR,		// セッションが無効
		MAINTENANCE,		// メンテナンス中
		SERVER_ERROR,		// サーバーがエラーを返した
		INVALID_RESPONSE,	// レスポンスが読めなかった
	}
}
