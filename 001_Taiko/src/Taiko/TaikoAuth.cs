/*
 * Static entry points for a guest-account authentication SDK. Stored identifiers (uuid, user id,
 * public user id and email) are read, written and removed through TaikoSaveData, and every server
 * operation posts a dictionary to a path under the game server domain through HTTP.Post.
 * Initialize must run first: it stores the domain and the parameter encoder and decoder that later
 * posts rely on, then registers or authenticates the device. Each public server method checks the
 * domain, network reachability and, where needed, its arguments, and reports a local U-prefixed
 * code with httpResponseCode 0 when a check fails. Responses are parsed with JsonUtility, and
 * codes are turned into text by TaikoConst.MESSAGE.GetMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Taiko
{
    /// <summary>
    /// 認証を行うSDKとして提供するAPIを定義する。
    /// </summary>
    public class TaikoAuth
    {
        /**********************************
         * SDK実行用の関数
         **********************************/
        #region シングルトン化
        private TaikoAuth() { }
        /// <summary>
        /// Creates the single instance lazily on the first read of this property and returns that
        /// same object on every later read. The private constructor above keeps code outside the
        /// class from creating more instances.
        /// </summary>
        private static TaikoAuth Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TaikoAuth();
                }
                return instance;
            }
        }
        #endregion

        #region SaveData系メソッド
        /// <summary>
        /// UUIDを取得する
        /// 永続化されているUUIDを取得する
        /// </summary>
        /// <returns>取得したUUID</returns>
        public static string GetUuid()
        {
            // Any exception from the save-data read goes on to the caller. Regist, Auth,
            // ExecuteDeviceChange and DeviceChangeSNS each catch it around their own calls and
            // report code U9002 through the callback instead of throwing.
            try
            {
                return Taiko.TaikoSaveData.GetUuid();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// UUIDを削除する
        /// 永続化されているuuidを削除する。
        /// </summary>
        /// <returns>削除の成否（true：成功,false:失敗）</returns>
        public static bool RemoveUuid()
        {
            // Regist chooses registration when the stored uuid is null or empty, so after a
            // successful removal the next Initialize posts to /user/register and receives a new
            // uuid.
            return Taiko.TaikoSaveData.RemoveUuid();
        }

        /// <summary>
        /// UUIDを保存するメソッド
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        private static bool SaveUuid(string uuid)
        {
            // Only the registration success path in Regist calls this, so the stored uuid changes
            // only there. Authentication and device-change responses never overwrite it.
            return Taiko.TaikoSaveData.SaveUuid(uuid);
        }

        /// <summary>
        /// User_Idを取得する
        /// 永続化されているuser_idを取得する
        /// </summary>
        /// <returns>取得したuser_id</returns>
        public static ulong GetUserId()
        {
            // ConfirmDeviceChange and ExecuteDeviceChange send this value as its decimal text, so
            // a stored user id of 42 is posted as "42".
            return Taiko.TaikoSaveData.GetUserId();
        }

        /// <summary>
        /// User_Idを削除する
        /// 永続化されているuser_idを削除する。
        /// </summary>
        /// <returns>削除の成否（true：成功,false:失敗）</returns>
        public static bool RemoveUserId()
        {
            return Taiko.TaikoSaveData.RemoveUserId();
        }

        /// <summary>
        /// User_Idを保存するメソッド
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private static bool SaveUserId(ulong userId)
        {
            // Callers turn a false result into code U9001. The user id is saved after /register,
            // after the /user/auth successes in Regist and Auth, and after the two device-change
            // complete endpoints.
            return Taiko.TaikoSaveData.SaveUserId(userId);
        }

        /// <summary>
        /// PublicUser_Idを取得する
        /// 永続化されているpublicUser_idを取得する
        /// </summary>
        /// <returns>取得したpublicUser_id</returns>
        public static string GetPublicUserId()
        {
            try
            {
                // ConfirmDeviceChange and ExecuteDeviceChange call this while building their
                // request bodies, outside any try block. An exception raised here therefore leaves
                // those methods as an exception rather than through their callbacks.
                return Taiko.TaikoSaveData.GetPublicUserId();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// UserEmailAdressを取得する
        /// 永続化されているemailを取得する
        /// </summary>
        /// <returns>取得したemail</returns>
        public static string GetUserEmail()
        {
            try
            {
                // The only value read here is the one UpdateDeviceChangePassWord stores after a
                // response with status "0". No other method in this class writes the email.
                return Taiko.TaikoSaveData.GetUserEmail();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PublicUserIdを削除する
        /// 永続化されているpublicUserIdを削除する。
        /// </summary>
        /// <returns>削除の成否（true：成功,false:失敗）</returns>
        public static bool RemovePublicUserId()
        {
            return Taiko.TaikoSaveData.RemovePublicUserId();
        }

        /// <summary>
        /// UserEmailAdressを削除する
        /// 永続化されているemailを削除する。
        /// </summary>
        /// <returns>削除の成否（true：成功,false:失敗）</returns>
        public static bool RemoveUserEmail()
        {
            return Taiko.TaikoSaveData.RemoveUserEmail();
        }

        /// <summary>
        /// publicUserIdを保存するメソッド
        /// </summary>
        /// <param name="publicUserId"></param>
        /// <returns></returns>
        private static bool SavePublicUserId(string publicUserId)
        {
            // The public user id is written after registration, after /devicechange/id, after
            // /devicechange/email/link, and after both device-change complete endpoints.
            return Taiko.TaikoSaveData.SavePublicUserId(publicUserId);
        }

        /// <summary>
        /// emailを保存するメソッド
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private static bool SaveUserEmail(string email)
        {
            // This is called only from UpdateDeviceChangePassWord's success handler. It receives
            // the email the caller passed in, not a value read from the response.
            return Taiko.TaikoSaveData.SaveUserEmail(email);
        }
        #endregion

        #region Sdk Method
        /// <summary>
        /// SDKを初期化するメソッド
        /// </summary>
        /// <param name="callback">初期化終了時に呼ばれるコールバック</param>
        /// <param name="gameServerDomain">ゲームサーバのドメイン</param>
        /// <param name="paramEncode">パラメータのエンコード処理</param>
        /// <param name="paramDecode">パラメータのデコード処理</param>
        public static void Initialize(onCompleteInit callback, string gameServerDomain, HTTP.ParamEncode paramEncode, HTTP.ParamDecode paramDecode)
        {
            // Initialize can be called more than once. Each call overwrites the domain, encoder
            // and decoder, then starts a new registration or authentication.
            UnityEngine.Debug.Log("TaikoAuth::InitializeSdk");

            // ゲームサーバのドメインを保存
            _gameServerDomain = gameServerDomain;

            // The encoder and decoder are installed before Regist posts anything, so even the
            // first request goes through them. Calling any other server method before Initialize
            // leaves _gameServerDomain empty, and that method reports U9009.
            HTTP.SetEncoder(paramEncode);
            HTTP.SetDecoder(paramDecode);
            // SDK初期化を行う
            Regist(callback);
        }

        /// <summary>
        /// ユーザー登録、認証を行うメソッド(ゲストユーザとして認証を行う)
        /// </summary>
        /// <param name="callback">認証終了時に呼ばれるコールバック</param>
        private static void Regist(onCompleteInit callback)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // Checks run in a fixed order: domain, then reachability, then the stored uuid.
                // Each failure calls back once with httpResponseCode 0, because no request has
                // been sent, and returns before any post.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }
            // 現状通信できるかチェックする。
            
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // NotReachable only covers the case where the device reports no network at all. A
                // reachable state does not guarantee the post will get through, so the error
                // handlers also map HTTP 408 to U408.
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // 保存されているuuidを読み込む
            string uuid;
            try
            {
                // A throw while reading the stored uuid is turned into U9002 and a single failure
                // callback, so this step does not raise an exception out of Initialize.
                uuid = TaikoAuth.GetUuid();
            }
            catch (Exception e)
            {
                string code = "U9002"; // 保存内容の書き込みに失敗しました
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // UUIDがなければ、新規登録、あれば認証
            if (string.IsNullOrEmpty(uuid))
            {
                // The registration body carries only osType, which is the device OS code as text,
                // and deviceType, which is the device name. No uuid is sent; the success response
                // supplies one as userUuid, and that value is stored.
                var data = new Dictionary<string, object>() { 
                    { "osType" , TaikoDevice.GetOsTypeCode().ToString() }, 
                    { "deviceType" , TaikoDevice.GetDeviceName() },
                };

                // 新規登録
                HTTP.Post( _gameServerDomain + "/user/register", data, 
                          (HTTP.Request www) =>
                          {
                              // 正常時
                              ResponseData responseData = getResponseData(www.text);
                              // getResponseData returns null both for text it cannot parse and for
                              // a parse that yields null. Both cases become U9000, with the real
                              // HTTP status still passed as httpResponseCode.
                              if (responseData == null)
                              {
                                  string code = "U9000"; // 不正なデータを受け取りました 
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                                  return;
                              }
                              // レスポンスから取得したuuid, user_id, public_user_idを端末の永続化領域に保存する
                              if (SaveUuid(responseData.userUuid) && SaveUserId(responseData.userId) &&
                                  SavePublicUserId(responseData.publicUserId))
                              {
                                  // On success, the session id and expiry come straight from the
                                  // response, and the message is looked up from the server's
                                  // statusCode rather than from a local code.
                                  callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                           message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode),
                                           sessionId: responseData.sessionId, expireDatetime: responseData.expireDatetime);
                              }
                              else
                              {
                                  // The three saves short-circuit in the order uuid, user id,
                                  // public user id. If the uuid write succeeds but a later one
                                  // fails, U9001 is reported while the uuid stays stored, so the
                                  // next Initialize takes the /user/auth branch instead of
                                  // registering again.
                                  string code = "U9001"; // 保存体への書き込みが失敗しました
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                              }
                          },
                          (HTTP.Request www) =>
                          {
                              // エラー発生
                              ErrorResponseData errorData = getErrorResponseData(www.text);
                              // JsonUtility fills only the fields present in the text. A JSON
                              // error body without the expected fields still parses to a non-null
                              // object, and the else branch then forwards default code and message
                              // values. Only text that fails to parse reaches the 408/U9000
                              // choice.
                              if (errorData == null)
                              {
                                  string code = String.Empty;
                                  if (www.responseCode == 408)
                                  {
                                      code = "U408";  // 接続に失敗しました
                                  }
                                  else
                                  {
                                      code = "U9000"; // 不正なデータを受け取りました 
                                  }
                                  // When the body did not parse, the message comes from GetMessage
                                  // for the local code. For example, a 500 with a non-JSON body
                                  // gives statusCode U9000 and httpResponseCode 500. When the body
                                  // does parse, the server's own code, message and game-server
                                  // fields are forwarded, and GetMessage is not called.
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                                  return;
                              }
                              else
                              {
                                  // エラーメッセージをとCallBackする
                                  callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                           sessionId: String.Empty, expireDatetime: String.Empty,
                                           gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                              }
                          }
                         );

            }
            else
            {
                // Authentication branch: the uuid is read a second time into the body, with the
                // same U9002 handling if the read throws, and is then posted to /user/auth.
                var data = new Dictionary<string, object>() { 
                    { "userUuid" , null }, };

                // UUIDの取得
                try
                {
                    data["userUuid"] = TaikoAuth.GetUuid();
                }
                catch (Exception e)
                {
                    string code = "U9002";  // 保存内容の書き込みに失敗しました
                    callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), sessionId: String.Empty, expireDatetime: String.Empty);
                    return;
                }

                // 認証
                HTTP.Post( _gameServerDomain + "/user/auth", data, 
                          (HTTP.Request www) =>
                          {
                              // 正常時
                              ResponseData responseData = getResponseData(www.text);
                              if (responseData == null)
                              {
                                  string code = "U9000";  // 不正なデータを受け取りました 
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                                  return;
                              }
                              // レスポンスから取得したuser_idを端末の永続化領域に保存する
                              if (TaikoAuth.SaveUserId(responseData.userId))
                              {
                                  // Only the user id from the auth response is stored. The uuid
                                  // and public user id saved earlier are left as they are.
                                  callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                           message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode),
                                           sessionId: responseData.sessionId, expireDatetime: responseData.expireDatetime);
                              }
                              else
                              {
                                  string code = "U9001"; // 保存体への書き込みが失敗しました
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                              }
                          },
                          (HTTP.Request www) =>
                          {
                            // エラー発生
                              ErrorResponseData errorData = getErrorResponseData(www.text);
                              if (errorData == null)
                              {
                                  string code = String.Empty;
                                  if (www.responseCode == 408)
                                  {
                                      code = "U408";  // 接続に失敗しました
                                  }
                                  else
                                  {
                                      code = "U9000"; // 不正なデータを受け取りました 
                                  }
                                  callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                           sessionId: String.Empty, expireDatetime: String.Empty);
                                  return;
                              }
                              else
                              {
                                  // エラーメッセージをとCallBackする
                                  callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                           sessionId: String.Empty, expireDatetime: String.Empty,
                                           gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                              }
                          }
                         );
            }
        }

        /// <summary>
        /// ユーザー認証を行うメソッド(ゲストユーザとして認証を行う)
        /// </summary>
        /// <param name="callback">認証終了時に呼ばれるコールバック</param>
        public static void Auth(onCompleteAuth callback)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // Auth has the same precondition order as Regist. Unlike Regist it never
                // registers, so with no stored uuid it posts a null or empty userUuid and leaves
                // the outcome to the server.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // userUuid starts as null and is filled by GetUuid. If the read throws, the method
            // reports U9002 and returns before posting, so a body with the initial null is never
            // sent from this path.
            var data = new Dictionary<string, object>() { 
                { "userUuid" , null }, };

            // UUIDの取得
            try
            {
                data["userUuid"] = GetUuid();
            }
            catch (Exception e)
            {
                string code = "U9002"; // 保存内容の書き込みに失敗しました
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // 認証APIを通信する
            HTTP.Post( _gameServerDomain + "/user/auth", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          UnityEngine.Debug.Log(www.responseCode);
                          // The HTTP status is logged for every success response before the body
                          // is parsed.
                          ResponseData responseData = getResponseData(www.text);
                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }
                          // レスポンスから取得したuser_idを端末の永続化領域に保存する
                          if (TaikoAuth.SaveUserId(responseData.userId))
                          {
                              // Success passes the server's statusCode through unchanged.
                              // isSuccess true means the response parsed and the user id was
                              // stored; it does not mean any particular statusCode value.
                              callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode),
                                       sessionId: responseData.sessionId, expireDatetime: responseData.expireDatetime);
                          }
                          else
                          {
                              string code = "U9001"; // 保存体への書き込みが失敗しました
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                          }
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          UnityEngine.Debug.Log(www.text);
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       sessionId: String.Empty, expireDatetime: String.Empty,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// ユーザーPublicユーザーID取得メソッド(生成を含めて)
        /// </summary>
        /// <param name="callback">認証終了時に呼ばれるコールバック</param>
        public static void LoadPublicUserId(onCompleteLoadPublicUserId callback, string sessionId)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // LoadPublicUserId checks the domain, then reachability, then sessionId. Every
                // failure before the request returns an empty publicUserId and httpResponseCode 0.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         publicUserId: String.Empty);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         publicUserId: String.Empty);
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         publicUserId: String.Empty);
                return;
            }

            // Only the session id is sent to /devicechange/id. The public user id in the response
            // is stored before the callback runs, so once the callback reports success,
            // GetPublicUserId returns that same value.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId }};

            // PbulicUserIDの更新APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/id", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          UnityEngine.Debug.Log(www.text);
                          ResponseData responseData = getResponseData(www.text);
                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       publicUserId: String.Empty);
                              return;
                          }
                          // レスポンスから取得したpublic_user_idを端末の永続化領域に保存する
                          if (TaikoAuth.SavePublicUserId(responseData.publicUserId))
                          {
                              callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode),
                                       publicUserId: responseData.publicUserId);
                          }
                          else
                          {
                              // If storing fails, the callback gets U9001 and an empty
                              // publicUserId, even though the server returned one.
                              string code = "U9001"; // 保存体への書き込みが失敗しました
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       publicUserId: String.Empty);
                          }
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          UnityEngine.Debug.Log(www.responseCode);
                          // Both the status and the raw body of failed requests are logged before
                          // the error body is parsed.
                          UnityEngine.Debug.Log(www.text);
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       publicUserId: String.Empty);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       publicUserId: String.Empty,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// 機種変更以降用パスワード更新
        /// </summary>
        /// <param name="callback">更新終了時に呼ばれるコールバック</param>
        /// <param name="sessionId">セッションID</param>
        /// <param name="password">機種変更以降用のパスワード</param>
        public static void UpdateDeviceChangePassWord(onCompleteUpdateDeviceChangePassWord callback, string sessionId, string password, string email)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // UpdateDeviceChangePassWord checks the domain, reachability, sessionId and
                // password, in that order. The email is not checked and is sent as given, even
                // when it is null or empty.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // passwordの有無チェック
            if (String.IsNullOrEmpty(password))
            {
                string code = "U9007"; // パスワードが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // The body sends the password under deviceChangePassword, together with the session id
            // and the email, to /devicechange/email.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "deviceChangePassword" , password },
                { "email" , email }
            };

            // 機種変更以降用のパスワードを登録・更新APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/email", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);
                          // A null parse yields U9000. No return is needed because the rest of the
                          // handler sits in the else branch, so exactly one callback call happens
                          // either way.
                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(code));
                          }
                          else
                          {
                              // Only the exact status "0" saves the email and fires the tracking
                              // call. Any other parsed status still reaches the callback with
                              // isSuccess true, so callers tell outcomes apart by statusCode. For
                              // example, status "1" skips both steps and reports success with the
                              // message for "1".
                              if (responseData.statusCode == "0")
                              {
                                  // The email stored here is the argument that was sent in the
                                  // request. The tracking call that follows receives a public user
                                  // id read from another manager's instance, not through
                                  // GetPublicUserId.
                                  SaveUserEmail(email);
                                  // TWtrack.sendmailEvent で バックエンドTWと連携させる
                                  TWtrack.sendmailEvent(LorvariaWebManager.Instance.GetPublicUserId());
                              }
                              callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode));
                          }
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(code));
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// 機種変更
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        /// <param name="publicUserId">PublicUserID</param>
        /// <param name="callback">認証終了時に呼ばれるコールバック</param>
        public static void ConfirmDeviceChange(onCompleteConfirmDeviceChange callback, string sessionId, string publicUserId, string password)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // Every failure path in this method reports linkingUserId 0. Only a parsed success
                // carries the userId from the response.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // publicUserIdの有無チェック
            if (String.IsNullOrEmpty(publicUserId))
            {
                // An empty publicUserId argument is reported with code U9007. The password
                // argument is not checked and is posted as given.
                string code = "U9007"; // パスワードが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // The body mixes stored and passed values. userId and publicUserId come from this
            // device's save data, while the publicUserId argument is sent under the key email,
            // next to the password. For example, a stored user id of 42 goes out as "42".
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "userId" , GetUserId().ToString() },
                { "publicUserId" , GetPublicUserId().ToString() },
                { "email" , publicUserId },           // 連携するゲストユーザのpublicUserId
                { "deviceChangePassword" , password }
            };

            // 機種変更APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/email/link", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);

                          // A null parse ends the handler with U9000 before anything is stored.
                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                              return;
                          }

                          // The public user id from the response replaces the stored one before
                          // the callback runs. The callback then reports success with the
                          // response's userId as linkingUserId, and nothing else is saved.
                          SavePublicUserId(responseData.publicUserId);

                          callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                   message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode), linkingUserId: responseData.userId);
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       linkingUserId: 0,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// 機種変更前処理
        /// </summary>
        /// <param name="sessionId">SessionID</param>
        /// <param name="publicUserId">PublicUserID</param>
        /// <param name="password">機種変更パスワード</param>
        /// <param name="callback">認証終了時に呼ばれるコールバック</param>
        public static void ExecuteDeviceChange(onCompleteExecuteDeviceChange callback, string sessionId, string publicUserId, string password)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // ExecuteDeviceChange runs two requests in sequence: /devicechange/id/complete,
                // then /user/auth with this device's stored uuid. It calls back once, with the
                // session id and expiry from the second request.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // publicUserIdの有無チェック
            if (String.IsNullOrEmpty(publicUserId))
            {
                string code = "U9007"; // パスワードが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // The body has the same shape as in ConfirmDeviceChange: stored userId and
            // publicUserId, the password, and the publicUserId argument under the key email. Both
            // stored values are read before the post, outside any try block.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "userId" , GetUserId().ToString() },
                { "publicUserId" , GetPublicUserId() },
                { "deviceChangePassword" , password },
                { "email" , publicUserId }           // 連携するゲストユーザのpublicUserId
            };

            // 機種変更完了APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/id/complete", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);

                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // user_idとpublic_user_id（取得できるなら）は必ず送られてくる。
                          if (responseData.userId == 0 || String.IsNullOrEmpty(responseData.publicUserId))
                          {
                              // 万が一動作確認で落とした際に発生する
                              string code = "U9999"; // デバッグ時エラー（動作確認時に落ちた場合に発生。実務では発生しない想定）
                              // JsonUtility leaves missing fields at their defaults, so userId 0
                              // or an empty publicUserId means the response lacked them. This path
                              // returns U9999 before anything is written.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // user_idとpublic_user_idの保存
                          if (!SaveUserId(responseData.userId) || !SavePublicUserId(responseData.publicUserId))
                          {
                              // 保存に失敗した場合
                              string code = "U9001"; // 保存体への書き込みが失敗しました
                              // The user id is written first. If that fails, the short-circuit
                              // skips the public user id write. If only the second write fails,
                              // the new user id is already stored when U9001 is reported.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;

                          }

                          // 機種変更後は、認証を必ず行う必要がある
                          var authdata = new Dictionary<string, object>() { 
                              { "userUuid" , null }, };

                          // UUIDの取得
                          try
                          {
                              // The complete response does not change the uuid, so /user/auth is
                              // sent with the uuid this device already held. A read failure here
                              // reports U9002 with httpResponseCode 0, even though the first
                              // request succeeded and its ids are already saved.
                              authdata["userUuid"] = GetUuid();
                          }
                          catch (Exception e)
                          {
                              string code = "U9002"; // 保存内容の書き込みに失敗しました
                              callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // 認証APIを通信する
                          HTTP.Post( _gameServerDomain + "/user/auth", authdata, 
                                    (HTTP.Request authWww) =>
                                    {
                                        // 正常時
                                        // レスポンスの設定
                                        ResponseData authresponseData = getResponseData(authWww.text);
                                        if (authresponseData == null)
                                        {
                                            string code = "U9000"; // 不正なデータを受け取りました 
                                            // The auth response's user id is not saved here. The
                                            // ids stored from the complete response stand, and
                                            // only the session id and expiry come from this second
                                            // request.
                                            callback(isSuccess: false, statusCode: code, httpResponseCode: authWww.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                                     sessionId: String.Empty, expireDatetime: String.Empty);
                                        }
                                        else
                                        {
                                            // CallBack
                                            callback(isSuccess: true, statusCode: authresponseData.statusCode, httpResponseCode: authWww.responseCode,
                                                     message: TaikoConst.MESSAGE.GetMessage(authresponseData.statusCode), sessionId: authresponseData.sessionId,
                                                     expireDatetime: authresponseData.expireDatetime);
                                        }
                                    },
                                    (HTTP.Request authWww) =>
                                    {
                                        // エラー発生
                                        ErrorResponseData errorData = getErrorResponseData(authWww.text);
                                        if (errorData == null)
                                        {
                                            string code = String.Empty;
                                            // The nested error handler uses the same 408/U9000
                                            // mapping but reads authWww. httpResponseCode
                                            // therefore reflects the auth request, not the
                                            // complete request that came before it.
                                            if (authWww.responseCode == 408)
                                            {
                                                code = "U408";  // 接続に失敗しました
                                            }
                                            else
                                            {
                                                code = "U9000"; // 不正なデータを受け取りました 
                                            }
                                            callback(isSuccess: false, statusCode: code, httpResponseCode: authWww.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                                     sessionId: String.Empty, expireDatetime: String.Empty);
                                            return;
                                        }
                                        else
                                        {
                                            // エラーメッセージをとCallBackする
                                            callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: authWww.responseCode, message: errorData.message,
                                                     sessionId: String.Empty, expireDatetime: String.Empty,
                                                     gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                                        }
                                    }
                                   );
                          // 終了
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          // An error from the first request ends the flow here, and /user/auth is
                          // not attempted.
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       sessionId: String.Empty, expireDatetime: String.Empty,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// ConnectSNS links the session's account to an SNS account. After the domain, reachability
        /// and sessionId checks, it posts snsName, accountName as platformUserId, token as
        /// accessToken, and updateFlag as update to /user/sns/connect. It only reports the outcome;
        /// no stored value changes.
        /// </summary>
        public static void ConnectSNS(onCompleteConnectSNS callback, string sessionId, string snsName, string accountName, string token, bool updateFlag)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // 簡易チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code));
                return;
            }

            // updateFlag is sent as text, so true becomes "yes" and false becomes "no". snsName,
            // accountName and token are posted without emptiness checks.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "snsName" , snsName },
                { "platformUserId" , accountName },
                { "accessToken" , token },
                { "update" , ((updateFlag) ? "yes" : "no") }
            };

            // SNSアカウント連携を行う
            HTTP.Post( _gameServerDomain + "/user/sns/connect", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);
                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              // A null parse gives U9000 with the HTTP status of the response.
                              // Otherwise, success is reported with the server's statusCode and
                              // its looked-up message.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code));
                          }
                          else
                          {
                              // CallBack
                              callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode));
                          }
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }

                              // With an unparsed error body, the callback carries only the local
                              // code and its message. The game-server fields stay at their
                              // delegate defaults.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code));
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        // SNS機種変更
        public static void ConfirmDeviceChangeSNS(onCompleteConfirmDeviceChangeSNS callback, string sessionId, string snsName, string accountName, string token)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // ConfirmDeviceChangeSNS posts the SNS credentials to /devicechange/sns/link and
                // returns the response's userId as linkingUserId without saving anything. Stored
                // ids change only in DeviceChangeSNS.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                return;
            }

            // Only sessionId is checked before sending; snsName, accountName and token are posted
            // as given.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "snsName" , snsName },
                { "platformUserId" , accountName },
                { "accessToken" , token }
            };

            // 機種変更APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/sns/link", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);

                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                          }
                          else
                          {
                              // A parsed response reports success even when userId is absent. In
                              // that case linkingUserId is 0, the same value the failure paths
                              // carry.
                              callback(isSuccess: true, statusCode: responseData.statusCode, httpResponseCode: www.responseCode,
                                       message: TaikoConst.MESSAGE.GetMessage(responseData.statusCode), linkingUserId: responseData.userId);
                          }
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code), linkingUserId: 0);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       linkingUserId: 0,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }

        /// <summary>
        /// 機種変更処理
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="sessionId"></param>
        /// <param name="snsName"></param>
        /// <param name="accountName"></param>
        /// <param name="token"></param>
        public static void DeviceChangeSNS(onCompleteDeviceChangeSNS callback, string sessionId, string snsName, string accountName, string token)
        {
            // ドメインの設定が正しくない場合、エラーを返す
            if (string.IsNullOrEmpty(_gameServerDomain))
            {
                // DeviceChangeSNS is the SNS counterpart of ExecuteDeviceChange:
                // /devicechange/sns/complete, then /user/auth with the stored uuid, with one
                // callback at the end carrying the second request's session.
                string code = "U9009"; // ドメインが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                    sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // 現状通信できるかチェックする。
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string code = "U9008"; // 現在通信ができません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // sessionIdの有無チェック
            if (String.IsNullOrEmpty(sessionId))
            {
                string code = "U9006"; // セッションIDが設定されていません
                callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                         sessionId: String.Empty, expireDatetime: String.Empty);
                return;
            }

            // The body carries the session and the SNS credentials; unlike ExecuteDeviceChange, it
            // sends no stored ids.
            var data = new Dictionary<string, object>() { 
                { "sessionId" , sessionId },
                { "snsName" , snsName },
                { "platformUserId" , accountName },
                { "accessToken" , token }
            };

            // 機種変更完了APIを通信する
            HTTP.Post( _gameServerDomain + "/devicechange/sns/complete", data, 
                      (HTTP.Request www) =>
                      {
                          // 正常時
                          // レスポンスの設定
                          ResponseData responseData = getResponseData(www.text);

                          if (responseData == null)
                          {
                              string code = "U9000"; // 不正なデータを受け取りました 
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // user_idとpublic_user_id（取得できるなら）は必ず送られてくる。
                          if (responseData.userId == 0 || String.IsNullOrEmpty(responseData.publicUserId))
                          {
                              // 万が一動作確認で落とした際に発生する
                              string code = "U9999"; // デバッグ時エラー（動作確認時に落ちた場合に発生。実務では発生しない想定）
                              // This is the same guard as in ExecuteDeviceChange. A missing userId
                              // or publicUserId gives U9999 before any write.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // user_idとpublic_user_idの保存
                          if (!SaveUserId(responseData.userId) || !SavePublicUserId(responseData.publicUserId))
                          {
                              // 保存に失敗した場合
                              string code = "U9001"; // 保存体への書き込みが失敗しました
                              // The short-circuit works as in ExecuteDeviceChange: a failed user
                              // id write skips the public user id write, and a failure in the
                              // second write leaves the new user id stored.
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }
               
                          // 認証APIを通信する
                          var authdata = new Dictionary<string, object>() { 
                              { "userUuid" , null }, };
                          // UUIDの取得
                          try
                          {
                              // The uuid is read from save data, not from the complete response. A
                              // throw reports U9002 after the first request has already saved its
                              // ids.
                              authdata["userUuid"] = GetUuid();
                          }
                          catch (Exception e)
                          {
                              string code = "U9002"; // 保存内容の書き込みに失敗しました
                              callback(isSuccess: false, statusCode: code, httpResponseCode: 0, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }

                          // The auth success handler again leaves the stored ids untouched and
                          // passes only the new session id and expiry to the callback.
                          HTTP.Post( _gameServerDomain + "/user/auth", authdata, 
                                    (HTTP.Request authWww) =>
                                    {
                                        // 正常時
                                        // レスポンスの設定
                                        ResponseData authresponseData = getResponseData(authWww.text);
                                        if (authresponseData == null)
                                        {
                                            string code = "U9000"; // 不正なデータを受け取りました 
                                            callback(isSuccess: false, statusCode: code, httpResponseCode: authWww.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                                     sessionId: String.Empty, expireDatetime: String.Empty);
                                        }
                                        else
                                        {
                                            // CallBack
                                            callback(isSuccess: true, statusCode: authresponseData.statusCode, httpResponseCode: authWww.responseCode,
                                                     message: TaikoConst.MESSAGE.GetMessage(authresponseData.statusCode), sessionId: authresponseData.sessionId,
                                                     expireDatetime: authresponseData.expireDatetime);
                                        }
                                    },
                                    (HTTP.Request authWww) =>
                                    {
                                        // エラー発生
                                        ErrorResponseData errorData = getErrorResponseData(authWww.text);
                                string code;
                                // code is used only in the unparsed branch. The else branch
                                // forwards the server's own code, message and game-server fields.
                                if (errorData == null)
                                {
                                        code = String.Empty;
                                    if (authWww.responseCode == 408)
                                    {
                                        code = "U408";  // 接続に失敗しました
                                    }
                                    else
                                    {
                                        code = "U9000"; // 不正なデータを受け取りました 
                                    }
                                    callback(isSuccess: false, statusCode: code, httpResponseCode: authWww.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                             sessionId: String.Empty, expireDatetime: String.Empty);
                                }
                                else
                                {
                                    // エラーメッセージをとCallBackする
                                    callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: authWww.responseCode, message: errorData.message,
                                             sessionId: String.Empty, expireDatetime: String.Empty,
                                             gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                                }
                                        // Both branches reach this return, so the handler ends
                                        // after exactly one callback call.
                                        return;
                                    }
                                   );
                      },
                      (HTTP.Request www) =>
                      {
                          // エラー発生
                          ErrorResponseData errorData = getErrorResponseData(www.text);
                          // First-stage errors land here and end the flow before /user/auth is
                          // attempted.
                          if (errorData == null)
                          {
                              string code = String.Empty;
                              if (www.responseCode == 408)
                              {
                                  code = "U408";  // 接続に失敗しました
                              }
                              else
                              {
                                  code = "U9000"; // 不正なデータを受け取りました 
                              }
                              callback(isSuccess: false, statusCode: code, httpResponseCode: www.responseCode, message: TaikoConst.MESSAGE.GetMessage(code),
                                       sessionId: String.Empty, expireDatetime: String.Empty);
                              return;
                          }
                          else
                          {
                              // エラーメッセージをとCallBackする
                              callback(isSuccess: false, statusCode: errorData.code, httpResponseCode: www.responseCode, message: errorData.message,
                                       sessionId: String.Empty, expireDatetime: String.Empty,
                                       gameServerResponseCode: errorData.gameServerResponseCode, gameServerResponseMessage: errorData.gameServerResponseMessage);
                          }
                      }
                     );
        }
        #endregion

        #region コールバック用デリゲート
        /// <summary>
        /// Every callback delegate here ends with gameServerResponseCode and
        /// gameServerResponseMessage, which default to 0 and an empty string. They are filled only
        /// when an error body parses as ErrorResponseData, so local failures and unparsed errors
        /// leave them at the defaults.
        /// </summary>
        public delegate void onCompleteInit(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                            string sessionId, string expireDatetime, int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        /// <summary>
        /// onCompleteAuth has the same parameters as onCompleteInit, so Initialize and Auth callers
        /// receive the session id and expiry in the same positions.
        /// </summary>
        public delegate void onCompleteAuth(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                            string sessionId, string expireDatetime, int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        /// <summary>
        /// publicUserId is String.Empty on every failure path of LoadPublicUserId. It is filled
        /// only after the response value has been stored.
        /// </summary>
        public delegate void onCompleteLoadPublicUserId(bool isSuccess, string statusCode, long httpResponseCode, string message, string publicUserId,
                                            int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        /// <summary>
        /// This carries no payload beyond the status fields. Success with a status other than "0"
        /// is distinguished only by statusCode.
        /// </summary>
        public delegate void onCompleteUpdateDeviceChangePassWord(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                                        int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        /// <summary>
        /// linkingUserId is the ulong userId from the response on success and 0 on failure.
        /// ConfirmDeviceChangeSNS's delegate below follows the same rule.
        /// </summary>
        public delegate void onCompleteConfirmDeviceChange(bool isSuccess, string statusCode, long httpResponseCode, string message, ulong linkingUserId,
                                                        int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        /// <summary>
        /// The session id and expiry delivered here come from the second, /user/auth request, not
        /// from the complete request. The same applies to onCompleteDeviceChangeSNS.
        /// </summary>
        public delegate void onCompleteExecuteDeviceChange(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                            string sessionId, string expireDatetime, int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        public delegate void onCompleteConnectSNS(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                                        int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        public delegate void onCompleteConfirmDeviceChangeSNS(bool isSuccess, string statusCode, long httpResponseCode, string message, ulong linkingUserId,
                                                        int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        public delegate void onCompleteDeviceChangeSNS(bool isSuccess, string statusCode, long httpResponseCode, string message,
                                            string sessionId, string expireDatetime, int gameServerResponseCode = 0, string gameServerResponseMessage = "");
        #endregion

        #region それぞれのAPIのResponseデータの文字列から、Resoponseデータのクラスへの変換
        /// <summary>
        /// レスポンスの文字列からResponseDataクラスへの変換
        /// </summary>
        /// <param name="responseText">レスポンス文字列</param>
        /// <returns>変換したデータクラス</returns>
        private static ResponseData getResponseData(string responseText)
        {
            // JsonUtility.FromJson throws on malformed text and fills only the fields present in
            // it. The catch and the null check both turn a failed parse into null, which every
            // caller maps to U9000. A body missing some fields still parses to a non-null object
            // with default values, so callers that need a field check it themselves, as the
            // device-change complete handlers do with userId.
            try
            {
                // レスポンスの設定
                ResponseData responseData = JsonUtility.FromJson<ResponseData>(responseText);
                if (responseData != null)
                {
                    return responseData;
                }
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// レスポンスの文字列からErrorResponseDataクラスへの変換
        /// </summary>
        /// <param name="responseText">レスポンス文字列</param>
        /// <returns>変換したデータクラス</returns>
        private static ErrorResponseData getErrorResponseData(string responseText)
        {
            // Error bodies are parsed the same way. Null means the text could not be read as
            // ErrorResponseData, and the caller then falls back to its 408/U9000 mapping.
            try
            {
                // レスポンスの設定
                ErrorResponseData responseData = JsonUtility.FromJson<ErrorResponseData>(responseText);
                if (responseData != null)
                {
                    return responseData;
                }
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        #endregion

        #region フィールド
        /// <summary>
        /// This holds the object created by the Instance getter and stays null until that getter is
        /// first read.
        /// </summary>
        private static TaikoAuth instance;

        /// <summary>
        /// Initialize is the only method that sets this field; until it runs, every server method
        /// stops at the U9009 check. Paths are appended with no separator added, so a stored domain
        /// value D becomes D + "/user/auth", and a trailing slash in D would produce a doubled
        /// slash.
        /// </summary>
        private static string _gameServerDomain;    // ゲームサーバのドメイン
        #endregion

    }
}
