/*
 * Holds the client's server addresses, API endpoint paths and request-string helpers in one static
 * class. SetConnectType, or SetHostForwardUrl followed by it, copies one group of base addresses
 * (main host, auth host, asset storage, web view and notice board) into five static working
 * fields. The Get*Url accessors read those fields, and each single Set*Url call can override one
 * of them afterwards. The remaining helpers turn arrays, flags, credentials, the app version,
 * server times and a user id into the strings requests need. All state is static and shared by
 * every caller, so the last setter called decides what the getters return.
 */
using UnityEngine;
using System.Text;

public class LorvariaHttp
{
	// URL
	// HOST
	private static string HOST_URL = "https://app.game-host.example";
	private static string HOST_URL_LOCAL = "https://localhost:8080";
	private static string HOST_URL_TEST = "https://203.0.113.10:9443";
	private static string HOST_URL_EVA = "https://review-app.game-host.example";
	private static string HOST_URL_QA = "https://stage-app.game-host.example";
	private static string HOST_URL_ADV = "https://adv-prod.game-host.example";
	/// <summary>
	/// This is the only host field rewritten at run time. SetHostForwardUrl replaces it, and only
	/// the FORWARD case of SetConnectType reads it.
	/// </summary>
	private static string HOST_URL_FORWARD = "http://localhost:8080";
	private static string HOST_URL_DEV_01 = "https://dev-app.game-host.example";
	private static string HOST_URL_DEV_02 = "https://lb-dev02.game-host.example";
	private static string HOST_URL_DEV_03 = "https://lb-dev03.game-host.example";
	private static string HOST_URL_DEV_04 = "https://lb-dev04.game-host.example";
	/// <summary>
	/// DEV_05 to DEV_10 hold the same main-host value as TEST, so these types differ from one
	/// another only in their auth and notice addresses.
	/// </summary>
	private static string HOST_URL_DEV_05 = "https://203.0.113.10:9443";
	private static string HOST_URL_DEV_06 = "https://203.0.113.10:9443";
	private static string HOST_URL_DEV_07 = "https://203.0.113.10:9443";
	private static string HOST_URL_DEV_08 = "https://203.0.113.10:9443";
	private static string HOST_URL_DEV_09 = "https://203.0.113.10:9443";
	private static string HOST_URL_DEV_10 = "https://203.0.113.10:9443";

	//AWS s3
	public static string AWS_S3_URL = "https://img.game-host.example";
	public static string AWS_S3_URL_LOCAL = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev";
	public static string AWS_S3_URL_TEST = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev";
	public static string AWS_S3_URL_EVA = "https://review-img.game-host.example";
	public static string AWS_S3_URL_QA = "https://stage-img.game-host.example";
	public static string AWS_S3_URL_ADV = "https://cdn-adv.game-host.example";
	public static string AWS_S3_URL_DEV_01 = "https://dev-img.game-host.example";
	public static string AWS_S3_URL_DEV_02 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.11";
	public static string AWS_S3_URL_DEV_03 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.12";
	public static string AWS_S3_URL_DEV_04 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.13";
	public static string AWS_S3_URL_DEV_05 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";
	public static string AWS_S3_URL_DEV_06 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";
	public static string AWS_S3_URL_DEV_07 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";
	public static string AWS_S3_URL_DEV_08 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";
	public static string AWS_S3_URL_DEV_09 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";
	public static string AWS_S3_URL_DEV_10 = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev/203.0.113.10";

	/// <summary>
	/// This group has a single DEV entry. Every DEV_xx case in SetConnectType assigns
	/// AWS_S3_WEBVIEW_URL_DEV, so the ten dev types share one web view base.
	/// </summary>
	public static string AWS_S3_WEBVIEW_URL = "https://img.game-host.example";
	public static string AWS_S3_WEBVIEW_URL_LOCAL = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev";
	public static string AWS_S3_WEBVIEW_URL_TEST = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-dev";
	public static string AWS_S3_WEBVIEW_URL_EVA = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-eva";
	public static string AWS_S3_WEBVIEW_URL_QA = "https://stage-img.game-host.example";
	public static string AWS_S3_WEBVIEW_URL_ADV = "https://cdn-adv.game-host.example";
	public static string AWS_S3_WEBVIEW_URL_ST = "https://s3-ap-northeast-1.amazonaws.com/fwskyseanetwork-staging";
	public static string AWS_S3_WEBVIEW_URL_DEV = "https://dev-img.game-host.example";

	// 大虎認証
	private static string TAIKO_AUTH_URL = "https://app.game-host.example";
	private static string TAIKO_AUTH_URL_LOCAL = "https://dev.auth-dev.example";
	private static string TAIKO_AUTH_URL_TEST = "https://dev.auth-dev.example";
	private static string TAIKO_AUTH_URL_EVA = "https://review-app.game-host.example";
	private static string TAIKO_AUTH_URL_QA = "https://stage-app.game-host.example";
	private static string TAIKO_AUTH_URL_ADV = "https://pre.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_01 = "https://dev-app.game-host.example";
	private static string TAIKO_AUTH_URL_DEV_02 = "https://dev.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_03 = "https://dev03.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_04 = "https://dev04.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_05 = "https://dev05.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_06 = "https://dev06.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_07 = "https://dev07.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_08 = "https://dev08.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_09 = "https://dev09.auth-dev.example";
	private static string TAIKO_AUTH_URL_DEV_10 = "https://dev10.auth-dev.example";

    // 運営掲示板
    private static string NOTICE_URL = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_LOCAL = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_TEST = "http://notice-cdn.game-host.example";
	private static string NOTICE_URL_EVA = "http://203.0.113.14/admin/web_view";
	private static string NOTICE_URL_QA = "http://203.0.113.15/web_view";
	private static string NOTICE_URL_ADV = "http://203.0.113.16/web_view";
    private static string NOTICE_URL_ST = "http://notice-cdn-st.game-host.example";
    private static string NOTICE_URL_APPLY = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_DEV_01 = "http://203.0.113.10/admin/web_view";
    private static string NOTICE_URL_DEV_02 = "http://203.0.113.11/admin/web_view";
    private static string NOTICE_URL_DEV_03 = "http://203.0.113.12/admin/web_view";
    private static string NOTICE_URL_DEV_04 = "http://203.0.113.13/admin/web_view";
    private static string NOTICE_URL_DEV_05 = "http://203.0.113.17/admin/web_view";
    private static string NOTICE_URL_DEV_06 = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_DEV_07 = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_DEV_08 = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_DEV_09 = "http://notice-cdn.game-host.example";
    private static string NOTICE_URL_DEV_10 = "http://notice-cdn.game-host.example";

	/// <summary>
	/// Serialized by GetDeveloperPayload through JsonUtility, which writes public fields by name.
	/// The field name userId therefore becomes the JSON key, and renaming it changes the payload
	/// the receiver sees.
	/// </summary>
	public class LorvariaHttpDeveloperPayload
	{
		public string userId;   // テスト用ユーザID
	}

	// PARAM
	public static string PATH_PREFIX = "/api";
	public static string PATH_PREFIX_MASTER = "/master";
	public static string PATH_PREFIX_CONNECT = "/fwskyseanetwork-connect";

	// 認証
	public static string PATH_AUTH_LOGIN =  "/auth/login";
	public static string PATH_AUTH_LOGOUT =  "/auth/logout";
	public static string PATH_AUTH_SIGNUP = "/auth/signup";
	public static string PATH_AUTH_NEW_SESSION = "/auth/new_session";
	public static string PATH_AUTH_SNS_REGISTER = "/auth/sns_register";
	public static string PATH_AUTH_CHECK_VERSION = "/auth/check_version";

	// プレイヤー
	public static string PATH_PLAYER_SET_INFO = "/player/set_info";
	public static string PATH_PLAYER_INFO = "/player/info";
	public static string PATH_PLAYER_SET_PROGRESS = "/player/set_progress";
	public static string PATH_PLAYER_STAMINA = "/stamina/detail";
	// プレイヤー
	public static string PATH_PLAYER_SET_MESSAGE = "/player/set_message";
	public static string PATH_PLAYER_SET_MULTI_MESSAGE = "/player/set_multi_message";


	// 神様
	public static string PATH_GOD_LIST = "/god/my_god";                        // 神一覧取得
	public static string PATH_GOD_COMP_STRENGTHEN = "/god_compose/strengthen"; // 神合成強化
	public static string PATH_GOD_COMP_OVER = "/god_compose/over";             // 神合成限界突破
	public static string PATH_GOD_COMP_EVOLVE = "/god_compose/evolve";         // 神合成進化
	public static string PATH_GOD_COMP_ABILITY = "/god_compose/ability";       // 神合成潜在解放
    public static string PATH_GOD_COMP_VIRTUE = "/god_compose/virtue";       // 神合成Virtue
    public static string PATH_GOD_ORB_LIST = "/orb/get";                       // Orb一覧取得
    public static string PATH_GOD_ORB_SET = "/orb/set";                        // Orbセット
	public static string PATH_GOD_ORB_SELL = "/orb/sell";                      // Orb売却
    public static string PATH_GOD_FAVORITE = "/god/favorite";                  // 神お気に入り登録
    public static string PATH_GOD_COMP_TOP = "/god_compose/get_top_info";        // 神合成トップ

	// 生徒
	public static string PATH_STUDENT_LIST = "/student/student_list";                // キャラ一覧取得
	public static string PATH_STUDENT_PROFILE = "/student/student_profile";          // キャラプロフィール取得
	public static string PATH_STUDENT_FAVORITE = "/student/set_favorite";             // キャラお気に入り登録
	public static string PATH_STUDENT_COSTUME_LIST = "/student/costume_list";         // キャラ衣装一覧
	public static string PATH_STUDENT_COSTUME_SET = "/student/costume_set";           // キャラ衣装登録
	public static string PATH_STUDENT_COSTUME_GIFT = "/gift/send_present";            // キャラ衣装プレゼント
	public static string PATH_STUDENT_GIFT_LIST = "/gift/get_info";                   // キャラプレゼント一覧
	public static string PATH_STUDENT_REACTION = "/student/set_reaction";             // キャラリアクション

	/// デッキ
	public static string PATH_DECK_LIST = "/deck/get";                         // デッキ一覧
	public static string PATH_DECK_SET = "/deck/set_deck";                     // デッキ登録
	public static string PATH_DECK_SET_NAME = "/deck/set_name";                // デッキ名変更
	public static string PATH_DECK_SET_MAIN = "/deck/set_main";                // デッキのメインフラグ設定

	// 敵
	public static string PATH_ENEMY_LIST = "/enemy/get";                       // 敵情報一覧

	// フレンド
	public static string PATH_FRIEND_LIST = "/friend/friend_list";             // フレンド一覧
	public static string PATH_FRIEND_OFFER_LIST = "/friend/offer_list";        // 申請中一覧
	public static string PATH_FRIEND_OFFER = "/friend/offer";                  // 申請
	public static string PATH_FRIEND_ACCEPT = "/friend/accept";                // 申請承認
	public static string PATH_FRIEND_DELETE = "/friend/delete";                // フレンド解除
	public static string PATH_FRIEND_SEARCH = "/friend/search";                // フレンド検索
	public static string PATH_FRIEND_FAVORITE = "/friend/favorite";            // フレンドお気に入り登録

	// 戦場
	public static string PATH_AREA_LIST = "/ikesu/get_info";                   // 戦場一覧
	public static string PATH_AREA_HELP_LIST = "/ikesu/get_help_player";       // 助っ人選択肢取得
	public static string PATH_AREA_START = "/ikesu/set_gate_info";             // 戦場開始
	public static string PATH_AREA_RESULT = "/ikesu/set_result";               // 戦場終了
	public static string PATH_AREA_CONTINUE = "/ikesu/continue";               // コンティニュー

	// 戦場取得
	public static string PATH_AREA_BANNER_LIST = "/banner/ikesu_get";
	public static string PATH_AREA_TOP = "/ikesu_top/get";//戦場のバナーと選択肢の取得
	public static string PATH_AREA_SCHEDULE = "/ikesu_schedule/get";//1ヶ月分のスケジュールを取得
	public static string PATH_AREA_POSSIBLE = "/ikesu/set_checked_id";//「本日は挑戦可能」のチェック
	public static string PATH_AREA_START_MH = "/ikesu_mh/set_gate_info";             // 戦場miniお手伝い開始
	public static string PATH_AREA_RESULT_MH = "/ikesu_mh/set_result";               // 戦場miniお手伝い終了
	public static string PATH_AREA_START_MG = "/ikesu_mg/set_gate_info";             // 戦場miniフレンド開始
	public static string PATH_AREA_RESULT_MG = "/ikesu_mg/set_result";               // 戦場miniフレンド終了
	public static string PATH_AREA_CONTINUE_M = "/ikesu_m/continue";               // 戦場mini コンティニュー
    public static string PATH_AREA_RESTART_S = "/ikesu/restart";               // 戦場リスタート
    public static string PATH_AREA_RESTART_M = "/ikesu_m/restart";               // 戦場miniリスタート

	// アイテム
	public static string PATH_ITEM_LIST = "/item/get_item_info";               // アイテム一覧
	public static string PATH_ITEM_USE = "/item/use_item";                     // アイテム使用
	public static string PATH_ITEM_QUANTITY = "/item/get_item_size";           // アイテム個数
    public static string PATH_ITEM_BATTLE_LIST = "/item/get_buff_item_info";   // 戦場画面のアイテム一覧

	// プレゼント
	public static string PATH_PRESENT_LIST = "/present/list";                  // プレゼント一覧
	public static string PATH_PRESENT_RECEIVE = "/present/receive";            // プレゼント受取

	// シナリオ
	public static string PATH_SCENARIO_LIST = "/scenario/get_info";            // シナリオ一覧
	public static string PATH_SCENARIO_READ = "/scenario/send_read_info";      // シナリオ既読登録

	// 称号
	public static string PATH_TITLE_LIST = "/title/title_list";                // 称号一覧
	public static string PATH_TITLE_SET = "/title/set_title";                  // 称号選択

	// 商店
	public static string PATH_SHOP_LIST = "/shop/list";                        // 商品一覧
	public static string PATH_SHOP_BUY = "/shop/buy";                          // 購入
	public static string PATH_SHOP_BANNER_LIST = "/banner/shop_get";

	// ガチャ
	public static string PATH_GACHA_LIST = "/gacha/gacha_list";                // ガチャ情報
	public static string PATH_GACHA_BUY = "/gacha/purchase_gacha";             // ガチャ回す
	public static string PATH_GACHA_DETAIL = "/gacha/gacha_detail";            // ガチャ詳細取得
	public static string PATH_GACHA_RESET = "/gacha/reset_gacha";              // ガチャリセット

    // ホーム画面
    public static string PATH_HOME_INFO = "/player/main_info";
	public static string PATH_HOME_BANNER_LIST = "/banner/get";
    public static string PATH_HOME_TELOP_LIST = "/telop/get";                  // テロップ取得
    public static string PATH_HOME_BG = "/bg_secure/get";                      // BG取得(session有り)
    public static string PATH_HOME_BG_NOSESSION = "/bg/get";                   // Top BG取得(session無し)

	// ルーム
	public static string PATH_ROOM_CREATE = "/room/create";
	public static string PATH_ROOM_LEAVE = "/room/leave";
	public static string PATH_ROOM_CHANGE_STATE = "/room/change_state";
	public static string PATH_ROOM_JOIN = "/room/join";
	public static string PATH_ROOM_DECK = "/room/get_deck";
	public static string PATH_ROOM_TOP = "/room/get_deck";

	// オプション
	public static string PATH_OPTION_INFO = "/option/get";
	public static string PATH_OPTION_SET = "/option/set";

	// アルバイト
	public static string PATH_WORK_LIST = "/work/get";                                // アルバイト一覧取得
	public static string PATH_WORK_START = "/work/start";                             // アルバイト開始
	public static string PATH_WORK_RECEIVE = "/work/receive";                         // アルバイト獲得

	// 課金
	public static string PATH_PURCHASE_LIST = "/purchase/list";               // 課金一覧
	public static string PATH_PURCHASE_ANDROID = "/purchase/android";         // 課金android
	public static string PATH_PURCHASE_IOS = "/purchase/ios";                 // 課金ios
	public static string PATH_PURCHASE_HISTORY_LIST = "/purchase/history";    // 課金履歴
	public static string PATH_PURCHASE_SHOP_ANDROID = "/purchase/shopandroid"; // 商店課金android
	public static string PATH_PURCHASE_SHOP_IOS = "/purchase/shopios";         // 商店課金ios

	// イベント
	public static string PATH_EVENT_LIST = "/event/get_info";          // イベント情報
	public static string PATH_EVENT_DETAIL = "/event/get_detail";      // イベント詳細
	public static string PATH_EVENT_REWARD_LIST = "/event/reward_info";// イベント報酬情報
	public static string PATH_EVENT_RANKING_LIST = "/event/ranking";   // イベントランキング
	public static string PATH_EVENT_USER_DETAIL = "/event/user_event_deck";   // ユーザデッキ取得

	// デバッグ用API
	public static string PATH_DEBUG_ADD_YEN = "/debug/add_yen";        // デバッグ用 鬼無里増加
	public static string PATH_DEBUG_ADD_ITEM = "/debug/add_item";      // デバッグ用 アイテム増加
	public static string PATH_DEBUG_ADD_TITLE = "/debug/add_title";    // デバッグ用 称号取得
	public static string PATH_DEBUG_ADD_GOD = "/debug/add_god";    // デバッグ用 神取得


	// 現在の接続先Type
	private static eHttpConnectType m_eConnectType = eHttpConnectType.MAIN;

	// 一時保存用
	private static string m_tmpUrl                = HOST_URL;
	private static string m_tmpAWSUrl             = AWS_S3_URL;
	private static string m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL;
	private static string m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL;
    private static string m_tmpNoticeUrl          = NOTICE_URL;

	// アプリのバージョン
    private static string m_AppVersion = string.Empty;
	/// <summary>
	/// Must be in user:password form, because GetBasicAuthParam encodes the whole string as is into
	/// the Basic scheme value. It is public and mutable, so it can be replaced before requests are
	/// built.
	/// </summary>
	public static string BASIC_AUTH = "YOUR_USER:YOUR_PASSWORD";

	/// <summary>
	/// GetAppVersion picks one of these two by runtime platform. The two values are independent, so
	/// a release for one platform needs its own field updated.
	/// </summary>
	public static string APP_VERSION_IOS = "1.0.4";
	public static string APP_VERSION_ANDROID = "1.0.4";
	public static string APP_VERSION_HASH = "YOUR_APP_VERSION_HASH";


	/// <summary>
	/// Replaces the forward host and records FORWARD as the connect type, but it does not refresh
	/// m_tmpUrl. GetHostUrl keeps returning the earlier address until
	/// SetConnectType(eHttpConnectType.FORWARD) or SetHostUrl runs, so call this first and then
	/// SetConnectType.
	/// </summary>
	public static void SetHostForwardUrl(string url)
	{
		HOST_URL_FORWARD = url;
		m_eConnectType = eHttpConnectType.FORWARD;
	}

	/// <summary>
	/// Reports the last recorded type only. It does not check that the working addresses still
	/// match that type.
	/// </summary>
	public static eHttpConnectType GetConnectType()
	{
		return m_eConnectType;
	}

	/// <summary>
	/// Records the type first and then overwrites all five working fields from that type's group.
	/// Any earlier SetHostUrl-style override is therefore lost, so overrides must come after this
	/// call. A value with no case below still changes m_eConnectType but leaves every working
	/// address unchanged.
	/// </summary>
	public static void SetConnectType(eHttpConnectType type)
	{
		m_eConnectType = type;

		switch (m_eConnectType)
		{
			case eHttpConnectType.MAIN:
			{
				m_tmpUrl                = HOST_URL;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL;
				m_tmpAWSUrl             = AWS_S3_URL;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL;
                m_tmpNoticeUrl          = NOTICE_URL;
				break;
			}
			case eHttpConnectType.LOCAL:
			{
				m_tmpUrl                = HOST_URL_LOCAL;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_LOCAL;
				m_tmpAWSUrl             = AWS_S3_URL_LOCAL;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_LOCAL;
                m_tmpNoticeUrl          = NOTICE_URL_LOCAL;
				break;
			}
			case eHttpConnectType.TEST:
			{
				m_tmpUrl                = HOST_URL_TEST;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_TEST;
				m_tmpAWSUrl             = AWS_S3_URL_TEST;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_TEST;
                m_tmpNoticeUrl          = NOTICE_URL_TEST;
				break;
			}
			case eHttpConnectType.EVA:
			{
				m_tmpUrl                = HOST_URL_EVA;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_EVA;
				m_tmpAWSUrl             = AWS_S3_URL_EVA;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_EVA;
                m_tmpNoticeUrl          = NOTICE_URL_EVA;
				break;
			}
			case eHttpConnectType.QA:
			{
				m_tmpUrl                = HOST_URL_QA;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_QA;
				m_tmpAWSUrl             = AWS_S3_URL_QA;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_QA;
				m_tmpNoticeUrl          = NOTICE_URL_QA;
				break;
			}
			case eHttpConnectType.ADV:
			{
				m_tmpUrl                = HOST_URL_ADV;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_ADV;
				m_tmpAWSUrl             = AWS_S3_URL_ADV;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_ADV;
				m_tmpNoticeUrl          = NOTICE_URL_ADV;
				break;
			}
			// Mixes groups: the host comes from HOST_URL_FORWARD, auth from the MAIN value, and
			// storage, web view and notice from the TEST values. A forward address set later by
			// SetHostForwardUrl only takes effect when this case runs again.
			case eHttpConnectType.FORWARD:
			{
				m_tmpUrl                = HOST_URL_FORWARD;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL;
				m_tmpAWSUrl             = AWS_S3_URL_TEST;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_TEST;
                m_tmpNoticeUrl          = NOTICE_URL_TEST;
				break;
			}
			// Each DEV case takes host, auth, storage and notice from its own numbered fields, but
			// the web view base from the one shared DEV field.
			case eHttpConnectType.DEV_01:
			{
				m_tmpUrl                = HOST_URL_DEV_01;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_01;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_01;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_01;
				break;
			}
			case eHttpConnectType.DEV_02:
			{
				m_tmpUrl                = HOST_URL_DEV_02;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_02;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_02;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_02;
				break;
			}
			case eHttpConnectType.DEV_03:
			{
				m_tmpUrl                = HOST_URL_DEV_03;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_03;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_03;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_03;
				break;
			}
			case eHttpConnectType.DEV_04:
			{
				m_tmpUrl                = HOST_URL_DEV_04;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_04;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_04;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_04;
				break;
			}
			case eHttpConnectType.DEV_05:
			{
				m_tmpUrl                = HOST_URL_DEV_05;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_05;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_05;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_05;
				break;
			}
			case eHttpConnectType.DEV_06:
			{
				m_tmpUrl                = HOST_URL_DEV_06;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_06;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_06;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_06;
				break;
			}
			case eHttpConnectType.DEV_07:
			{
				m_tmpUrl                = HOST_URL_DEV_07;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_07;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_07;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_07;
				break;
			}
			case eHttpConnectType.DEV_08:
			{
				m_tmpUrl                = HOST_URL_DEV_08;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_08;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_08;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_08;
				break;
			}
			case eHttpConnectType.DEV_09:
			{
				m_tmpUrl                = HOST_URL_DEV_09;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_09;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_09;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_09;
				break;
			}
			case eHttpConnectType.DEV_10:
			{
				m_tmpUrl                = HOST_URL_DEV_10;
				m_tmpTaikoAuthUrl       = TAIKO_AUTH_URL_DEV_10;
				m_tmpAWSUrl             = AWS_S3_URL_DEV_10;
				m_tmpWebViewUrl         = AWS_S3_WEBVIEW_URL_DEV;
				m_tmpNoticeUrl          = NOTICE_URL_DEV_10;
				break;
			}
		}
	}

	/// <summary>
	/// メインサーバーの接続先
	/// </summary>
	/// <param name="url">接続先URL</param>
	public static void SetHostUrl(string url)
	{
		// Changes only the working host. The connect type stays as it was, and the next
		// SetConnectType call discards this value.
		m_tmpUrl = url;
	}

	/// <summary>
	/// 大虎認証の接続先
	/// </summary>
	/// <param name="url">接続先URL</param>
	public static void SetTaiokoAuthUrl(string url)
	{
		// Same pattern as SetHostUrl for the auth address. The value lasts until the next
		// SetConnectType call.
		m_tmpTaikoAuthUrl = url;
	}

	/// <summary>
	/// AWSの接続先を設定
	/// </summary>
	/// <param name="url">接続先URL</param>
	public static void SetAWSUrl(string url)
	{
		// Overrides only the storage copy that GetAWSUrl returns. The public AWS_S3_URL* fields
		// keep their values.
		m_tmpAWSUrl = url;
	}

	/// <summary>
	/// WebViewの接続先を設定
	/// </summary>
	/// <param name="url">接続先URL</param>
	public static void SetWebViewUrl(string url)
	{
		// Also changes what GetRelativeBaseUrl returns for relativeType 0 and for any unmatched
		// type.
		m_tmpWebViewUrl = url;
	}

    /// <summary>
	/// 運営掲示板の接続先を設定
	/// </summary>
	/// <param name="url">接続先URL</param>
	public static void SetNoticeUrl(string url)
	{
		// Also changes what GetRelativeBaseUrl returns for relativeType 1.
		m_tmpNoticeUrl = url;
	}
    
	/// <summary>
	/// HOSTの接続先を取得
	/// </summary>
	public static string GetHostUrl()
	{
		// Returns the MAIN host until a setter runs, because of the field initializer. Otherwise
		// it returns whatever SetConnectType or SetHostUrl wrote last.
		return m_tmpUrl;
	}
    
	/// <summary>
	/// タイコ認証の接続先を取得
	/// </summary>
	public static string GetTaiokoAuthUrl()
	{
		// The value comes from the connect type's auth group or from SetTaiokoAuthUrl, whichever
		// ran last.
		return m_tmpTaikoAuthUrl;
	}
    
	/// <summary>
	/// AWSの接続先を取得
	/// </summary>
	public static string GetAWSUrl()
	{
		// Returns the storage copy for the current selection, not any one of the public constants.
		return m_tmpAWSUrl;
	}
    
	/// <summary>
	/// WebViewの接続先を取得
	/// </summary>
	public static string GetWebViewUrl()
	{
		// Returns the same value that GetRelativeBaseUrl returns for relativeType 0.
		return m_tmpWebViewUrl;
	}

	/// <summary>
	/// 運営掲示板の接続先を取得
	/// </summary>
	public static string GetNoticeUrl()
	{
		// Returns the same value that GetRelativeBaseUrl returns for relativeType 1.
		return m_tmpNoticeUrl;
	}

	/// <summary>
	/// RelativeのBaseURLを取得
	/// </summary>
	public static string GetRelativeBaseUrl(int relativeType)
	{
		// Defaults to the web view base, so any relativeType other than 0 or 1 falls through the
		// switch and returns it. For example, 1 returns the notice base, while 0, 2 and -1 all
		// return the web view base.
		string baseUrl = m_tmpWebViewUrl;

		switch (relativeType)
		{
			case 0:
				{
					baseUrl = m_tmpWebViewUrl;
					break;
				}
			case 1:
				{
					baseUrl = m_tmpNoticeUrl;
					break;
				}
		}

		return baseUrl;
	}

	// int配列情報で作成したカンマ区切り文字列を取得
	public static string GetCommaString(int[] numList)
	{
		// Builds the list by appending to a string, with a comma before every element except the
		// first. For example, {3, 10, 7} gives "3,10,7", a single {5} gives "5", and an empty
		// array gives an empty string. A null array throws when numList.Length is read.
		string retVal = string.Empty;

		for(int i = 0; i < numList.Length; i++)
		{
			if(i != 0)
			{
				retVal += ",";
			}

			// Concatenating with string.Empty turns the number into its text before it is
			// appended.
			retVal += string.Empty + numList[i];
		}

		return retVal;
	}

	// long配列情報で作成したカンマ区切り文字列を取得
	public static string GetCommaString(long[] numList)
	{
		// Same joining as the int overload, for 64-bit ids. For example, {9000000000, 1} gives
		// "9000000000,1", and an empty array gives an empty string.
		string retVal = string.Empty;
		
		for(int i = 0; i < numList.Length; i++)
		{
			if(i != 0)
			{
				retVal += ",";
			}

			retVal += string.Empty + numList[i];
		}
		
		return retVal;
	}

	// bool情報からAPI用文字列を取得
	public static string GetBoolString(bool flag)
	{
		// Returns lowercase "true" or "false", unlike bool.ToString, which gives "True" and
		// "False". Use this helper wherever the request expects the lowercase form.
		string retVal = "true";

		if(flag == false)
		{
			retVal = "false";
		}

		return retVal;
	}

	public static string GetBasicAuthParam()
	{
		// ASCII-encodes BASIC_AUTH, Base64-encodes the bytes and adds the scheme word. For
		// example, "a:b" becomes the bytes 61 3A 62 and the result "Basic YTpi". ASCIIEncoding
		// replaces non-ASCII characters with '?', so such credentials change before encoding.
		return  "Basic " + System.Convert.ToBase64String(System.Text.ASCIIEncoding.ASCII.GetBytes(BASIC_AUTH));
	}

	public static string GetAppVersion()
	{
		// Only IPhonePlayer selects the iOS version. Every other platform, including Android and
		// the editor, gets the Android value.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			m_AppVersion = APP_VERSION_IOS;
		}
		else
		{
			m_AppVersion = APP_VERSION_ANDROID;
		}
		
		return m_AppVersion;
	}

    public static System.DateTime GetJapanDateTime(string serverDateTime)
    {
    	// The text is read in the invariant culture, and a string with no offset is taken as UTC,
    	// so the result does not depend on the device. Malformed text throws FormatException, and
    	// null throws ArgumentNullException.
    	var utc = System.DateTime.Parse(serverDateTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal);
    	// Adds a fixed nine hours with no daylight-saving rule. An input of 20:00 with no offset
    	// becomes 05:00 of the next day, and "12:00+09:00" becomes 03:00 UTC and then 12:00. The
    	// returned Kind stays Utc even though the value holds the shifted wall-clock time.
    	return utc.AddHours(9);
    }

	public static string GetDeveloperPayload(string userId)
	{
        // Serializes a one-field payload and returns it Base64-encoded. For example, userId "u1"
        // becomes the JSON {"userId":"u1"} before encoding.
        string jsonDeveloperPayload = JsonUtility.ToJson(new LorvariaHttpDeveloperPayload()
		{
			userId = userId
		});

        // Writes the plain JSON, user id included, to the Unity log on every call.
        Debug.Log("LorvariaHttpDeveloper jsonString: " + jsonDeveloperPayload);
		// The JSON is converted to ASCII bytes before Base64, so any non-ASCII character in userId
		// turns into '?' in the encoded payload.
		string bytesDeveloperPayload = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(jsonDeveloperPayload));

		return bytesDeveloperPayload;
	}
}
