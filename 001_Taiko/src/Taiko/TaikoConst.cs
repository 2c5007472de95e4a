/*
 * Turns an auth status code into the message shown for it: a fixed table keyed by the code string,
 * read through GetMessage, which falls back to a generic text that carries the code.
 */
using System.Collections.Generic;

namespace Taiko
{
	/// <summary>
	/// 認証SDKの定数
	/// </summary>
	public class TaikoConst
	{
		/// <summary>
		/// ステータスコードごとのメッセージ
		/// Local codes (U…) come from TaikoAuth; "0" and E… are the auth server's status codes.
		/// </summary>
		public class MESSAGE
		{
			/// <summary>
			/// Keys match exactly and case-sensitively; the initializer adds each pair, so a
			/// repeated key would throw when the class first loads.
			/// </summary>
			private static readonly Dictionary<string, string> _messages = new Dictionary<string, string>()
			{
				{ "0",		"成功しました" },
				{ "U408",	"接続に失敗しました" },
				{ "U9000",	"不正なデータを受け取りました" },
				{ "U9001",	"保存体への書き込みが失敗しました" },
				{ "U9002",	"保存内容の書き込みに失敗しました" },
				{ "U9006",	"セッションIDが設定されていません" },
				{ "U9007",	"パスワードが設定されていません" },
				{ "U9008",	"現在通信ができません" },
				{ "U9009",	"ドメインが設定されていません" },
				{ "U9999",	"デバッグ時エラー" },
				{ "E1000",	"サーバーでエラーが発生しました" },
				{ "E1001",	"リクエストが不正です" },
				{ "E1002",	"ユーザーが登録されていません" },
				{ "E1003",	"セッションが無効です" },
				{ "E1004",	"機種変更パスワードが一致しません" },
				{ "E1005",	"アカウントが見つかりません" },
				{ "E1006",	"APIが見つかりません" },
			};

			/// <summary>
			/// コードに対応するメッセージ（未定義のコードはコードを含む汎用メッセージ）
			/// </summary>
			public static string GetMessage( string code )
			{
				string message;
				// TryGetValue throws on a null key, so null skips the lookup and takes the
				// fallback.
				if( code != null && _messages.TryGetValue( code, out message ) )
				{
					return message;
				}
				// An unlisted code such as "E9999" gives 不明なエラーです(E9999); null concatenates as
				// empty, giving "()".
				return "不明なエラーです(" + code + ")";
			}
		}
	}
}
