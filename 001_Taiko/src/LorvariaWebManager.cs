/*
 * Talks to the game server: each public Request method packs its arguments with Param and hands
 * them to Post or PostWww, which add the current session ID and start the Send coroutine on this
 * object. Send posts the parameters as JSON, waits up to TIME_OUT seconds of real time, reads the
 * answer with JsonUtility, maps the HTTP status through ResultOf, and calls back with a response
 * whose error is never null. The TaikoAuth methods go another way: they pass TaikoAuth a callback,
 * and AuthAnswer and AuthResult turn its arguments into the same AuthResponse and result code. The
 * one shared state is _sessionId, which RequestInitialize, RequestExecuteDeviceChange and
 * RequestNewSession set on success and every later Post reads, so requests sent before any of
 * these succeeds carry an empty session. All requests run as coroutines of the object from
 * Instance.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LorvariaWeb;
using elrinex.response;
using elrinex.entity;
using Taiko;

/// <summary>
/// ゲームサーバー通信管理
/// Each request is a POST of a JSON object (the session and the request's parameters) to
/// LorvariaHttp's host + PATH_PREFIX + PATH_*; the answer is read into its response type with
/// JsonUtility and handed to the delegate with its result code. The auth group goes through
/// TaikoAuth at LorvariaHttp's auth URL, which is where the session comes from.
/// </summary>
public class LorvariaWebManager : MonoBehaviour
{
	/// <summary>
	/// Each callback gets a response and its result code. The login, logout and signup types take a
	/// WWWResponse built by PostWww; the rest take the response object itself, which Send never
	/// leaves null.
	/// </summary>
	public delegate void RequestLoginDelegate( WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestLogoutDelegate( WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestSignupDelegate( WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestAuthDelegate( AuthResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestPlayerDelegate( PlayerResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestGodDelegate( GodResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestStudentDelegate( StudentResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestCostumeDelegate( CostumeResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestDeckDelegate( DeckResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestEnemyDelegate( EnemyResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestFriendDelegate( FriendResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestAreaDelegate( AreaResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestItemDelegate( ItemResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestPresentDelegate( PresentResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestScenarioDelegate( ScenarioResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestTitleDelegate( TitleResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestShopDelegate( ShopResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestGachaDelegate( GachaResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestHomeDelegate( HomeResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestRoomDelegate( RoomResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestOptionDelegate( OptionResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestWorkDelegate( WorkResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestPurchaseDelegate( PurchaseResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestEventDelegate( EventResponse response, LorvariaWebResultCodeType resultCode );
	public delegate void RequestDebugDelegate( DebugResponse response, LorvariaWebResultCodeType resultCode );
	/// <summary>
	/// The master index, each master file, the maintenance message and the host URL are all read as
	/// MasterDataResponse and come back through this one type.
	/// </summary>
	public delegate void RequestGetMasterDataDelegate( MasterDataResponse response, LorvariaWebResultCodeType resultCode );

	/// <summary>
	/// The manager that Instance hands out, made on first use and kept from then on.
	/// </summary>
	private static LorvariaWebManager _instance;

	/// <summary>
	/// タイムアウト時間（秒）
	/// </summary>
	private const float TIME_OUT = 20f;

	/// <summary>
	/// マスターデータの一覧のパス（PATH_PREFIX_MASTERの下）
	/// </summary>
	private const string PATH_MASTER_INDEX = "/index.json";

	/// <summary>
	/// メンテナンス・接続先情報のパス（PATH_PREFIX_CONNECTの下）
	/// </summary>
	private const string PATH_MAINTENANCE_END = "/maintenance_end";
	private const string PATH_MAINTENANCE_MESSAGE = "/maintenance_message";
	/// <summary>
	/// Like PATH_MAINTENANCE_END, these two go under PATH_PREFIX_CONNECT, not under PATH_PREFIX.
	/// </summary>
	private const string PATH_HOST_URL = "/url";

	/// <summary>
	/// Starts empty, so any request sent before a session is set carries an empty sessionId. Post
	/// and PostWww copy it into every request's parameters; only the three session-setting requests
	/// change it.
	/// </summary>
	private string _sessionId = string.Empty;
	/// <summary>
	/// The latest request that Send started, read only by Progress; when requests overlap, only the
	/// newest is tracked.
	/// </summary>
	private UnityWebRequest _request;

	/// <summary>
	/// シングルトンインスタンス（なければ生成）
	/// </summary>
	public static LorvariaWebManager Instance
	{
		get
		{
			// Unity's overloaded == also treats a destroyed manager as null, so a new one is made
			// if the old object was destroyed.
			if( _instance == null )
			{
				GameObject go = new GameObject( "LorvariaWebManager" );
				// DontDestroyOnLoad keeps the object across scene loads, and with it the
				// coroutines it runs and the session it holds.
				DontDestroyOnLoad( go );
				_instance = go.AddComponent<LorvariaWebManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 通信の進捗（通信していなければ1）
	/// </summary>
	public float Progress
	{
		// There is no partial figure: 1 when no request has started or the latest one is done,
		// otherwise 0, so callers get only a busy or idle answer.
		get { return (_request == null || _request.isDone) ? 1f : 0f; }
	}

	#region 認証情報（TaikoAuth）
	/// <summary>
	/// These four accessors pass straight through to TaikoAuth's stored identity and leave
	/// _sessionId alone.
	/// </summary>
	public string GetUuId()
	{
		return TaikoAuth.GetUuid();
	}

	public string GetPublicUserId()
	{
		return TaikoAuth.GetPublicUserId();
	}

	public string GetUserEmail()
	{
		return TaikoAuth.GetUserEmail();
	}

	public void RemoveUserId()
	{
		TaikoAuth.RemoveUserId();
	}

	/// <summary>
	/// 初期化（登録または認証）。成功時のセッションを以降の通信で使う
	/// </summary>
	public void RequestInitialize( RequestAuthDelegate callback )
	{
		// The auth URL and the pass-through Encode and Decode go to TaikoAuth after the callback.
		// The session is stored only on success but copied into the response either way, so the
		// result code, not a non-empty sessionId, is what tells success.
		TaikoAuth.Initialize( ( isSuccess, statusCode, httpResponseCode, message, sessionId, expireDatetime, gameServerResponseCode, gameServerResponseMessage ) =>
		{
			if( isSuccess )
			{
				_sessionId = sessionId;
			}
			// AuthAnswer fills the status, the stored IDs and the error; the session and its
			// expiry are added here because only this answer carries them.
			AuthResponse response = AuthAnswer( statusCode, httpResponseCode, message, gameServerResponseCode );
			response.sessionId = sessionId;
			response.expireDatetime = expireDatetime;
			callback( response, AuthResult( isSuccess, httpResponseCode ) );
		}, LorvariaHttp.GetTaiokoAuthUrl(), Encode, Decode );
	}

	/// <summary>
	/// Sends the current session; the publicUserId in the answer replaces the stored one that
	/// AuthAnswer put in.
	/// </summary>
	public void RequestPublicUserId( RequestAuthDelegate callback )
	{
		TaikoAuth.LoadPublicUserId( ( isSuccess, statusCode, httpResponseCode, message, publicUserId, gameServerResponseCode, gameServerResponseMessage ) =>
		{
			AuthResponse response = AuthAnswer( statusCode, httpResponseCode, message, gameServerResponseCode );
			response.publicUserId = publicUserId;
			callback( response, AuthResult( isSuccess, httpResponseCode ) );
		}, _sessionId );
	}

	/// <summary>
	/// The answer carries no ID of its own, so the response holds only what AuthAnswer reads from
	/// TaikoAuth. The arguments reach TaikoAuth as session, password, email.
	/// </summary>
	public void RequestUpdateDeviceChangePassword( RequestAuthDelegate callback, string password, string email )
	{
		TaikoAuth.UpdateDeviceChangePassWord( ( isSuccess, statusCode, httpResponseCode, message, gameServerResponseCode, gameServerResponseMessage ) =>
		{
			callback( AuthAnswer( statusCode, httpResponseCode, message, gameServerResponseCode ), AuthResult( isSuccess, httpResponseCode ) );
		}, _sessionId, password, email );
	}

	/// <summary>
	/// linkingUserId is cast to long and written over the stored user ID that AuthAnswer set, so
	/// the response carries the ID from this answer.
	/// </summary>
	public void RequestConfirmDeviceChange( RequestAuthDelegate callback, string publicUserId, string password )
	{
		TaikoAuth.ConfirmDeviceChange( ( isSuccess, statusCode, httpResponseCode, message, linkingUserId, gameServerResponseCode, gameServerResponseMessage ) =>
		{
			AuthResponse response = AuthAnswer( statusCode, httpResponseCode, message, gameServerResponseCode );
			response.userId = (long)linkingUserId;
			callback( response, AuthResult( isSuccess, httpResponseCode ) );
		}, _sessionId, publicUserId, password );
	}

	/// <summary>
	/// As in RequestInitialize, a successful change replaces _sessionId, so every request after it
	/// runs under the new session.
	/// </summary>
	public void RequestExecuteDeviceChange( RequestAuthDelegate callback, string publicUserId, string password )
	{
		TaikoAuth.ExecuteDeviceChange( ( isSuccess, statusCode, httpResponseCode, message, sessionId, expireDatetime, gameServerResponseCode, gameServerResponseMessage ) =>
		{
			if( isSuccess )
			{
				_sessionId = sessionId;
			}
			AuthResponse response = AuthAnswer( statusCode, httpResponseCode, message, gameServerResponseCode );
			response.sessionId = sessionId;
			response.expireDatetime = expireDatetime;
			callback( response, AuthResult( isSuccess, httpResponseCode ) );
		}, _sessionId, publicUserId, password );
	}

	/// <summary>
	/// TaikoAuthの結果から認証レスポンスを作る（保存済みのIDも入れる）
	/// </summary>
	private static AuthResponse AuthAnswer( string statusCode, long httpResponseCode, string message, int gameServerResponseCode )
	{
		AuthResponse response = new AuthResponse();
		response.statusCode = statusCode;
		// Both IDs come from what TaikoAuth has stored, not from the answer; the request methods
		// above overwrite them where their answer has its own.
		response.userId = (long)TaikoAuth.GetUserId();
		response.publicUserId = TaikoAuth.GetPublicUserId();
		response.error = new ErrorData();
		// A nonzero game-server code wins over the HTTP status: HTTP 200 with game code 1001 gives
		// 1001, while HTTP 500 with game code 0 gives 500.
		response.error.code = gameServerResponseCode != 0 ? gameServerResponseCode : (int)httpResponseCode;
		response.error.message = message;
		return response;
	}

	/// <summary>
	/// On failure an HTTP code of 0 is taken as no answer at all and gives NETWORK_ERROR; any other
	/// code goes through ResultOf, so 401 gives SESSION_ERROR and 500 SERVER_ERROR.
	/// </summary>
	private static LorvariaWebResultCodeType AuthResult( bool isSuccess, long httpResponseCode )
	{
		return isSuccess ? LorvariaWebResultCodeType.SUCCESS : ResultOf( httpResponseCode, httpResponseCode == 0 );
	}

	/// <summary>
	/// 認証SDKのエンコーダ・デコーダ（そのまま送受信する）
	/// </summary>
	private static byte[] Encode( byte[] data ) { return data; }
	private static byte[] Decode( byte[] data ) { return data; }
	#endregion

	#region 認証（ゲームサーバー）
	/// <summary>
	/// Login, logout and signup go through PostWww, so their callbacks get a WWWResponse with the
	/// raw text and a resObject that is null unless the result is SUCCESS.
	/// </summary>
	public void RequestLogin( RequestLoginDelegate callback, string userId, string password, string appVersion, string deviceToken )
	{
		// The lambda adapts the public delegate to the Action that PostWww takes, since C# does
		// not convert one delegate type to another; the same wrapping recurs in every request
		// below.
		PostWww<AuthResponse>( LorvariaHttp.PATH_AUTH_LOGIN, Param( "userId", userId, "password", password, "appVersion", appVersion, "deviceToken", deviceToken ),
			( r, c ) => callback( r, c ) );
	}

	public void RequestLogout( RequestLogoutDelegate callback )
	{
		PostWww<AuthResponse>( LorvariaHttp.PATH_AUTH_LOGOUT, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSignup( RequestSignupDelegate callback, string userId, string appVersion )
	{
		// The password issued by the server is lifted onto the WWWResponse; on any failure
		// resObject is null, so password stays null.
		PostWww<AuthResponse>( LorvariaHttp.PATH_AUTH_SIGNUP, Param( "userId", userId, "appVersion", appVersion ), ( r, c ) =>
		{
			if( r.resObject != null )
			{
				r.password = r.resObject.password;
			}
			callback( r, c );
		} );
	}

	public void RequestNewSession( RequestAuthDelegate callback, string uuid, string password )
	{
		// The session is replaced only when the result is SUCCESS and the answer has a non-empty
		// sessionId, so a success without one keeps the old session. Post still adds the current
		// session to this request too.
		Post<AuthResponse>( LorvariaHttp.PATH_AUTH_NEW_SESSION, Param( "uuid", uuid, "password", password ), ( r, c ) =>
		{
			if( c == LorvariaWebResultCodeType.SUCCESS && !string.IsNullOrEmpty( r.sessionId ) )
			{
				_sessionId = r.sessionId;
			}
			callback( r, c );
		} );
	}

	public void RequestSnsRegister( RequestAuthDelegate callback, string endpointArn )
	{
		Post<AuthResponse>( LorvariaHttp.PATH_AUTH_SNS_REGISTER, Param( "endpointArn", endpointArn ), ( r, c ) => callback( r, c ) );
	}

	public void RequestCheckVersion( RequestAuthDelegate callback, string appVersion )
	{
		Post<AuthResponse>( LorvariaHttp.PATH_AUTH_CHECK_VERSION, Param( "appVersion", appVersion ), ( r, c ) => callback( r, c ) );
	}

	public void RequestMaintenanceEndCheck( RequestAuthDelegate callback )
	{
		// The prefix form of Post puts this under PATH_PREFIX_CONNECT, so the URL is host +
		// PATH_PREFIX_CONNECT + PATH_MAINTENANCE_END.
		Post<AuthResponse>( LorvariaHttp.PATH_PREFIX_CONNECT, PATH_MAINTENANCE_END, Param(), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region プレイヤー
	public void RequestGetPlayerInfo( RequestPlayerDelegate callback )
	{
		// Param() with no arguments gives an empty dictionary, so the body holds only the
		// sessionId that Post adds.
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_INFO, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetPlayerInfo( RequestPlayerDelegate callback, string name, string birthday )
	{
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_SET_INFO, Param( "name", name, "birthday", birthday ), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetPlayerProgress( RequestPlayerDelegate callback, long areaId, int progress, bool[] gateFlags )
	{
		// gateFlags is written as a JSON array, each flag through LorvariaHttp.GetBoolString.
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_SET_PROGRESS, Param( "areaId", areaId, "progress", progress, "gateFlags", gateFlags ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGetPlayerStamina( RequestPlayerDelegate callback )
	{
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_STAMINA, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetPlayerMessage( RequestPlayerDelegate callback, string message )
	{
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_SET_MESSAGE, Param( "message", message ), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetPlayerMultiMessage( RequestPlayerDelegate callback, string message )
	{
		Post<PlayerResponse>( LorvariaHttp.PATH_PLAYER_SET_MULTI_MESSAGE, Param( "message", message ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 神様
	public void RequestGodList( RequestGodDelegate callback )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompStrengthen( RequestGodDelegate callback, long userGodId, long[] materialIds, int[] materialCounts )
	{
		// materialIds and materialCounts are written as two separate JSON arrays, each in the
		// order given.
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_STRENGTHEN, Param( "userGodId", userGodId, "materialIds", materialIds, "materialCounts", materialCounts ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompOver( RequestGodDelegate callback, long userGodId, int materialNo, int elementNo )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_OVER, Param( "userGodId", userGodId, "materialNo", materialNo, "elementNo", elementNo ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompEvolve( RequestGodDelegate callback, long userGodId )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_EVOLVE, Param( "userGodId", userGodId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompAbility( RequestGodDelegate callback, long userGodId, long abilityId )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_ABILITY, Param( "userGodId", userGodId, "abilityId", abilityId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompVirtue( RequestGodDelegate callback, long userGodId, int virtueNo )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_VIRTUE, Param( "userGodId", userGodId, "virtueNo", virtueNo ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodCompTop( RequestGodDelegate callback )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_COMP_TOP, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodOrbList( RequestGodDelegate callback )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_ORB_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodSetOrb( RequestGodDelegate callback, long userGodId, long orbId, int slotNo )
	{
		// The single-orb form wraps the ID and slot in one-element arrays, so the server gets the
		// same shape as from the array overload: orbId 5 and slot 2 become orbIds [5] and slotNos
		// [2].
		RequestGodSetOrb( callback, userGodId, new long[] { orbId }, new int[] { slotNo } );
	}

	public void RequestGodSetOrb( RequestGodDelegate callback, long userGodId, long[] orbIds, int[] slotNos )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_ORB_SET, Param( "userGodId", userGodId, "orbIds", orbIds, "slotNos", slotNos ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodOrbSell( RequestGodDelegate callback, long[] orbIds )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_ORB_SELL, Param( "orbIds", orbIds ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGodFavorite( RequestGodDelegate callback, long userGodId, bool favorite )
	{
		Post<GodResponse>( LorvariaHttp.PATH_GOD_FAVORITE, Param( "userGodId", userGodId, "favorite", favorite ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 生徒
	public void RequestStudentList( RequestStudentDelegate callback )
	{
		Post<StudentResponse>( LorvariaHttp.PATH_STUDENT_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestStudentProfile( RequestStudentDelegate callback, long userStudentId )
	{
		Post<StudentResponse>( LorvariaHttp.PATH_STUDENT_PROFILE, Param( "userStudentId", userStudentId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetStudentFavorite( RequestStudentDelegate callback, long userStudentId, bool favorite )
	{
		Post<StudentResponse>( LorvariaHttp.PATH_STUDENT_FAVORITE, Param( "userStudentId", userStudentId, "favorite", favorite ), ( r, c ) => callback( r, c ) );
	}

	public void RequestStudentReactionTimes( RequestStudentDelegate callback, long studentId, int reactionTimes )
	{
		Post<StudentResponse>( LorvariaHttp.PATH_STUDENT_REACTION, Param( "studentId", studentId, "reactionTimes", reactionTimes ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGiftList( RequestStudentDelegate callback )
	{
		Post<StudentResponse>( LorvariaHttp.PATH_STUDENT_GIFT_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestCostumeList( RequestCostumeDelegate callback )
	{
		Post<CostumeResponse>( LorvariaHttp.PATH_STUDENT_COSTUME_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetCostume( RequestCostumeDelegate callback, long userStudentId, long costumeId )
	{
		Post<CostumeResponse>( LorvariaHttp.PATH_STUDENT_COSTUME_SET, Param( "userStudentId", userStudentId, "costumeId", costumeId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGiftCostume( RequestCostumeDelegate callback, long giftId, int giftType, long userStudentId, int count )
	{
		Post<CostumeResponse>( LorvariaHttp.PATH_STUDENT_COSTUME_GIFT, Param( "giftId", giftId, "giftType", giftType, "userStudentId", userStudentId, "count", count ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region デッキ・敵・フレンド
	public void RequestDeckList( RequestDeckDelegate callback )
	{
		Post<DeckResponse>( LorvariaHttp.PATH_DECK_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetDeck( RequestDeckDelegate callback, int deckNo, long charaId1, long charaId2, long charaId3, long godId1, long godId2, long godId3 )
	{
		// The three students and three gods are packed into two three-element arrays, so every
		// slot is sent: charaId3 of 0 gives userStudentIds [a,b,0].
		Post<DeckResponse>( LorvariaHttp.PATH_DECK_SET, Param( "deckNo", deckNo, "userStudentIds", new long[] { charaId1, charaId2, charaId3 },
			"userGodIds", new long[] { godId1, godId2, godId3 } ), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetDeckName( RequestDeckDelegate callback, int deckNo, string name )
	{
		Post<DeckResponse>( LorvariaHttp.PATH_DECK_SET_NAME, Param( "deckNo", deckNo, "name", name ), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetDeckMain( RequestDeckDelegate callback, int deckNo )
	{
		Post<DeckResponse>( LorvariaHttp.PATH_DECK_SET_MAIN, Param( "deckNo", deckNo ), ( r, c ) => callback( r, c ) );
	}

	public void RequestEnemyList( RequestEnemyDelegate callback )
	{
		Post<EnemyResponse>( LorvariaHttp.PATH_ENEMY_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendList( RequestFriendDelegate callback )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendOfferList( RequestFriendDelegate callback )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_OFFER_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendOffer( RequestFriendDelegate callback, long friendUserId )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_OFFER, Param( "friendUserId", friendUserId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendAccept( RequestFriendDelegate callback, long friendUserId, bool accept )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_ACCEPT, Param( "friendUserId", friendUserId, "accept", accept ), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendDelete( RequestFriendDelegate callback, long friendUserId )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_DELETE, Param( "friendUserId", friendUserId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendSearch( RequestFriendDelegate callback, string friendCode )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_SEARCH, Param( "friendCode", friendCode ), ( r, c ) => callback( r, c ) );
	}

	public void RequestFriendFavorite( RequestFriendDelegate callback, long friendUserId, bool favorite )
	{
		Post<FriendResponse>( LorvariaHttp.PATH_FRIEND_FAVORITE, Param( "friendUserId", friendUserId, "favorite", favorite ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 戦場
	public void RequestAreaList( RequestAreaDelegate callback, long areaType, int limit, int page )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_LIST, Param( "areaType", areaType, "limit", limit, "page", page ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaHelpList( RequestAreaDelegate callback, long userDeckId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_HELP_LIST, Param( "userDeckId", userDeckId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaStart( RequestAreaDelegate callback, long areaId, long gateId, long userDeckId, long helpUserId, int stamina, long[] itemIds, int[] itemCounts, int playType )
	{
		// itemIds and itemCounts are written as JSON arrays beside the scalar fields; a null array
		// is written as null.
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_START, Param( "areaId", areaId, "gateId", gateId, "userDeckId", userDeckId, "helpUserId", helpUserId,
			"stamina", stamina, "itemIds", itemIds, "itemCounts", itemCounts, "playType", playType ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaStartMH( RequestAreaDelegate callback, long areaId, long gateId, int playType, long roomId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_START_MH, Param( "areaId", areaId, "gateId", gateId, "playType", playType, "roomId", roomId ), ( r, c ) => callback( r, c ) );
	}

	/// <summary>
	/// The MG start sends only the room; the area and gate are not part of this request.
	/// </summary>
	public void RequestAreaStartMG( RequestAreaDelegate callback, long roomId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_START_MG, Param( "roomId", roomId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaResult( RequestAreaDelegate callback, LorvariaWebAreaResult result )
	{
		// The whole LorvariaWebAreaResult goes under one "result" key, where AppendValue nests the
		// JSON that JsonUtility writes for it.
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_RESULT, Param( "result", result ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaResultMH( RequestAreaDelegate callback, LorvariaWebAreaResult result )
	{
		// Same body as RequestAreaResult, posted to the MH path; RequestAreaResultMG below differs
		// only in path as well.
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_RESULT_MH, Param( "result", result ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaResultMG( RequestAreaDelegate callback, LorvariaWebAreaResult result )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_RESULT_MG, Param( "result", result ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaContinue( RequestAreaDelegate callback, long userPlayId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_CONTINUE, Param( "userPlayId", userPlayId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaContinueM( RequestAreaDelegate callback, long userPlayId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_CONTINUE_M, Param( "userPlayId", userPlayId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaRestartS( RequestAreaDelegate callback, long userPlayId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_RESTART_S, Param( "userPlayId", userPlayId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaRestartM( RequestAreaDelegate callback, long userPlayId )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_RESTART_M, Param( "userPlayId", userPlayId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaBannerList( RequestAreaDelegate callback )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_BANNER_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaTop( RequestAreaDelegate callback )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_TOP, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaSchedule( RequestAreaDelegate callback )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_SCHEDULE, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestAreaPossible( RequestAreaDelegate callback, long[] stageIds )
	{
		Post<AreaResponse>( LorvariaHttp.PATH_AREA_POSSIBLE, Param( "stageIds", stageIds ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region アイテム・プレゼント・シナリオ・称号
	public void RequestItemList( RequestItemDelegate callback, int itemType )
	{
		Post<ItemResponse>( LorvariaHttp.PATH_ITEM_LIST, Param( "itemType", itemType ), ( r, c ) => callback( r, c ) );
	}

	public void RequestUseItem( RequestItemDelegate callback, long itemId, int count )
	{
		Post<ItemResponse>( LorvariaHttp.PATH_ITEM_USE, Param( "itemId", itemId, "count", count ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGetItemQuantity( RequestItemDelegate callback, long itemId )
	{
		Post<ItemResponse>( LorvariaHttp.PATH_ITEM_QUANTITY, Param( "itemId", itemId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestPresentList( RequestPresentDelegate callback, int offset, int limit, bool history )
	{
		Post<PresentResponse>( LorvariaHttp.PATH_PRESENT_LIST, Param( "offset", offset, "limit", limit, "history", history ), ( r, c ) => callback( r, c ) );
	}

	/// <summary>
	/// The list's offset, limit and history go out with the receive, as in RequestPresentList, next
	/// to the chosen IDs and the all flag.
	/// </summary>
	public void RequestPresentReceive( RequestPresentDelegate callback, long[] presentIds, bool all, int offset, int limit, bool history )
	{
		Post<PresentResponse>( LorvariaHttp.PATH_PRESENT_RECEIVE, Param( "presentIds", presentIds, "all", all, "offset", offset, "limit", limit, "history", history ), ( r, c ) => callback( r, c ) );
	}

	public void RequestScenarioList( RequestScenarioDelegate callback, int scenarioType, long charaId )
	{
		Post<ScenarioResponse>( LorvariaHttp.PATH_SCENARIO_LIST, Param( "scenarioType", scenarioType, "charaId", charaId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestScenarioRead( RequestScenarioDelegate callback, int scenarioType, long charaId, long[] scenarioIds, int[] finishFlags )
	{
		Post<ScenarioResponse>( LorvariaHttp.PATH_SCENARIO_READ, Param( "scenarioType", scenarioType, "charaId", charaId, "scenarioIds", scenarioIds, "finishFlags", finishFlags ), ( r, c ) => callback( r, c ) );
	}

	public void RequestTitleList( RequestTitleDelegate callback )
	{
		Post<TitleResponse>( LorvariaHttp.PATH_TITLE_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetTitle( RequestTitleDelegate callback, long titleId )
	{
		Post<TitleResponse>( LorvariaHttp.PATH_TITLE_SET, Param( "titleId", titleId ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 商店・ガチャ・ホーム・ルーム・オプション・アルバイト
	public void RequestShopList( RequestShopDelegate callback )
	{
		Post<ShopResponse>( LorvariaHttp.PATH_SHOP_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestShopBuy( RequestShopDelegate callback, long shopId, int count )
	{
		Post<ShopResponse>( LorvariaHttp.PATH_SHOP_BUY, Param( "shopId", shopId, "count", count ), ( r, c ) => callback( r, c ) );
	}

	public void RequestShopBannerList( RequestShopDelegate callback )
	{
		Post<ShopResponse>( LorvariaHttp.PATH_SHOP_BANNER_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGachaList( RequestGachaDelegate callback, bool debugGot )
	{
		Post<GachaResponse>( LorvariaHttp.PATH_GACHA_LIST, Param( "debugGot", debugGot ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGachaBuy( RequestGachaDelegate callback, long gachaId, long useItemId, int buyCount, int payType, bool xFlag )
	{
		Post<GachaResponse>( LorvariaHttp.PATH_GACHA_BUY, Param( "gachaId", gachaId, "useItemId", useItemId, "buyCount", buyCount, "payType", payType, "xFlag", xFlag ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGachaDetail( RequestGachaDelegate callback, long gachaId )
	{
		Post<GachaResponse>( LorvariaHttp.PATH_GACHA_DETAIL, Param( "gachaId", gachaId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGachaReset( RequestGachaDelegate callback, long gachaId )
	{
		Post<GachaResponse>( LorvariaHttp.PATH_GACHA_RESET, Param( "gachaId", gachaId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestHomeInfo( RequestHomeDelegate callback )
	{
		Post<HomeResponse>( LorvariaHttp.PATH_HOME_INFO, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestHomeBannerList( RequestHomeDelegate callback )
	{
		Post<HomeResponse>( LorvariaHttp.PATH_HOME_BANNER_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestHomeTelopList( RequestHomeDelegate callback, int telopType, int telopVersion )
	{
		Post<HomeResponse>( LorvariaHttp.PATH_HOME_TELOP_LIST, Param( "telopType", telopType, "telopVersion", telopVersion ), ( r, c ) => callback( r, c ) );
	}

	public void RequestHomeBgList( RequestHomeDelegate callback )
	{
		Post<HomeResponse>( LorvariaHttp.PATH_HOME_BG, Param(), ( r, c ) => callback( r, c ) );
	}

	/// <summary>
	/// This still goes through Post, so it carries whatever _sessionId holds, even when that is
	/// empty.
	/// </summary>
	public void RequestHomeBgListNoSession( RequestHomeDelegate callback )
	{
		Post<HomeResponse>( LorvariaHttp.PATH_HOME_BG_NOSESSION, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestRoomCreate( RequestRoomDelegate callback, long areaId, long gateId )
	{
		Post<RoomResponse>( LorvariaHttp.PATH_ROOM_CREATE, Param( "areaId", areaId, "gateId", gateId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestRoomLeave( RequestRoomDelegate callback, long roomId, int memberNo )
	{
		Post<RoomResponse>( LorvariaHttp.PATH_ROOM_LEAVE, Param( "roomId", roomId, "memberNo", memberNo ), ( r, c ) => callback( r, c ) );
	}

	public void RequestRoomChangeState( RequestRoomDelegate callback, long roomId, int state )
	{
		Post<RoomResponse>( LorvariaHttp.PATH_ROOM_CHANGE_STATE, Param( "roomId", roomId, "state", state ), ( r, c ) => callback( r, c ) );
	}

	/// <summary>
	/// userDeckIds and decks are written as two separate JSON arrays, each in the order given.
	/// </summary>
	public void RequestRoomJoin( RequestRoomDelegate callback, long roomId, long[] userDeckIds, int[] decks )
	{
		Post<RoomResponse>( LorvariaHttp.PATH_ROOM_JOIN, Param( "roomId", roomId, "userDeckIds", userDeckIds, "decks", decks ), ( r, c ) => callback( r, c ) );
	}

	public void RequestRoomDeck( RequestRoomDelegate callback, long roomId )
	{
		Post<RoomResponse>( LorvariaHttp.PATH_ROOM_DECK, Param( "roomId", roomId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestOptionInfo( RequestOptionDelegate callback )
	{
		Post<OptionResponse>( LorvariaHttp.PATH_OPTION_INFO, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestSetOption( RequestOptionDelegate callback, bool vibration, bool pushAp, bool pushBp, bool pushLimited, bool pushSchedule, bool pushInfo, bool rejectTimeEnable, int[] rejectStart, int[] rejectEnd )
	{
		// rejectStart and rejectEnd are int arrays written as JSON arrays; the seven flags go
		// through LorvariaHttp.GetBoolString.
		Post<OptionResponse>( LorvariaHttp.PATH_OPTION_SET, Param( "vibration", vibration, "pushAp", pushAp, "pushBp", pushBp, "pushLimited", pushLimited, "pushSchedule", pushSchedule,
			"pushInfo", pushInfo, "rejectTimeEnable", rejectTimeEnable, "rejectStart", rejectStart, "rejectEnd", rejectEnd ), ( r, c ) => callback( r, c ) );
	}

	public void RequestWorkList( RequestWorkDelegate callback, int workType )
	{
		Post<WorkResponse>( LorvariaHttp.PATH_WORK_LIST, Param( "workType", workType ), ( r, c ) => callback( r, c ) );
	}

	public void RequestWorkStart( RequestWorkDelegate callback, long workId, int workType )
	{
		Post<WorkResponse>( LorvariaHttp.PATH_WORK_START, Param( "workId", workId, "workType", workType ), ( r, c ) => callback( r, c ) );
	}

	public void RequestWorkReceive( RequestWorkDelegate callback, long workId, int workType )
	{
		// The single form wraps workId in a one-element array, so workId 7 is sent as workIds [7].
		RequestWorkReceive( callback, new long[] { workId }, workType );
	}

	public void RequestWorkReceive( RequestWorkDelegate callback, long[] workIds, int workType )
	{
		Post<WorkResponse>( LorvariaHttp.PATH_WORK_RECEIVE, Param( "workIds", workIds, "workType", workType ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 課金・イベント・デバッグ
	public void RequestPurchaseList( RequestPurchaseDelegate callback )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestPurchaseHistoryList( RequestPurchaseDelegate callback )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_HISTORY_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	/// <summary>
	/// Android sends the receipt and signature, iOS below sends the receipt and transaction ID; the
	/// Shop forms add a shopId and post to their own paths. Each string is escaped by AppendValue.
	/// </summary>
	public void RequestPurchaseAndroid( RequestPurchaseDelegate callback, string receipt, string signature, long purchaseId )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_ANDROID, Param( "receipt", receipt, "signature", signature, "purchaseId", purchaseId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestPurchaseAndroidShop( RequestPurchaseDelegate callback, string receipt, string signature, long purchaseId, long shopId )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_SHOP_ANDROID, Param( "receipt", receipt, "signature", signature, "purchaseId", purchaseId, "shopId", shopId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestPurchaseIOS( RequestPurchaseDelegate callback, string receipt, string transactionId, long purchaseId )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_IOS, Param( "receipt", receipt, "transactionId", transactionId, "purchaseId", purchaseId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestPurchaseIOSShop( RequestPurchaseDelegate callback, string receipt, string transactionId, long purchaseId, long shopId )
	{
		Post<PurchaseResponse>( LorvariaHttp.PATH_PURCHASE_SHOP_IOS, Param( "receipt", receipt, "transactionId", transactionId, "purchaseId", purchaseId, "shopId", shopId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestEventList( RequestEventDelegate callback )
	{
		Post<EventResponse>( LorvariaHttp.PATH_EVENT_LIST, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestEventDetail( RequestEventDelegate callback, long eventId )
	{
		Post<EventResponse>( LorvariaHttp.PATH_EVENT_DETAIL, Param( "eventId", eventId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestEventRewardList( RequestEventDelegate callback, long eventId, int rewardType, int page )
	{
		Post<EventResponse>( LorvariaHttp.PATH_EVENT_REWARD_LIST, Param( "eventId", eventId, "rewardType", rewardType, "page", page ), ( r, c ) => callback( r, c ) );
	}

	public void RequestDebugAddMoney( RequestDebugDelegate callback, int money, int diamond, int freeDiamond )
	{
		// money, diamond and freeDiamond are posted to PATH_DEBUG_ADD_YEN.
		Post<DebugResponse>( LorvariaHttp.PATH_DEBUG_ADD_YEN, Param( "money", money, "diamond", diamond, "freeDiamond", freeDiamond ), ( r, c ) => callback( r, c ) );
	}

	public void RequestDebugAddItem( RequestDebugDelegate callback, long itemId, int count )
	{
		Post<DebugResponse>( LorvariaHttp.PATH_DEBUG_ADD_ITEM, Param( "itemId", itemId, "count", count ), ( r, c ) => callback( r, c ) );
	}

	public void RequestDebugAddTitle( RequestDebugDelegate callback, long titleId )
	{
		Post<DebugResponse>( LorvariaHttp.PATH_DEBUG_ADD_TITLE, Param( "titleId", titleId ), ( r, c ) => callback( r, c ) );
	}

	public void RequestDebugAddGod( RequestDebugDelegate callback, long godId, int level, int overCount, bool[] abilityFlags )
	{
		Post<DebugResponse>( LorvariaHttp.PATH_DEBUG_ADD_GOD, Param( "godId", godId, "level", level, "overCount", overCount, "abilityFlags", abilityFlags ), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region マスターデータ
	public void RequestGetMasterDataIndex( RequestGetMasterDataDelegate callback )
	{
		// Goes under PATH_PREFIX_MASTER, not PATH_PREFIX, with only the session in the body.
		Post<MasterDataResponse>( LorvariaHttp.PATH_PREFIX_MASTER, PATH_MASTER_INDEX, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGetMasterData( RequestGetMasterDataDelegate callback, IndexData index )
	{
		// The index entry's path picks the file and its version is sent as a parameter: a path of
		// "a.json" gives host + PATH_PREFIX_MASTER + "/a.json". index must not be null.
		Post<MasterDataResponse>( LorvariaHttp.PATH_PREFIX_MASTER, "/" + index.path, Param( "version", index.version ), ( r, c ) => callback( r, c ) );
	}

	public void RequestGetMaintenanceMessage( RequestGetMasterDataDelegate callback )
	{
		Post<MasterDataResponse>( LorvariaHttp.PATH_PREFIX_CONNECT, PATH_MAINTENANCE_MESSAGE, Param(), ( r, c ) => callback( r, c ) );
	}

	public void RequestGetHostUrl( RequestGetMasterDataDelegate callback )
	{
		Post<MasterDataResponse>( LorvariaHttp.PATH_PREFIX_CONNECT, PATH_HOST_URL, Param(), ( r, c ) => callback( r, c ) );
	}
	#endregion

	#region 通信
	/// <summary>
	/// パラメータ（名前と値の組）
	/// </summary>
	private static Dictionary<string, object> Param( params object[] nameValues )
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		// Arguments are read in name, value pairs; with an odd count the last name is dropped, so
		// ("a", 1, "b") gives only a=1. A repeated name keeps the later value, since the indexer
		// overwrites.
		for( int i = 0; i + 1 < nameValues.Length; i += 2 )
		{
			// The cast throws InvalidCastException if a name slot holds something other than a
			// string.
			param[ (string)nameValues[ i ] ] = nameValues[ i + 1 ];
		}
		return param;
	}

	private void Post<T>( string path, Dictionary<string, object> param, Action<T, LorvariaWebResultCodeType> done ) where T : ResponseBase, new()
	{
		// The short form puts the path under PATH_PREFIX; the prefix form serves the master and
		// connect paths.
		Post<T>( LorvariaHttp.PATH_PREFIX, path, param, done );
	}

	private void Post<T>( string prefix, string path, Dictionary<string, object> param, Action<T, LorvariaWebResultCodeType> done ) where T : ResponseBase, new()
	{
		// The session is written into the caller's dictionary, so a parameter named sessionId
		// given to Param is overwritten.
		param[ "sessionId" ] = _sessionId;
		// The URL is host + prefix + path, with the host read from LorvariaHttp each time a
		// request starts; the raw text that Send passes is dropped here.
		StartCoroutine( Send<T>( LorvariaHttp.GetHostUrl() + prefix + path, param, ( response, answer, resultCode ) => done( response, resultCode ) ) );
	}

	/// <summary>
	/// WWWResponseで受け取る通信（失敗時はresObjectがnull）
	/// </summary>
	private void PostWww<T>( string path, Dictionary<string, object> param, Action<WWWResponse<T>, LorvariaWebResultCodeType> done ) where T : ResponseBase, new()
	{
		param[ "sessionId" ] = _sessionId;
		StartCoroutine( Send<T>( LorvariaHttp.GetHostUrl() + LorvariaHttp.PATH_PREFIX + path, param, ( response, answer, resultCode ) =>
		{
			WWWResponse<T> www = new WWWResponse<T>();
			www.text = answer;
			www.error = response.error;
			// error is taken even on success, while resObject is kept only for SUCCESS, so a
			// failed call still shows the error and the raw text.
			www.resObject = resultCode == LorvariaWebResultCodeType.SUCCESS ? response : null;
			done( www, resultCode );
		} ) );
	}

	/// <summary>
	/// 送信してレスポンスを読む。失敗時もerrorの入ったレスポンスを渡す
	/// </summary>
	private IEnumerator Send<T>( string url, Dictionary<string, object> param, Action<T, string, LorvariaWebResultCodeType> done ) where T : ResponseBase, new()
	{
		UnityWebRequest www = new UnityWebRequest( url );
		www.method = "POST";
		// The body is the parameters' JSON as UTF-8 bytes, sent raw with the JSON content type set
		// below.
		www.uploadHandler = new UploadHandlerRaw( Encoding.UTF8.GetBytes( ToJson( param ) ) );
		www.downloadHandler = new DownloadHandlerBuffer();
		www.SetRequestHeader( "Content-Type", "application/json" );
		// The basic auth and app version headers come from LorvariaHttp on every request.
		www.SetRequestHeader( "Authorization", LorvariaHttp.GetBasicAuthParam() );
		www.SetRequestHeader( "X-App-Version", LorvariaHttp.GetAppVersion() );
		// Progress now reports this request until it is done or a later one replaces it.
		_request = www;
		www.Send();

		// The deadline uses real time, so it keeps counting while Time.timeScale is 0; the loop
		// yields one frame at a time until the request is done or 20 seconds have passed.
		float endTime = Time.realtimeSinceStartup + TIME_OUT;
		while( !www.isDone && Time.realtimeSinceStartup < endTime )
		{
			yield return null;
		}

		T response = null;
		string text = string.Empty;
		LorvariaWebResultCodeType resultCode;
		// A request still running at the deadline is aborted and reported as TIMEOUT, with empty
		// text.
		if( !www.isDone )
		{
			www.Abort();
			resultCode = LorvariaWebResultCodeType.TIMEOUT;
		}
		else if( www.isError )
		{
			// isError is set for failures below HTTP, such as no connection; an HTTP error status
			// is not one of them and reaches the parsing branch.
			resultCode = LorvariaWebResultCodeType.NETWORK_ERROR;
		}
		else
		{
			// The body is parsed whatever the status, so a server error that answers with JSON
			// still hands back its own error data.
			text = www.downloadHandler.text;
			try
			{
				// JsonUtility throws on text that is not JSON; the catch only logs, leaving
				// response null.
				response = JsonUtility.FromJson<T>( text );
			}
			catch( Exception e )
			{
				Debug.Log( "LorvariaWebManager: " + url + " answered no JSON: " + e.Message );
			}
			// A parsed answer takes its result from the HTTP status, so 401 gives SESSION_ERROR
			// and 503 MAINTENANCE; an answer that did not parse is INVALID_RESPONSE whatever the
			// status.
			resultCode = response == null ? LorvariaWebResultCodeType.INVALID_RESPONSE : ResultOf( www.responseCode, false );
		}
		// From here on the callback never sees a null response or a null error: an empty T is made
		// for a timeout, a network error or an unreadable answer.
		if( response == null )
		{
			response = new T();
		}
		if( response.error == null )
		{
			response.error = new ErrorData();
		}
		// A failure is described here only if the server's JSON left no message: a 503 whose JSON
		// has no error message gets code 503 and message "MAINTENANCE", and a network failure gets
		// UnityWebRequest's own error text.
		if( resultCode != LorvariaWebResultCodeType.SUCCESS && string.IsNullOrEmpty( response.error.message ) )
		{
			response.error.code = (int)www.responseCode;
			response.error.message = www.isError ? www.error : resultCode.ToString();
		}
		// Logs the URL, the result and the full raw answer of every request.
		Debug.Log( "LorvariaWebManager: " + url + " " + resultCode + " " + text );
		// The raw text goes to the callback too; only PostWww keeps it.
		done( response, text, resultCode );
	}

	/// <summary>
	/// HTTPステータスから結果コード
	/// </summary>
	private static LorvariaWebResultCodeType ResultOf( long httpResponseCode, bool networkError )
	{
		// networkError is checked first, so a missing answer is never read as a status; AuthResult
		// passes true when the HTTP code is 0, and Send always passes false.
		if( networkError )
		{
			return LorvariaWebResultCodeType.NETWORK_ERROR;
		}
		// Only 200 counts as success; any other code, 201 and 204 included, falls to SERVER_ERROR
		// unless it is listed here.
		switch( httpResponseCode )
		{
			case 200:
				return LorvariaWebResultCodeType.SUCCESS;
			case 401:
				return LorvariaWebResultCodeType.SESSION_ERROR;
			case 408:
				return LorvariaWebResultCodeType.TIMEOUT;
			case 503:
				return LorvariaWebResultCodeType.MAINTENANCE;
			default:
				return LorvariaWebResultCodeType.SERVER_ERROR;
		}
	}

	/// <summary>
	/// パラメータをJSONにする（文字列・数値・真偽値・配列・JsonUtilityで書けるクラス）
	/// </summary>
	private static string ToJson( Dictionary<string, object> param )
	{
		// Keys are written without escaping, so they hold no quotes or backslashes; values go
		// through AppendValue. Param("deckNo", 1) after Post gives the pairs "deckNo":1 and
		// "sessionId":"…".
		StringBuilder sb = new StringBuilder( "{" );
		// first keeps the comma off the first pair, so pairs come out as {"a":1,"b":2}.
		bool first = true;
		foreach( KeyValuePair<string, object> p in param )
		{
			if( !first )
			{
				sb.Append( ',' );
			}
			first = false;
			sb.Append( '"' ).Append( p.Key ).Append( "\":" );
			AppendValue( sb, p.Value );
		}
		return sb.Append( '}' ).ToString();
	}

	private static void AppendValue( StringBuilder sb, object value )
	{
		// The order of tests matters: string and bool are caught before IConvertible, which both
		// implement, and would otherwise come out unquoted or as Convert's True and False. Arrays
		// are caught before the JsonUtility branch, which does not write a bare array.
		if( value == null )
		{
			sb.Append( "null" );
		}
		else if( value is string )
		{
			sb.Append( '"' );
			foreach( char c in (string)value )
			{
				if( c == '"' || c == '\\' ) sb.Append( '\\' ).Append( c );
				else if( c < ' ' ) sb.Append( "\\u" ).Append( ((int)c).ToString( "x4" ) );
				else sb.Append( c );
			}
			sb.Append( '"' );
		}
		else if( value is bool )
		{
			// The text of the bool comes from LorvariaHttp.GetBoolString.
			sb.Append( LorvariaHttp.GetBoolString( (bool)value ) );
		}
		else if( value is Array )
		{
			sb.Append( '[' );
			int i = 0;
			foreach( object item in (Array)value )
			{
				if( i++ > 0 ) sb.Append( ',' );
				// Each element goes back through AppendValue, so long[] {3, 4} gives [3,4] and the
				// elements of a string[] come out quoted and escaped.
				AppendValue( sb, item );
			}
			sb.Append( ']' );
		}
		else if( value is IConvertible )
		{
			// Numbers are written with the invariant culture, so 1.5f comes out as 1.5 even on a
			// device whose locale uses a decimal comma.
			sb.Append( Convert.ToString( value, System.Globalization.CultureInfo.InvariantCulture ) );
		}
		else
		{
			// Anything else, such as LorvariaWebAreaResult, becomes a nested object written by
			// JsonUtility, which reads a [Serializable] class's public fields.
			sb.Append( JsonUtility.ToJson( value ) );
		}
	}
	#endregion
}
