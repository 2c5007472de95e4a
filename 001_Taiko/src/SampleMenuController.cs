/*
 * Drives a Unity test menu for the TaikoAuth SDK: each button handler puts a heading in
 * updateText, calls one static TaikoAuth method and passes one of this class's completion methods
 * as its callback. That callback appends a success or failure block with the status code, HTTP
 * code and message to updateText. Update finds the scene's text and input objects by name and
 * copies updateText into the label every frame, so results appear on the frame after a callback.
 * Input handlers copy field text into strings that later calls read. _sessionId starts null and is
 * filled only by the init, auth and device-change callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using Taiko;
/// <summary>
/// ボタンクリック時に処理を実行するクラス
/// Unity上の制限でクラスにインスタンス出来ないため
/// ボタンのController系のメソッドから各処理を行い
/// それをTaikoAuthに流す以下フロー。
/// Unity> ボタンクリック時に、Controller中のメソッドコール > TaikoAuthのコールバック待機＆メソッド実行 > TaikoAuthのコールバックをコール > Controllerのコールバック処理を実行
/// </summary>
public class SampleMenuController : MonoBehaviour {

  /// <summary>
  /// Label found by the name SampleMenuText in Update; updateText is the buffer copied into it
  /// every frame, so handlers and callbacks write to updateText and never touch the label directly.
  /// </summary>
  private Text sampleMenuText;
  private string updateText;

  /// <summary>
  /// Endpoint field and the endpoint string sent by Initialize; endpointText changes only in Start
  /// and OnInputEndpoint, so text typed into the field reaches Initialize only after
  /// OnInputEndpoint has run.
  /// </summary>
  private InputField inputEndpoint;
  private string endpointText;

  /// <summary>
  /// Code field and the public user id text sent by the two password-based device-change calls;
  /// publicUserIdText stays null until OnInputCode runs with the field found.
  /// </summary>
  private InputField inputFieldCode;
  private string  publicUserIdText;

  /// <summary>
  /// Password field and its text, sent by the password update and both password-based device-change
  /// calls; passwordText stays null until OnInputPassWord runs.
  /// </summary>
  private InputField inputFieldPass;
  private string passwordText;

  /// <summary>
  /// Read only by OnClickUpdateDeviceChangePassWord, and no member of this class assigns it.
  /// </summary>
  private string email = string.Empty;

  /// <summary>
  /// Set by the init and auth callbacks, including on failure, so a failed call can leave it
  /// holding whatever sessionId the callback passed, and by a successful device change.
  /// </summary>
  private string _sessionId;

  /// <summary>
  /// Start runs before the first Update, so the endpoint is already set when Update first finds the
  /// endpoint field and copies it in; Initialize sends this value unchanged if OnInputEndpoint
  /// never runs.
  /// </summary>
  private void Start() {
    endpointText = "https://dev-staging.example";
  }

  // Update is called once per frame
  private void Update () 
  {
    // Each lookup runs only while its reference is null, so GameObject.Find stops repeating once
    // it succeeds; the named object must exist in the scene, because Find's result is used
    // directly for GetComponent.
    if(sampleMenuText == null)
    {
      sampleMenuText = GameObject.Find("SampleMenuText").GetComponent<Text>();
      // Clears the buffer when the label is first found, so the label starts empty.
      updateText = string.Empty;
    }

    if(inputEndpoint == null)
    {
      inputEndpoint = GameObject.Find("InputEndpoint").GetComponent<InputField>();
      // Shows the endpoint seeded in Start; later edits reach endpointText only through
      // OnInputEndpoint.
      inputEndpoint.text = endpointText;
    }
    if(inputFieldCode == null)
    {
      inputFieldCode = GameObject.Find("InputFieldCode").GetComponent<InputField>();
    }
    if(inputFieldPass == null)
    {
      inputFieldPass = GameObject.Find("InputFieldPass").GetComponent<InputField>();
    }

    // Runs every frame, so lines appended by asynchronous callbacks show up on the next frame
    // without the callbacks touching the UI.
    sampleMenuText.text = updateText;
  }

  private void Awake() {
  }

  /// <summary>
  /// 初期化ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickInitialize()
  {
    Debug.Log("OnClickInitialize click!");
    // Starting an action replaces updateText with a heading, and the callback appends under it,
    // e.g. Initialize, then SDKの初期化:成功, then the statusCode, httpResponseCode and message lines.
    updateText = "Initialize";

    // Passes the current endpoint and this class's pass-through encode and decode methods;
    // onCompleteInit then stores the session id the SDK reports.
    TaikoAuth.Initialize(this.onCompleteInit, endpointText, ParamEncode, ParamDecode);
  }

  /// <summary>
  /// 認証ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickAuth()
  {
      Debug.Log("OnClickAuth click!");
      updateText = "Auth";
      // Auth takes only the callback; the session id it reports replaces whatever Initialize
      // stored.
      TaikoAuth.Auth(this.onCompleteAuth);
  }

  /// <summary>
  /// 公開ユーザーID取得ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickLoadPublicUserId()
  {
      Debug.Log("OnClickLoadPublicUserId click!");
      updateText = "LoadPublicUserId";
      // Sends the session from the last init, auth or successful device change; if none of those
      // has completed yet, it sends null.
      TaikoAuth.LoadPublicUserId(this.onCompleteLoadPublicUserId, _sessionId);
  }

  /// <summary>
  /// データ移行実行時のパスワード変更ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickUpdateDeviceChangePassWord()
  {
      Debug.Log("OnClickUpdateDeviceChangePassWord click!");
      // Reads passwordText as last captured by OnInputPassWord, so it is null if that handler has
      // not run.
      updateText = "UpdateDeviceChangePassWord";
      // This screen has no e-mail field, so an empty e-mail is sent.
      TaikoAuth.UpdateDeviceChangePassWord(this.onCompleteUpdateDeviceChangePassWord, _sessionId, passwordText, email);
  }

  /// <summary>
  /// データ移行確認ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickConfirmeDeviceChange()
  {
      Debug.Log("OnClickConfirmeDeviceChange click!");
      updateText = "ConfirmeDeviceChange";
      // Sends the code and password captured by the input handlers; on success the callback shows
      // linkingUserId but leaves _sessionId unchanged.
      TaikoAuth.ConfirmDeviceChange(this.onCompleteConfirmDeviceChange, _sessionId, publicUserIdText, passwordText);
  }

  /// <summary>
  /// データ移行実行ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickExecuteDeviceChange()
  {
      Debug.Log("OnClickExecuteDeviceChange click!");
      updateText = "ExecuteDeviceChange";
      // Takes the same arguments as the confirm call; only a successful result replaces
      // _sessionId.
      TaikoAuth.ExecuteDeviceChange(this.onCompleteExecuteDeviceChange, _sessionId, publicUserIdText, passwordText);
  }

  /// <summary>
  /// SNS接続ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickConnectSNS()
  {
      Debug.Log("OnClickConnectSNS click!");
      updateText = "ConnectSNS";
      // Provider, account name and token are fixed literals rather than field values, and the
      // trailing true is passed straight to the SDK.
      TaikoAuth.ConnectSNS(this.onCompleteConnectSNS, _sessionId, "facebook", "accountName", "token", true);
  }

  /// <summary>
  /// SNSデータ移行確認ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickConfirmDeviceChangeSNS()
  {
      Debug.Log("OnClickConfirmDeviceChangeSNS click!");
      updateText = "ConfirmDeviceChangeSNS";
      // Uses the same fixed SNS literals as ConnectSNS, without the trailing flag.
      TaikoAuth.ConfirmDeviceChangeSNS(this.onCompleteConfirmDeviceChangeSNS, _sessionId, "facebook", "accountName", "token");
  }

  /// <summary>
  /// SNSデータ移行実施ボタンを押下した際に呼ばれる
  /// </summary>
  public void OnClickDeviceChangeSNS()
  {
      Debug.Log("OnClickDeviceChangeSNS click!");
      updateText = "DeviceChangeSNS";
      // Its callback replaces _sessionId only on success, like the password-based execute.
      TaikoAuth.DeviceChangeSNS(this.onCompleteDeviceChangeSNS, _sessionId, "facebook", "accountName", "token");
  }

  /// <summary>
  /// Endpointの入力を受け取る場合に呼ばれる
  /// </summary>
  public void OnInputEndpoint()
  {
    Debug.Log("OnInputEndpoint::" + inputEndpoint.text);
    // Reads inputEndpoint without a null check, so Update must already have found the field.
    endpointText = inputEndpoint.text;
  }

  /// <summary>
  /// ユーザコードの入力を受け取る場合に呼ばれる
  /// </summary>
  public void OnInputCode()
  {
    // Skips the read when the field has not been found yet, leaving publicUserIdText as it was.
    if(inputFieldCode != null)
    {
      Debug.Log("OnInputCode::" + inputFieldCode.text);
      publicUserIdText = inputFieldCode.text;
    }
  }

  /// <summary>
  /// パスワードの入力を受け取る場合に呼ばれる
  /// </summary>
  public void OnInputPassWord()
  {
      // Logs only the label, not the password text.
      Debug.Log("OnInputPassWord::");
      passwordText = inputFieldPass.text;
  }

  /// <summary>
  /// UUIDを取得する場合に呼ばれる
  /// </summary>
  public void OnClickGetUUID()
  {
    Debug.Log("OnClickGetUUID::");
    // Synchronous: the stored value is read and shown immediately, replacing the heading, with no
    // callback involved.
    updateText = "UUID::" + TaikoAuth.GetUuid();
  }

  /// <summary>
  /// UUIDをクリアする場合に呼ばれる
  /// </summary>
  public void OnClickRemoveUUID()
  {
    Debug.Log("OnClickRemoveUUID::");
    // Reads the value back after removing it, so the label shows whatever GetUuid returns once
    // cleared.
    TaikoAuth.RemoveUuid();
    updateText = "UUID::" + TaikoAuth.GetUuid();
  }

  /// <summary>
  /// UserIdを取得する場合に呼ばれる
  /// </summary>
  public void OnClickGetUserId()
  {
    Debug.Log("OnClickGetUserId::");
    updateText = "UserId::" + TaikoAuth.GetUserId();
  }

  /// <summary>
  /// UserIdをクリアする場合に呼ばれる
  /// </summary>
  public void OnClickRemoveUserId()
  {
    Debug.Log("OnClickRemoveUserId::");
    // As with the UUID, the id is read back after removal so the label shows the cleared state.
    TaikoAuth.RemoveUserId();
    updateText = "UserId::" + TaikoAuth.GetUserId();
  }

  /// <summary>
  /// PublicUserIdを取得する場合に呼ばれる
  /// </summary>
  public void OnClickGetPublicUserId()
  {
    Debug.Log("OnClickGetPublicUserId::");
    updateText = "PublicUserId::" + TaikoAuth.GetPublicUserId();
  }

  /// <summary>
  /// PublicUserIdをクリアする場合に呼ばれる
  /// </summary>
  public void OnClickRemovePublicUserId()
  {
    Debug.Log("OnClickRemovePublicUserId::");
    TaikoAuth.RemovePublicUserId();
    // Same remove-then-read pattern as the UUID and UserId handlers.
    updateText = "PublicUserId::" + TaikoAuth.GetPublicUserId();
  }

  /** コールバック **/

  /// <summary>
  /// 初期化処理の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="sessionId">TaikoAuthが生成したセッションID</param>
  /// <param name="expireDatetime">JWTと合わせて確認してね</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteInit(bool isSuccess, string statusCode, long httpResponseCode, string message, string sessionId, string expireDatetime , int gameServerResponseCode , string gameServerResponseMessage)
  {
    // Both branches append the same three status lines and differ only in the heading;
    // gameServerResponseCode and gameServerResponseMessage are logged but never shown.
    Debug.Log("onCompleteInit isSuccess:" + isSuccess);
    Debug.Log("onCompleteInit statusCode:" + statusCode);
    Debug.Log("onCompleteInit httpResponseCode:" + httpResponseCode);
    Debug.Log("onCompleteInit message:" + message);
    Debug.Log("onCompleteInit sessionId:" + sessionId);
    Debug.Log("onCompleteInit expireDatetime:" + expireDatetime);
    Debug.Log("onCompleteInit userId:" + TaikoAuth.GetUserId());
    Debug.Log("onCompleteInit gameServerResponseCode:" + gameServerResponseCode);
    Debug.Log("onCompleteInit gameServerResponseMessage:" + gameServerResponseMessage);
    if(isSuccess)
    {
      updateText += "\nSDKの初期化:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nSDKの初期化:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    // Runs after either branch, and the next session-bound button sends this value.
    this._sessionId = sessionId;
  }

  /// <summary>
  /// 認証処理の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="sessionId">TaikoAuthが生成したセッションID</param>
  /// <param name="expireDatetime">JWTと合わせて確認してね</param>
  /// <param name="gameServerResponseCode">レスポンスコード</param>
  /// <param name="gameServerResponseMessage">レスポンスメッセージ</param>
  public void onCompleteAuth(bool isSuccess, string statusCode, long httpResponseCode, string message, string sessionId, string expireDatetime , int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteAuth isSuccess:" + isSuccess);
    Debug.Log("onCompleteAuth statusCode:" + statusCode);
    Debug.Log("onCompleteAuth httpResponseCode:" + httpResponseCode);
    Debug.Log("onCompleteAuth message:" + message);
    Debug.Log("onCompleteInit sessionId:" + sessionId);
    Debug.Log("onCompleteInit expireDatetime:" + expireDatetime);

    if(isSuccess)
    {
      updateText += "\n認証:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\n認証:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    // Placed as in onCompleteInit, so the next session-bound call uses the session Auth reported.
    this._sessionId = sessionId;
  }

  /// <summary>
  /// 公開ユーザーIDの取得処理の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="publicUserId">公開ユーザーID</param>
  /// <param name="gameServerResponseCode">レスポンスコード</param>
  /// <param name="gameServerResponseMessage">レスポンスメッセージ</param>
  public void onCompleteLoadPublicUserId(bool isSuccess, string statusCode, long httpResponseCode, string message, string publicUserId, int gameServerResponseCode, string gameServerResponseMessage)
  {
    Debug.Log("onCompleteLoadPublicUserId isSuccess:" + isSuccess);
    Debug.Log("onCompleteLoadPublicUserId statusCode:" + statusCode);
    Debug.Log("onCompleteLoadPublicUserId message:" + message);
    Debug.Log("onCompleteLoadPublicUserId publicUserId:" + publicUserId);
    Debug.Log("onCompleteLoadPublicUserId userId:" + TaikoAuth.GetUserId());

    if(isSuccess)
    {
      updateText += "\n公開ユーザID取得:成功";
      // Only the success block shows the public user id, as an unlabelled line above the status
      // lines; it is neither stored nor copied into publicUserIdText.
      updateText += "\n" + publicUserId;
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\n公開ユーザID取得:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// データ移行実行時のパスワード変更処理の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteUpdateDeviceChangePassWord(bool isSuccess, string statusCode, long httpResponseCode, string message , int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteUpdateDeviceChangePassWord isSuccess:" + isSuccess);
    Debug.Log("onCompleteUpdateDeviceChangePassWord statusCode:" + statusCode);
    Debug.Log("onCompleteUpdateDeviceChangePassWord message:" + message);
    // Nothing is stored either way; this result is only shown and logged.
    if(isSuccess)
    {
      updateText += "\nデータ移行のパスワードの変更:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nデータ移行のパスワードの変更:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// データ移行確認の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="linkingUserId">移行先のユーザーid</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteConfirmDeviceChange(bool isSuccess, string statusCode, long httpResponseCode, string message  , ulong linkingUserId, int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteConfirmDeviceChange isSuccess:" + isSuccess);
    Debug.Log("onCompleteConfirmDeviceChange statusCode:" + statusCode);
    Debug.Log("onCompleteConfirmDeviceChange message:" + message);
    Debug.Log("onCompleteConfirmDeviceChange linkingUserId:" + linkingUserId);
    if(isSuccess)
    {
      updateText += "\nデータ移行確認:成功";
      // linkingUserId is shown only on success, and a failure shows just the status lines.
      updateText += "\n移行先ユーザーid::" + linkingUserId;
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nデータ移行確認:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// データ移行実行の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="sessionId">TaikoAuthが生成したセッションID</param>
  /// <param name="expireDatetime">JWTと合わせて確認してね</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteExecuteDeviceChange(bool isSuccess, string statusCode, long httpResponseCode, string message , string sessionId , string expireDatetime , int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteExecuteDeviceChange isSuccess:" + isSuccess);
    Debug.Log("onCompleteExecuteDeviceChange statusCode:" + statusCode);
    Debug.Log("onCompleteExecuteDeviceChange message:" + message);
    // The session id from a completed device change is kept, so later calls use it.
    Debug.Log("onCompleteExecuteDeviceChange sessionId:" + sessionId);
    Debug.Log("onCompleteExecuteDeviceChange userId:" + TaikoAuth.GetUserId());
    if(isSuccess)
    {
      // Assigned only inside the success branch, so a failed execute leaves the previous session
      // in place.
      this._sessionId = sessionId;
      updateText += "\nデータ移行を実行:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nデータ移行を実行:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// SNS接続の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteConnectSNS(bool isSuccess, string statusCode, long httpResponseCode, string message , int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteConnectSNS isSuccess:" + isSuccess);
    Debug.Log("onCompleteConnectSNS statusCode:" + statusCode);
    Debug.Log("onCompleteConnectSNS message:" + message);
    if(isSuccess)
    {
      // Nothing is stored; the callback only reports.
      updateText += "\nSNS接続:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nSNS接続:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// SNS連携先データ移行確認の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="linkingUserId">移行先のユーザーid</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteConfirmDeviceChangeSNS(bool isSuccess, string statusCode, long httpResponseCode, string message  , ulong linkingUserId, int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteConfirmDeviceChangeSNS isSuccess:" + isSuccess);
    Debug.Log("onCompleteConfirmDeviceChangeSNS statusCode:" + statusCode);
    Debug.Log("onCompleteConfirmDeviceChangeSNS message:" + message);
    Debug.Log("onCompleteConfirmDeviceChangeSNS linkingUserId:" + linkingUserId);
    if(isSuccess)
    {
      // Uses the same headings as the password-based confirm, so only the log prefix tells the two
      // results apart.
      updateText += "\nデータ移行確認:成功";
      updateText += "\n移行先ユーザーid::" + linkingUserId;
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nデータ移行確認:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// SNS連携先データ移行実行の結果を受け取る場合に呼ばれる
  /// </summary>
  /// <param name="isSuccess">処理が成功したか</param>
  /// <param name="statusCode">ゲームAPIのステータスコード ※通信失敗の場合はR001</param>
  /// <param name="httpResponseCode">HTTPのステータスコード</param>
  /// <param name="message">エラーの場合に表示するメッセージ</param>
  /// <param name="sessionId">TaikoAuthが生成したセッションID</param>
  /// <param name="expireDatetime">JWTと合わせて確認してね</param>
  /// <param name="gameServerResponseCode">ゲームサーバのレスポンスコード</param>
  /// <param name="gameServerResponseMessage">ゲームサーバのレスポンスメッセージ</param>
  public void onCompleteDeviceChangeSNS(bool isSuccess, string statusCode, long httpResponseCode, string message , string sessionId , string expireDatetime , int gameServerResponseCode , string gameServerResponseMessage)
  {
    Debug.Log("onCompleteDeviceChangeSNS isSuccess:" + isSuccess);
    Debug.Log("onCompleteDeviceChangeSNS statusCode:" + statusCode);
    Debug.Log("onCompleteDeviceChangeSNS message:" + message);
    // As with the password-based change, this session id is kept for later calls.
    Debug.Log("onCompleteDeviceChangeSNS sessionId:" + sessionId);
    if(isSuccess)
    {
      // A failure leaves the previous session untouched, unlike the init and auth callbacks, which
      // assign on both outcomes.
      this._sessionId = sessionId;
      updateText += "\nSNS接続データ移行:成功";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
    else
    {
      updateText += "\nSNS接続データ移行:失敗";
      updateText += "\nstatusCode::" + statusCode;
      updateText += "\nhttpResponseCode::" + httpResponseCode;
      updateText += "\nmessage::" + message;
    }
  }

  /// <summary>
  /// Encoder
  /// </summary>
  public byte[] ParamEncode(byte[] targetData)
  {
      // Returns the input array itself, so the bytes passed through are unchanged.
      return targetData;
  }

  /// <summary>
  /// Decoder
  /// </summary>
  public byte[] ParamDecode(byte[] targetData)
  {
      // An identity function like ParamEncode, so decoding the output of ParamEncode gives back
      // the original bytes.
      return targetData;
  }
}
