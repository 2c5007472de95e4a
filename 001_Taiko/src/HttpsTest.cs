/*
 * Exercises the LorvariaWebManager singleton by hand, one request per call. Each group method,
 * such as Auth, Area or Room, switches on the shared m_Index to pick one request; AddIndex and
 * SubIndex keep m_Index between 0 and 100. Each request method builds a callback that logs the
 * result code and sometimes saves a value from the response, then sends fixed test arguments. The
 * saved fields chain requests: the area list fills mUserDeckId, area starts fill mPlayId, room
 * create fills mRoomId, and the master index fills the list that MasterData reads by m_Index, so
 * those calls must succeed first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LorvariaWeb;
using elrinex.response;
using elrinex.entity;
using UnityEngine.UI;
using Taiko;

/// <summary>
/// A MonoBehaviour whose public parameterless methods can be bound to UI button events. Its public
/// long and string fields are serialized and shown in the inspector. mAreaId, mGateId and
/// mTargetUserGodId are never assigned in code, so only the inspector gives them a value. The other
/// public fields start from the inspector and are then overwritten by successful responses.
/// </summary>
public class HttpsTest : MonoBehaviour
{
	/// <summary>
	/// Taken from LorvariaWebManager.Instance in Start, and every request goes through it. It stays
	/// null until Start has run, so a request method called earlier would dereference null.
	/// </summary>
	private LorvariaWebManager mWebManager;

	/// <summary>
	/// The one selector for every group method. RequestMasterData also uses it as a list position.
	/// The same value picks a different request in each group: 3 means RequestNewSession under
	/// Auth, RequestGetPlayerStamina under Player and RequestAreaResult under Area. AddIndex and
	/// SubIndex clamp it to 0..100.
	/// </summary>
	private int m_Index = 0;
	/// <summary>
	/// Label assigned in the inspector. AddIndex and SubIndex rewrite it after every change, so it
	/// always shows the m_Index value the next button press will use.
	/// </summary>
	public Text m_ButtonText;

	/// <summary>
	/// Entry list from the last master index response that had at least one entry. It is null until
	/// then, and RequestMasterData refuses to send while it is null or too short for m_Index.
	/// </summary>
	private List <IndexData> mMasterIndexList;

	/// <summary>
	/// PlayerPrefs key under which Login and RequestSignup store the user id. Both methods then
	/// read it back as the request argument.
	/// </summary>
	private static string PREFS_USER_ID = "USER_ID";
	/// <summary>
	/// PlayerPrefs key for the password. Login always writes a fixed value here. A successful
	/// RequestSignup stores the server's password here instead, until the next Login overwrites it.
	/// </summary>
	private static string PREFS_PASSWORD = "PASSWORD";

	/// <summary>
	/// Play id from the last successful single, MH or MG area start. The result, continue and
	/// restart requests send it. A failed start leaves the previous value, so those requests then
	/// act on the older play.
	/// </summary>
	public long     mPlayId;
	/// <summary>
	/// Never assigned in code. RequestAreaStart, RequestAreaStartMH and RequestRoomCreate send it
	/// together with mGateId.
	/// </summary>
	public long     mAreaId;
	/// <summary>
	/// Never assigned in code. It is sent only alongside mAreaId, by the single and MH area starts
	/// and by room create.
	/// </summary>
	public long     mGateId;
	/// <summary>
	/// Set from the first deck in a successful RequestAreaList. RequestAreaHelpList and
	/// RequestAreaStart send it, so running them before the list sends the inspector value, or 0.
	/// </summary>
	public long     mUserDeckId;
	/// <summary>
	/// Target of the strengthen, over, evolve, ability and virtue composition requests. Only the
	/// inspector sets it.
	/// </summary>
	public long     mTargetUserGodId;
	/// <summary>
	/// Set by a successful RequestRoomCreate. The MH and MG area starts and the leave,
	/// change-state, join and deck room requests all send it, so room create has to succeed before
	/// any of them.
	/// </summary>
	public long     mRoomId;
	/// <summary>
	/// Filled by a successful RequestPublicUserId. RequestConfirmDeviceChange and
	/// RequestExecuteDeviceChange both send it, so fetch it first or they use whatever the
	/// inspector held.
	/// </summary>
	public string     mPublicUserId;
	
	/// <summary>
	/// Unity calls this once, before the first Update. It caches the manager that every request
	/// needs and runs the community handler once.
	/// </summary>
	void Start ()
	{
		mWebManager = LorvariaWebManager.Instance;
		ClobiManager.officialCommunityHandler();
	}

	/// <summary>
	/// Dispatches the account and session tests on m_Index 0 to 13. Cases 10 and 12 act directly,
	/// without a request method or callback. Any other index matches no case and does nothing.
	/// </summary>
	public void Auth ()
	{
		switch (m_Index)
		{
			case 0: Login(); break;
			case 1: RequestLogout(); break;
			case 2: RequestSignup(); break;
			case 3: RequestNewSession(); break;
			case 4: RequestSnsRegister(); break;
			case 5: RequestInitialize(); break;
			case 6: RequestPublicUserId(); break;
			case 7: RequestUpdateDeviceChangePassword(); break;
			case 8: RequestConfirmDeviceChange(); break;
			case 9: RequestExecuteDeviceChange(); break;
			// Removes the user id held by the manager. No delegate is passed, so no result code is
			// logged for this case.
			case 10: mWebManager.RemoveUserId(); break;
			case 11: RequestCheckVersion(); break;
			case 12: 
			{
				// Unlike case 6, this value is only logged and never stored in mPublicUserId, so
				// the device-change requests in cases 8 and 9 don't pick it up.
				string publicUserId = TaikoAuth.GetPublicUserId();
				Debug.Log("Public userId = " + publicUserId);
			}
			break;
			case 13: RequestMaintenanceEndCheck(); break;
		}
	}

	/// <summary>
	/// Writes fixed credentials to PlayerPrefs and reads them straight back as the login arguments.
	/// When the response carries a body, it chains into RequestHomeInfo, so one call tests login
	/// followed by the home request.
	/// </summary>
	public void Login()
	{
		// Both keys are overwritten on every call. A password saved earlier by RequestSignup is
		// therefore replaced before this request reads PREFS_PASSWORD.
		PlayerPrefs.SetString (PREFS_USER_ID, "testId");
		PlayerPrefs.SetString (PREFS_PASSWORD, "TEST_PASSWORD_PLACEHOLDER");

		LorvariaWebManager.RequestLoginDelegate delegateLogin = (WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode) => {

			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			// Success here is judged by a non-null resObject, not by resultCode. A body that comes
			// with a non-success code still leads to RequestHomeInfo. Both branches read
			// response.error.code.
			if (response.resObject != null) {
				Debug.Log ("Response Success code = " + response.error.code);
				// Called from inside the login callback, so the home request goes out only after
				// login has answered, not at the same time.
				RequestHomeInfo();
			} else {
				Debug.Log ("Response Fail code = " + response.error.code);
			}
		};
		
		// The version argument is the same "1.0.0" that signup and the version check send. The
		// last argument is a fixed token string.
		mWebManager.RequestLogin (delegateLogin, PlayerPrefs.GetString (PREFS_USER_ID), PlayerPrefs.GetString (PREFS_PASSWORD), "1.0.0", "device_token");
	}

	/// <summary>
	/// Sends a logout with no arguments. Like Login, it splits success from failure on resObject
	/// rather than on the result code.
	/// </summary>
	public void RequestLogout ()
	{
		Debug.Log ("RequestLogout");
		LorvariaWebManager.RequestLogoutDelegate delegateLogout = (WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager Logout Success ResultCode = " + resultCode);
			if (response.resObject != null) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestLogout (delegateLogout);
	}
	
	/// <summary>
	/// Stores the fixed user id first, so the request reads it back from PlayerPrefs. On a
	/// successful response it saves the password the server returns.
	/// </summary>
	public void RequestSignup ()
	{
		PlayerPrefs.SetString (PREFS_USER_ID, "testId");
		LorvariaWebManager.RequestSignupDelegate delegateSignup = (WWWResponse<AuthResponse> response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager Signup Success ResultCode = " + resultCode);
			// Two gates in order: a body must exist, and then resultCode must be SUCCESS before
			// the password is kept. A body with any other code only logs its error message.
			if (response.resObject != null) {
				Debug.Log ("Response Success");
				if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
					// Persisted through PlayerPrefs, so it survives a restart. The next Login
					// still replaces it with its own fixed value.
					PlayerPrefs.SetString (PREFS_PASSWORD, response.password);
				} else {
					Debug.Log (response.error.message);
				}
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSignup (delegateSignup, PlayerPrefs.GetString (PREFS_USER_ID), "1.0.0");
	}

	/// <summary>
	/// Opens a session from the manager's UUID with an empty second argument. Unlike Login and
	/// signup, success is decided by resultCode alone.
	/// </summary>
	public void RequestNewSession ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateNewSession = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		// GetUuId is evaluated here, when the request is built, and its value is passed in
		// directly.
		mWebManager.RequestNewSession (delegateNewSession, mWebManager.GetUuId(), string.Empty);
	}

	/// <summary>
	/// Sends one fixed string to the SNS register call. It logs the result code with the manager's
	/// Progress value, as most auth callbacks do.
	/// </summary>
	public void RequestSnsRegister()
	{
		LorvariaWebManager.RequestAuthDelegate delegateSnsRegister = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SnsRegister Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};

		// The only argument besides the callback is this literal string.
		mWebManager.RequestSnsRegister (delegateSnsRegister, "SNS_ENDPOINT_ARN_PLACEHOLDER");
	}

	/// <summary>
	/// Sends the fixed version string to the version check. The callback looks only at the result
	/// code, never at the response fields.
	/// </summary>
	public void RequestCheckVersion ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateCheckVersion = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager CheckVersion Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		
		mWebManager.RequestCheckVersion (delegateCheckVersion, "1.0.0");
	}

	/// <summary>
	/// Sends an initialize request without arguments. On any code other than SUCCESS it logs
	/// response.error.code, so that branch reads the response object the manager passes in.
	/// </summary>
	public void RequestInitialize ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateInitialize = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {

			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				// Reads error.code from the response, which relies on the manager supplying a
				// response with an error object on failure.
				Debug.Log ("Response Fail ErrorCode = " + response.error.code);
			} 
		};
		mWebManager.RequestInitialize (delegateInitialize);
	}
	/// <summary>
	/// On SUCCESS, saves the returned public user id in mPublicUserId. The confirm and execute
	/// device-change requests send that field next.
	/// </summary>
	public void RequestPublicUserId ()
	{
		LorvariaWebManager.RequestAuthDelegate delegatePublicUserId = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				Debug.Log("PublicUserID:" + response.publicUserId);
				// Assigned only in the SUCCESS branch, so a failed request keeps whatever id was
				// there before.
				mPublicUserId = response.publicUserId;
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		mWebManager.RequestPublicUserId (delegatePublicUserId);
	}

	/// <summary>
	/// Sets the device-change password from two fixed strings. The confirm and execute requests
	/// later send the same first string, "test", together with mPublicUserId.
	/// </summary>
	public void RequestUpdateDeviceChangePassword ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateUpdateDeviceChangePassword = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		mWebManager.RequestUpdateDeviceChangePassword (delegateUpdateDeviceChangePassword, "test", "testmail");
	}
	
	/// <summary>
	/// Confirms the change for mPublicUserId with the fixed password. Run Auth case 6 first so the
	/// field holds a real id. Auth cases 7, 8 and 9 give the update, confirm and execute order.
	/// </summary>
	public void RequestConfirmDeviceChange ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateConfirmDeviceChange = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		// Both values are read at call time, so a RequestPublicUserId that finishes later does not
		// affect this request.
		mWebManager.RequestConfirmDeviceChange (delegateConfirmDeviceChange, mPublicUserId, "test");
	}
	
	/// <summary>
	/// Executes the change with the same mPublicUserId and password pair as the confirm step. Only
	/// the method called on the manager differs.
	/// </summary>
	public void RequestExecuteDeviceChange ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateExecuteDeviceChange = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			} 
		};
		mWebManager.RequestExecuteDeviceChange (delegateExecuteDeviceChange, mPublicUserId, "test");
	}

	/// <summary>
	/// Asks the maintenance-end check. Like initialize, it logs response.error.code on failure
	/// instead of a plain fail line.
	/// </summary>
	public void RequestMaintenanceEndCheck ()
	{
		LorvariaWebManager.RequestAuthDelegate delegateMaintenanceEndCheck = (AuthResponse response, LorvariaWebResultCodeType resultCode) => {
			
			Debug.Log ("LorvariaWebManager Success ResultCode = " + resultCode + ",Progress = " + mWebManager.Progress);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail ErrorCode = " + response.error.code);
			} 
		};
		mWebManager.RequestMaintenanceEndCheck (delegateMaintenanceEndCheck);
	}

	/// <summary>
	/// Dispatches the player tests on m_Index 0 to 8. Cases 6 to 8 are debug grants whose callbacks
	/// take a DebugResponse instead of a PlayerResponse.
	/// </summary>
	public void Player()
	{
		switch(m_Index)
		{
			case 0: RequestGetPlayerInfo(); break;
			case 1: RequestSetPlayerInfo(); break;
			case 2: RequestSetPlayerProgress(); break;
			case 3: RequestGetPlayerStamina(); break;
			case 4: RequestSetPlayerMessage(); break;
			case 5: RequestSetPlayerMultiMessage(); break;
			// From this case on, the requests use the debug delegate type, though they sit in the
			// player group.
			case 6: RequestDebugAddMoney(); break;
			case 7: RequestDebugAddItem(); break;
			case 8: RequestDebugAddTitle(); break;
		}
	}
	
	/// <summary>
	/// Sends a fixed name and a birthday string. The string is built from a parsed date by
	/// formatting it and appending a zone marker.
	/// </summary>
	public void RequestSetPlayerInfo ()
	{
		Debug.Log ("RequestSetPlayerInfo");
		LorvariaWebManager.RequestPlayerDelegate delegateSetPlayerInfo = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetPlayerInfo Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// The literal carries no offset, so Parse returns a DateTime of Unspecified kind and no
		// time-zone conversion takes place.
		DateTime birthday = DateTime.Parse ("2017-02-20T00:00:00");
		// Format "s" writes yyyy-MM-ddTHH:mm:ss without any zone. Appending Z only labels that
		// text as UTC; midnight is sent as ...T00:00:00Z with no shift applied.
		string strDay = birthday.ToString ("s") + "Z";
		Debug.Log ("time:" + strDay);
		mWebManager.RequestSetPlayerInfo (delegateSetPlayerInfo, "aあ", strDay);
	}
	
	/// <summary>
	/// On success, logs the returned birthday four ways to compare time-zone handling: the raw
	/// string, plain Parse, Parse followed by ToUniversalTime, and the LorvariaHttp Japan
	/// conversion.
	/// </summary>
	public void RequestGetPlayerInfo ()
	{
		Debug.Log ("RequestGetPlayerInfo");
		LorvariaWebManager.RequestPlayerDelegate delegateGetPlayerInfo = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GetPlayerInfo Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				// Text that ends in Z is converted by Parse to device local time. For example,
				// ...T00:00:00Z on a UTC+9 device logs ...T09:00:00.
				DateTime rawDate = DateTime.Parse(response.birthday);
				// ToUniversalTime undoes the local conversion, so the same example logs
				// ...T00:00:00 again. Text without a zone parses as Unspecified, is treated as
				// local, and is shifted instead.
				DateTime parseBirthday = DateTime.Parse(response.birthday).ToUniversalTime();
				// Converted by the helper from the raw string and logged beside the two parses
				// above for comparison.
				DateTime convertJPT = LorvariaHttp.GetJapanDateTime(response.birthday);
				Debug.Log("Raw Birthday:" + response.birthday);
				Debug.Log("Birthday:" + rawDate.ToString ("s"));
				Debug.Log("U Birthday:" + parseBirthday.ToString ("s"));
				Debug.Log("new Birthday:" + convertJPT.ToString ("s"));
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetPlayerInfo (delegateGetPlayerInfo);
	}

	/// <summary>
	/// Sends two fixed numbers and an array of gate flags with the progress request. The callback
	/// checks only the result code.
	/// </summary>
	public void RequestSetPlayerProgress ()
	{
		Debug.Log ("RequestSetPlayerProgress");
		LorvariaWebManager.RequestPlayerDelegate delegateSetPlayerProgress = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetPlayerProgress Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// A new bool array starts all false, so every one of the 20 flags is sent as false.
		bool [] gateflags = new bool[20];
		mWebManager.RequestSetPlayerProgress (delegateSetPlayerProgress, 100, 1, gateflags);
	}
	
	/// <summary>
	/// Reads stamina without arguments. Only the result code is logged, not the stamina values in
	/// the response.
	/// </summary>
	public void RequestGetPlayerStamina ()
	{
		Debug.Log ("RequestGetPlayerStamina");
		LorvariaWebManager.RequestPlayerDelegate delegateGetPlayerStamina = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PlayerStamina Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetPlayerStamina (delegateGetPlayerStamina);
	}

	/// <summary>
	/// Sends a fixed message that mixes non-ASCII and ASCII characters, so the request carries
	/// multibyte text.
	/// </summary>
	public void RequestSetPlayerMessage ()
	{
		Debug.Log ("RequestSetPlayerMessage");
		LorvariaWebManager.RequestPlayerDelegate delegateSetPlayerMessage = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetPlayerMessage Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetPlayerMessage (delegateSetPlayerMessage, "山田太郎 message");
	}
	
	/// <summary>
	/// Sends a fixed ASCII message through the multi message call. The callback type is the same
	/// player delegate as the single message request.
	/// </summary>
	public void RequestSetPlayerMultiMessage ()
	{
		Debug.Log ("RequestSetPlayerMultiMessage");
		LorvariaWebManager.RequestPlayerDelegate delegateSetPlayerMultiMessage = (PlayerResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetPlayerMultiMessage Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetPlayerMultiMessage (delegateSetPlayerMultiMessage, "Multi Message");
	}
	
	/// <summary>
	/// Debug grant with three fixed amounts. Its callback takes a DebugResponse and logs only the
	/// result code.
	/// </summary>
	public void RequestDebugAddMoney ()
	{
		Debug.Log ("RequestDebugAddMoney");
		LorvariaWebManager.RequestDebugDelegate delegateDebugAddMoney = (DebugResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AddMoney Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// The three numbers are passed positionally in this order.
		mWebManager.RequestDebugAddMoney (delegateDebugAddMoney, 10000, 100, 100);
	}
	
	/// <summary>
	/// Debug grant of one fixed id with a count argument of 2. The debug callback logs only the
	/// result code.
	/// </summary>
	public void RequestDebugAddItem ()
	{
		Debug.Log ("RequestDebugAddItem");
		LorvariaWebManager.RequestDebugDelegate delegateDebugAddItem = (DebugResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AddItem Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestDebugAddItem (delegateDebugAddItem, 10003, 2);
	}

	
	/// <summary>
	/// Debug grant of a single fixed id. It shares the DebugResponse callback shape with the other
	/// grants.
	/// </summary>
	public void RequestDebugAddTitle ()
	{
		Debug.Log ("RequestDebugAddTitle");
		LorvariaWebManager.RequestDebugDelegate delegateDebugAddTitle = (DebugResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AddTitle Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestDebugAddTitle (delegateDebugAddTitle, 1);
	}

	/// <summary>
	/// Dispatches the god tests on m_Index 0 to 11. Cases 1 to 5 all act on mTargetUserGodId. Case
	/// 11 adds a god through a debug grant rather than a god request.
	/// </summary>
	public void God()
	{
		switch(m_Index)
		{
			case 0: RequestGodList(); break;
			case 1: RequestGodCompStrengthen(); break;
			case 2: RequestGodCompOver(); break;
			case 3: RequestGodCompEvolve(); break;
			case 4: RequestGodCompAbility(); break;
			case 5: RequestGodCompVirtue(); break;
			case 6: RequestGodOrbList(); break;
			case 7: RequestGodSetOrb(); break;
			case 8: RequestGodOrbSell(); break;
			case 9: RequestGodFavorite(); break;
			case 10: RequestGodCompTop(); break;
			case 11: RequestAddGod(); break;
		}
	}

	/// <summary>
	/// Lists gods without arguments. Nothing from the response is stored, so it does not feed
	/// mTargetUserGodId.
	/// </summary>
	public void RequestGodList ()
	{
		Debug.Log ("RequestGodList");
		LorvariaWebManager.RequestGodDelegate delegateGodList = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodList (delegateGodList);
	}

	/// <summary>
	/// Composes mTargetUserGodId with materials given as two arrays of equal length one: the single
	/// material id and the count 1.
	/// </summary>
	public void RequestGodCompStrengthen ()
	{
		Debug.Log ("RequestGodCompStrengthen");
		LorvariaWebManager.RequestGodDelegate delegateGodCompStrengthen = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompStrengthen Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// Both arrays are built with exactly one element, so their lengths match.
		long [] materials = new long[1]{130001};
		int [] materialCounts = new int[1]{1};
		mWebManager.RequestGodCompStrengthen (delegateGodCompStrengthen, mTargetUserGodId, materials, materialCounts);
	}

	/// <summary>
	/// Over-composition for mTargetUserGodId with two fixed values of 1.
	/// </summary>
	public void RequestGodCompOver ()
	{
		Debug.Log ("RequestGodCompOver");
		LorvariaWebManager.RequestGodDelegate delegateGodCompOver = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompOver Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodCompOver (delegateGodCompOver, mTargetUserGodId, 1, 1);
	}

	/// <summary>
	/// Evolves mTargetUserGodId. The target id is the only argument besides the callback.
	/// </summary>
	public void RequestGodCompEvolve ()
	{
		Debug.Log ("RequestGodCompEvolve");
		LorvariaWebManager.RequestGodDelegate delegateGodCompEvolve = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompEvolve Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodCompEvolve (delegateGodCompEvolve, mTargetUserGodId);
	}

	/// <summary>
	/// Ability composition for mTargetUserGodId with one fixed number.
	/// </summary>
	public void RequestGodCompAbility ()
	{
		Debug.Log ("RequestGodCompAbility");
		LorvariaWebManager.RequestGodDelegate delegateGodCompAbility = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompAbility Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodCompAbility (delegateGodCompAbility, mTargetUserGodId, 7001);
	}

	/// <summary>
	/// Virtue composition for mTargetUserGodId with a fixed 1.
	/// </summary>
	public void RequestGodCompVirtue ()
	{
		Debug.Log ("RequestGodCompVirtue");
		LorvariaWebManager.RequestGodDelegate delegateGodCompVirtue = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompVirtue Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodCompVirtue (delegateGodCompVirtue, mTargetUserGodId, 1);
	}

	/// <summary>
	/// Lists orbs without arguments. Only the result code is logged.
	/// </summary>
	public void RequestGodOrbList ()
	{
		Debug.Log ("RequestGodOrbList");
		LorvariaWebManager.RequestGodDelegate delegateGodOrbList = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodOrbList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodOrbList (delegateGodOrbList);
	}

	/// <summary>
	/// Sets an orb using three fixed numbers. It does not read mTargetUserGodId.
	/// </summary>
	public void RequestGodSetOrb ()
	{
		Debug.Log ("RequestGodSetOrb");
		LorvariaWebManager.RequestGodDelegate delegateGodSetOrb = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodSetOrb Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodSetOrb (delegateGodSetOrb, 8, 2, 1);
	}

	/// <summary>
	/// Sells orbs given by an id array. Here the array holds a single id.
	/// </summary>
	public void RequestGodOrbSell ()
	{
		Debug.Log ("RequestGodOrbSell");
		LorvariaWebManager.RequestGodDelegate delegateGodOrbSell = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodOrbSell Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// A one-element array with id 1.
		long [] specificIds = new long[1]{1};
		mWebManager.RequestGodOrbSell (delegateGodOrbSell, specificIds);
	}

	/// <summary>
	/// Sets the favorite flag to true for the fixed id 7, the same id the student, friend and
	/// costume tests use.
	/// </summary>
	public void RequestGodFavorite ()
	{
		Debug.Log ("RequestGodFavorite");
		LorvariaWebManager.RequestGodDelegate delegateGodFavorite = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodFavorite Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodFavorite (delegateGodFavorite, 7, true);
	}

	/// <summary>
	/// Requests the composition top data without arguments.
	/// </summary>
	public void RequestGodCompTop ()
	{
		Debug.Log ("RequestGodCompTop");
		LorvariaWebManager.RequestGodDelegate delegateGodCompTop = (GodResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GodCompTop Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGodCompTop (delegateGodCompTop);
	}

	/// <summary>
	/// Grants a god through RequestDebugAddGod. Its callback is the debug type, while the other god
	/// cases use the god type.
	/// </summary>
	public void RequestAddGod ()
	{
		Debug.Log ("RequestAddGod");
		LorvariaWebManager.RequestDebugDelegate delegateDebugAddGod = (DebugResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AddGod Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// Three flags sent in order: the first true, the other two false.
		bool [] allowFlags = new bool [3] { true, false, false };
		mWebManager.RequestDebugAddGod (delegateDebugAddGod, 101, 50, 0, allowFlags);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 7. Student and costume requests interleave: case 3 is the costume
	/// list and case 6 the gift list, which is not the order of the methods below.
	/// </summary>
	public void Student()
	{
		switch(m_Index)
		{
			case 0: RequestStudentList(); break;
			case 1: RequestStudentProfile(); break;
			case 2: RequestSetStudentFavorite(); break;
			case 3: RequestCostumeList(); break;
			case 4: RequestSetCostume(); break;
			case 5: RequestGiftCostume(); break;
			case 6: RequestGiftList(); break;
			case 7: RequestStudentReactionTimes(); break;
		}
	}

	/// <summary>
	/// Lists students without arguments. Only the result code is logged.
	/// </summary>
	public void RequestStudentList ()
	{
		Debug.Log ("RequestStudentList");
		LorvariaWebManager.RequestStudentDelegate delegateStudentList = (StudentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager StudentList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestStudentList (delegateStudentList);
	}

	/// <summary>
	/// Requests the profile for the fixed id 7.
	/// </summary>
	public void RequestStudentProfile ()
	{
		Debug.Log ("RequestStudentProfile");
		LorvariaWebManager.RequestStudentDelegate delegateStudentProfile = (StudentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager StudentProfile Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestStudentProfile (delegateStudentProfile, 7);
	}
	/// <summary>
	/// Sets the favorite flag to true for the same id 7 as the profile request.
	/// </summary>
	public void RequestSetStudentFavorite ()
	{
		Debug.Log ("RequestSetStudentFavorite");
		LorvariaWebManager.RequestStudentDelegate delegateSetStudentFavorite = (StudentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetStudentFavorite Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetStudentFavorite (delegateSetStudentFavorite, 7, true);
	}

	/// <summary>
	/// Lists gifts without arguments, through the student delegate type.
	/// </summary>
	public void RequestGiftList ()
	{
		Debug.Log ("RequestGiftList");
		LorvariaWebManager.RequestStudentDelegate delegateGiftList = (StudentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GiftList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGiftList (delegateGiftList);
	}

	/// <summary>
	/// Sends the reaction-times request with two fixed numbers.
	/// </summary>
	public void RequestStudentReactionTimes ()
	{
		Debug.Log ("RequestStudentReactionTimes");
		LorvariaWebManager.RequestStudentDelegate delegateStudentReactionTimes = (StudentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager StudentReactionTimes Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestStudentReactionTimes (delegateStudentReactionTimes, 1001, 1);
	}

	/// <summary>
	/// Lists costumes through the costume delegate type, which differs from the student callbacks
	/// in the same group.
	/// </summary>
	public void RequestCostumeList ()
	{
		Debug.Log ("RequestCostumeList");
		LorvariaWebManager.RequestCostumeDelegate delegateCostumeList = (CostumeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager CostumeList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestCostumeList (delegateCostumeList);
	}

	/// <summary>
	/// Sets a costume using id 7 and a second fixed number.
	/// </summary>
	public void RequestSetCostume ()
	{
		Debug.Log ("RequestSetCostume");
		LorvariaWebManager.RequestCostumeDelegate delegateSetCostume = (CostumeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetCostume Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetCostume (delegateSetCostume, 7, 19);
	}
	
	/// <summary>
	/// Sends four fixed numbers to the gift-costume call. The callback logs only the result code.
	/// </summary>
	public void RequestGiftCostume ()
	{
		Debug.Log ("RequestGiftCostume");
		LorvariaWebManager.RequestCostumeDelegate delegateGiftCostume = (CostumeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GiftCostume Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGiftCostume (delegateGiftCostume, 20, 0, 5 , 1);
	}


	/// <summary>
	/// Dispatches on m_Index 0 to 3. Set, name and main all pass 0 as their first argument.
	/// </summary>
	public void Deck()
	{
		switch(m_Index)
		{
			case 0: RequestDeckList(); break;
			case 1: RequestSetDeck(); break;
			case 2: RequestSetDeckName(); break;
			case 3: RequestSetDeckMain(); break;
		}
	}
	
	/// <summary>
	/// Lists decks without arguments. The deck ids it returns are not stored.
	/// </summary>
	public void RequestDeckList ()
	{
		Debug.Log ("RequestDeckList");
		LorvariaWebManager.RequestDeckDelegate delegateDeckList = (DeckResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager DeckList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestDeckList (delegateDeckList);
	}
	
	/// <summary>
	/// Sets a deck's contents from seven fixed numbers.
	/// </summary>
	public void RequestSetDeck ()
	{
		Debug.Log ("RequestSetDeck");
		LorvariaWebManager.RequestDeckDelegate delegateSetDeck = (DeckResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetDeck Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// The leading 0 is the same first argument the name and main requests send. The six values
		// after it are fixed literals.
		mWebManager.RequestSetDeck (delegateSetDeck, 0, 10, 11, 12, 7, 8, 9);
	}
	
	/// <summary>
	/// Renames the deck with first argument 0, using a fixed non-ASCII string.
	/// </summary>
	public void RequestSetDeckName ()
	{
		Debug.Log ("RequestSetDeckName");
		LorvariaWebManager.RequestDeckDelegate delegateSetDeckName = (DeckResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetDeckName Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetDeckName (delegateSetDeckName, 0, "山田太郎");
	}
	
	/// <summary>
	/// Sends the main-deck request with 0, the same value the set and name requests use.
	/// </summary>
	public void RequestSetDeckMain ()
	{
		Debug.Log ("RequestSetDeckMain");
		LorvariaWebManager.RequestDeckDelegate delegateSetDeckMain = (DeckResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetDeckMain Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetDeckMain (delegateSetDeckMain, 0);
	}

	/// <summary>
	/// Only m_Index 0 matches a case here. Every other value does nothing.
	/// </summary>
	public void Enemy ()
	{
		switch(m_Index)
		{
			case 0: RequestEnemyList(); break;
		}
	}
	/// <summary>
	/// Lists enemies without arguments. Only the result code is logged.
	/// </summary>
	public void RequestEnemyList ()
	{
		Debug.Log ("RequestEnemyList");
		LorvariaWebManager.RequestEnemyDelegate delegateEnemyList = (EnemyResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager EnemyList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestEnemyList (delegateEnemyList);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 6. Offer, accept and delete all send the fixed id 7, so they act
	/// on the same entry.
	/// </summary>
	public void Friend()
	{
		switch(m_Index)
		{
			case 0: RequestFriendList(); break;
			case 1: RequestFriendOfferList(); break;
			case 2: RequestFriendOffer(); break;
			case 3: RequestFriendAccept(); break;
			case 4: RequestFriendDelete(); break;
			case 5: RequestFriendSearch(); break;
			case 6: RequestFriendFavorite(); break;
		}
	}

	/// <summary>
	/// On success, logs the friend code of the first entry, but only when the list is not empty.
	/// </summary>
	public void RequestFriendList ()
	{
		Debug.Log ("RequestFriendList");
		LorvariaWebManager.RequestFriendDelegate delegateFriendList = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				// Guards the read of element 0, so an empty friend list logs success without a
				// friend code and without an index error.
				if(response.friendData.Count > 0)
				{
					Debug.Log ("Friend code = " + response.friendData[0].detailFriendData.friendCode);
				}

			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendList (delegateFriendList);
	}

	/// <summary>
	/// Lists pending offers without arguments.
	/// </summary>
	public void RequestFriendOfferList ()
	{
		Debug.Log ("RequestFriendOfferList");
		LorvariaWebManager.RequestFriendDelegate delegateFriendOfferList = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendOfferList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendOfferList (delegateFriendOfferList);
	}

	/// <summary>
	/// Sends a friend offer for the fixed id 7.
	/// </summary>
	public void RequestFriendOffer ()
	{
		Debug.Log ("RequestFriendOffer");
		LorvariaWebManager.RequestFriendDelegate delegateFriendOffer = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendOffer Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendOffer (delegateFriendOffer, 7);
	}

	public void RequestFriendAccept ()
	{
		Debug.Log ("RequestFriendAccept");
		LorvariaWebManager.RequestFriendDelegate delegateFriendAccept = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendAccept Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendAccept (delegateFriendAccept, 7, false);
	}

	/// <summary>
	/// Deletes id 7, the same id that the offer and accept cases use.
	/// </summary>
	public void RequestFriendDelete ()
	{
		Debug.Log ("RequestFriendDelete");
		LorvariaWebManager.RequestFriendDelegate delegateFriendDelete = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendDelete Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendDelete (delegateFriendDelete, 7);
	}

	/// <summary>
	/// Sends a search with a fixed key.
	/// </summary>
	public void RequestFriendSearch ()
	{
		Debug.Log ("RequestFriendSearch");
		LorvariaWebManager.RequestFriendDelegate delegateFriendSearch = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendSearch Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// The key is passed as a string, not as a number.
		mWebManager.RequestFriendSearch (delegateFriendSearch, "10000000000");
	}

	/// <summary>
	/// Sets the favorite flag to true for id 11, unlike the other friend requests, which use 7.
	/// </summary>
	public void RequestFriendFavorite ()
	{
		Debug.Log ("RequestFriendFavorite");
		LorvariaWebManager.RequestFriendDelegate delegateFriendFavorite = (FriendResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager FriendFavorite Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestFriendFavorite (delegateFriendFavorite, 11, true);
	}

	/// <summary>
	/// Dispatches the sixteen area tests on m_Index 0 to 15. A single run goes: case 0 list, then 2
	/// start, then 3 result, 4 continue or 13 restart. A multi run needs Room case 0 first for
	/// mRoomId, then case 6 or 8 to start and 7 or 9 for the result.
	/// </summary>
	public void Area()
	{
		switch(m_Index)
		{
			case 0: RequestAreaList();break;
			case 1: RequestAreaHelpList();break;
			case 2: RequestAreaStart();break;
			case 3: RequestAreaResult();break;
			case 4: RequestAreaContinue();break;
			case 5: RequestAreaBannerList();break;
			case 6: RequestAreaStartMH();break;
			case 7: RequestAreaResultMH();break;
			case 8: RequestAreaStartMG();break;
			case 9: RequestAreaResultMG();break;
			case 10: RequestAreaContinueM();break;
			case 11: RequestAreaTop();break;
			case 12: RequestAreaPossible();break;
			case 13: RequestAreaRestartS();break;
			case 14: RequestAreaRestartM();break;
			case 15: RequestAreaSchedule();break;
		}
	}
	
	/// <summary>
	/// Lists areas with three fixed numbers. It has to succeed before the help list and the single
	/// start can send a real deck id.
	/// </summary>
	public void RequestAreaList ()
	{
		Debug.Log ("RequestAreaList");
		LorvariaWebManager.RequestAreaDelegate delegateAreaList = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				// Only the first deck id of the response is kept, when there is one. Help list and
				// single-player start send it next.
				if (response.userDeckData.Count > 0) mUserDeckId = response.userDeckData[0].id;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaList (delegateAreaList, 0, 10, 1);
	}
	/// <summary>
	/// Sends mUserDeckId. Before a successful RequestAreaList, that is the inspector value, or 0.
	/// </summary>
	public void RequestAreaHelpList ()
	{
		Debug.Log ("RequestAreaHelpList");
		LorvariaWebManager.RequestAreaDelegate delegateAreaHelpList = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HelpList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// Sends whatever mUserDeckId holds at call time.
		mWebManager.RequestAreaHelpList (delegateAreaHelpList, mUserDeckId);
	}

	/// <summary>
	/// Starts a single-player play from the inspector area and gate and the saved deck id. On
	/// success, the returned play id goes into mPlayId for the result, continue and restart
	/// requests.
	/// </summary>
	public void RequestAreaStart ()
	{
		Debug.Log ("RequestAreaStart");
		LorvariaWebManager.RequestAreaDelegate delegateAreaStart = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaStart Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				mPlayId = response.userPlayId;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// After the three ids come two fixed numbers, two nulls, and a final 1, all positional.
		mWebManager.RequestAreaStart (delegateAreaStart, mAreaId, mGateId, mUserDeckId, 0, 4, null, null, 1);
	}
	
	/// <summary>
	/// Reports a complete result for mPlayId. Every counter is set explicitly, zeros included, and
	/// no mission ids are given.
	/// </summary>
	public void RequestAreaResult ()
	{
		Debug.Log ("RequestAreaResult");
		LorvariaWebManager.RequestAreaDelegate delegateAreaResult = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaResult Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// Each field is filled by hand. The MG result below instead leaves several counters at
		// their constructor values.
		LorvariaWebAreaResult result = new LorvariaWebAreaResult ();
		result.userPlayId = mPlayId;
		result.finishType = 1;
		result.playTime = 151836;
		result.silverCan = 101;
		result.goldCan = 0;
		result.rainbowCan = 0;
		result.partsCrashCan = 0;
		result.bossPartsCrashCan = 1;
		result.bossGoldCan = 1;
		result.bossRainbowCan = 1;
		result.rareGoldCan = 0;
		result.rareRainbowCan = 0;
		result.rarePartsCrashCan = 0;
		// null here, while the MH result sends an array of two mission ids.
		result.missionId = null;
		result.bossFoundFlag = true;

		mWebManager.RequestAreaResult (delegateAreaResult, result);
	}
	
	/// <summary>
	/// Continues mPlayId. Result and restart share that field, so the last successful start decides
	/// which play all three act on.
	/// </summary>
	public void RequestAreaContinue ()
	{
		Debug.Log ("RequestAreaContinue");
		LorvariaWebManager.RequestAreaDelegate delegateAreaContinue = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaContinue Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaContinue (delegateAreaContinue, mPlayId);
	}

	/// <summary>
	/// Lists area banners without arguments.
	/// </summary>
	public void RequestAreaBannerList ()
	{
		Debug.Log ("RequestAreaBannerList");
		LorvariaWebManager.RequestAreaDelegate delegateAreaBannerList = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaBannerList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaBannerList (delegateAreaBannerList);
	}

	/// <summary>
	/// Starts a play in mRoomId for the inspector area and gate. Like the single start, it writes
	/// the returned play id into mPlayId and replaces any earlier id.
	/// </summary>
	public void RequestAreaStartMH ()
	{
		Debug.Log ("RequestAreaStartMH");
		LorvariaWebManager.RequestAreaDelegate delegateAreaStart = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaStart Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				mPlayId = response.userPlayId;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// mRoomId has to come from a successful RequestRoomCreate first.
		mWebManager.RequestAreaStartMH (delegateAreaStart, mAreaId, mGateId, 1, mRoomId);
	}

	/// <summary>
	/// Same result structure as the single-player report, but with larger boss counters and mission
	/// ids 2 and 6, sent through the MH call.
	/// </summary>
	public void RequestAreaResultMH ()
	{
		Debug.Log ("RequestAreaResultMH");
		LorvariaWebManager.RequestAreaDelegate delegateAreaResult = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaResult Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// Assigned whole to result.missionId below.
		long [] missionIds = { 2, 6 };

		LorvariaWebAreaResult result = new LorvariaWebAreaResult ();
		result.userPlayId = mPlayId;
		result.finishType = 1;
		result.playTime = 151836;
		result.silverCan = 101;
		result.goldCan = 0;
		result.rainbowCan = 0;
		result.partsCrashCan = 0;
		result.bossPartsCrashCan = 8;
		result.bossGoldCan = 1;
		result.bossRainbowCan = 3;
		result.rareGoldCan = 0;
		result.rareRainbowCan = 0;
		result.rarePartsCrashCan = 0;
		result.missionId = missionIds;
		result.bossFoundFlag = true;
		mWebManager.RequestAreaResultMH (delegateAreaResult, result);
	}

	/// <summary>
	/// Starts an MG play from mRoomId alone. Area and gate are not sent, unlike the MH start. A
	/// successful response also overwrites mPlayId.
	/// </summary>
	public void RequestAreaStartMG ()
	{
		Debug.Log ("RequestAreaStartMG");
		LorvariaWebManager.RequestAreaDelegate delegateAreaStart = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaStart Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				mPlayId = response.userPlayId;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// The room id is the only argument besides the callback.
		mWebManager.RequestAreaStartMG (delegateAreaStart, mRoomId);
	}

	/// <summary>
	/// Sends a short result for mPlayId through the MG call, with fewer counters than the other two
	/// reports.
	/// </summary>
	public void RequestAreaResultMG ()
	{
		Debug.Log ("RequestAreaResultMG");
		LorvariaWebManager.RequestAreaDelegate delegateAreaResult = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaResult Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// Only some fields are set here. The rest keep the defaults that LorvariaWebAreaResult's
		// constructor leaves.
		LorvariaWebAreaResult result = new LorvariaWebAreaResult ();
		result.userPlayId = mPlayId;
		result.finishType = 1;
		result.playTime = 100;
		result.silverCan = 10;
		result.goldCan = 1;
		result.rainbowCan = 1;
		result.bossPartsCrashCan = 3;
		result.bossGoldCan = 1;
		result.bossRainbowCan = 1;
		result.bossFoundFlag = true;
		
		mWebManager.RequestAreaResultMG (delegateAreaResult, result);
	}
	
	/// <summary>
	/// Continues mPlayId through the M variant, with the same play id the single continue uses.
	/// </summary>
	public void RequestAreaContinueM ()
	{
		Debug.Log ("RequestAreaContinueM");
		LorvariaWebManager.RequestAreaDelegate delegateAreaContinueM = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaContinue Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaContinueM (delegateAreaContinueM, mPlayId);
	}

	/// <summary>
	/// Requests the area top data without arguments.
	/// </summary>
	public void RequestAreaTop ()
	{
		Debug.Log ("RequestAreaTop");
		LorvariaWebManager.RequestAreaDelegate delegateAreaTop = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaTop Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaTop (delegateAreaTop);
	}

	/// <summary>
	/// Asks about a list of stage ids. Here the list has one element.
	/// </summary>
	public void RequestAreaPossible ()
	{
		Debug.Log ("RequestAreaPossible");
		LorvariaWebManager.RequestAreaDelegate delegateAreaPossible = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaPossible Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// One-element array with a single fixed stage id.
		long [] stageIds = new long[] { 10003 };
		mWebManager.RequestAreaPossible (delegateAreaPossible, stageIds);
	}

	/// <summary>
	/// Restarts mPlayId through the S call.
	/// </summary>
	public void RequestAreaRestartS ()
	{
		Debug.Log ("RequestAreaRestartS");
		LorvariaWebManager.RequestAreaDelegate delegateAreaRestartS = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaRestartS Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaRestartS (delegateAreaRestartS, mPlayId);
	}

	/// <summary>
	/// Restarts mPlayId through the M call. Both restarts read the same field, whichever start
	/// produced it.
	/// </summary>
	public void RequestAreaRestartM ()
	{
		Debug.Log ("RequestAreaRestartM");
		LorvariaWebManager.RequestAreaDelegate delegateAreaRestartM = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaRestartM Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaRestartM (delegateAreaRestartM, mPlayId);
	}

	/// <summary>
	/// Requests the area schedule without arguments.
	/// </summary>
	public void RequestAreaSchedule ()
	{
		Debug.Log ("RequestAreaSchedule");
		LorvariaWebManager.RequestAreaDelegate delegateAreaSchedule = (AreaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager AreaSchedule Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestAreaSchedule (delegateAreaSchedule);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 2. Other values do nothing.
	/// </summary>
	public void Item()
	{
		switch(m_Index)
		{
			case 0: RequestItemList();break;
			case 1: RequestUseItem();break;
			case 2: RequestGetItemQuantity();break;
		}
	}

	/// <summary>
	/// Lists items with a single argument of 0.
	/// </summary>
	public void RequestItemList ()
	{
		Debug.Log ("RequestItemList");
		LorvariaWebManager.RequestItemDelegate delegateItemList = (ItemResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ItemList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestItemList (delegateItemList, 0);
	}

	/// <summary>
	/// Uses one fixed item id with a count argument of 1.
	/// </summary>
	public void RequestUseItem ()
	{
		Debug.Log ("RequestUseItem");
		LorvariaWebManager.RequestItemDelegate delegateUseItem = (ItemResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager UseItem Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestUseItem (delegateUseItem, 80001, 1);
	}

	/// <summary>
	/// Asks for the quantity with the fixed number 3.
	/// </summary>
	public void RequestGetItemQuantity ()
	{
		Debug.Log ("RequestGetItemQuantity");
		LorvariaWebManager.RequestItemDelegate delegateGetItemQuantity = (ItemResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GetItemQuantity Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetItemQuantity (delegateGetItemQuantity, 3);
	}
	
	/// <summary>
	/// Only m_Index 0 and 1 match a case.
	/// </summary>
	public void Present()
	{
		switch(m_Index)
		{
			case 0: RequestPresentList();break;
			case 1: RequestPresentReceive();break;
		}
	}

	/// <summary>
	/// Lists presents with 0, 100 and false. The receive request repeats these three values after
	/// its own two leading arguments.
	/// </summary>
	public void RequestPresentList ()
	{
		Debug.Log ("RequestPresentList");
		LorvariaWebManager.RequestPresentDelegate delegatePresentList = (PresentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PresentList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestPresentList (delegatePresentList, 0, 100, false);
	}

	/// <summary>
	/// Receives presents. It passes null and true first, then the same 0, 100 and false as the list
	/// request.
	/// </summary>
	public void RequestPresentReceive ()
	{
		Debug.Log ("RequestPresentReceive");
		LorvariaWebManager.RequestPresentDelegate delegatePresentReceive = (PresentResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PresentReceive Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// The null goes in the first position after the callback.
		mWebManager.RequestPresentReceive (delegatePresentReceive, null, true, 0, 100, false);
	}

	/// <summary>
	/// Only m_Index 0 and 1 match a case.
	/// </summary>
	public void Scenario()
	{
		switch(m_Index)
		{
			case 0: RequestScenarioList();break;
			case 1: RequestScenarioRead();break;
		}
	}
	/// <summary>
	/// Lists scenarios with 1 and 0. On success, it also logs the play-possible flag of the first
	/// detail entry of the first scenario entry.
	/// </summary>
	public void RequestScenarioList ()
	{
		Debug.Log ("RequestScenarioList");
		LorvariaWebManager.RequestScenarioDelegate delegateScenarioList = (ScenarioResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ScenarioList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				// Reads element 0 of both data and detailData directly.
				Debug.Log ("Response Success playable = " + response.data[0].detailData[0].playPossibleFlag);
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestScenarioList (delegateScenarioList, 1, 0);
	}

	/// <summary>
	/// Marks scenarios as read, with two fixed numbers and two arrays of equal length one.
	/// </summary>
	public void RequestScenarioRead ()
	{
		Debug.Log ("RequestScenarioRead");
		LorvariaWebManager.RequestScenarioDelegate delegateScenarioRead = (ScenarioResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ScenarioRead Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// scenarioIds and finishFlags each hold one element, so their lengths match.
		long [] scenarioIds = { 1 };
		int [] finishFlags = { 1 };
		mWebManager.RequestScenarioRead (delegateScenarioRead, 1, 1, scenarioIds, finishFlags);
	}

	/// <summary>
	/// Only m_Index 0 and 1 match a case.
	/// </summary>
	public void Title()
	{
		switch(m_Index)
		{
			case 0: RequestTitleList();break;
			case 1: RequestSetTitle();break;
		}
	}

	/// <summary>
	/// Lists titles without arguments.
	/// </summary>
	public void RequestTitleList ()
	{
		Debug.Log ("RequestTitleList");
		LorvariaWebManager.RequestTitleDelegate delegateTitleList = (TitleResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager TitleList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestTitleList (delegateTitleList);
	}

	/// <summary>
	/// Sets the title to id 1.
	/// </summary>
	public void RequestSetTitle ()
	{
		Debug.Log ("RequestSetTitle");
		LorvariaWebManager.RequestTitleDelegate delegateSetTitle = (TitleResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetTitle Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestSetTitle (delegateSetTitle, 1);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 2.
	/// </summary>
	public void Shop()
	{
		switch(m_Index)
		{
			case 0: RequestShopList();break;
			case 1: RequestShopBuy();break;
			case 2: RequestShopBannerList();break;
		}
	}
	
	/// <summary>
	/// Lists shop entries without arguments.
	/// </summary>
	public void RequestShopList ()
	{
		Debug.Log ("RequestShopList");
		LorvariaWebManager.RequestShopDelegate delegateShopList = (ShopResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ShopList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestShopList (delegateShopList);
	}

	/// <summary>
	/// Buys using two fixed numbers. Its log line labels the code as ShopBuy.
	/// </summary>
	public void RequestShopBuy ()
	{
		Debug.Log ("RequestShopBuy");
		LorvariaWebManager.RequestShopDelegate delegateShopBuy = (ShopResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ShopList Success ShopBuy = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		mWebManager.RequestShopBuy (delegateShopBuy, 20, 1);
	}

	/// <summary>
	/// Lists shop banners through the shop delegate type.
	/// </summary>
	public void RequestShopBannerList ()
	{
		Debug.Log ("RequestShopBannerList");
		LorvariaWebManager.RequestShopDelegate delegateShopBannerList = (ShopResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager ShopList Success ShopBannerList = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		mWebManager.RequestShopBannerList (delegateShopBannerList);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 3. Buy, detail and reset all pass 1 as the first number.
	/// </summary>
	public void Gacha()
	{
		switch(m_Index)
		{
			case 0: RequestGachaList();break;
			case 1: RequestGachaBuy();break;
			case 2: RequestGachaDetail();break;
			case 3: RequestGachaReset();break;
		}
	}

	/// <summary>
	/// Sends the list request with a local false flag. On success, it logs the first gacha's id and
	/// the lengths of its publicity and itemNum arrays.
	/// </summary>
	public void RequestGachaList ()
	{
		Debug.Log ("RequestGachaList");
		// Read only by the request call below, not by the callback.
		bool isDebugGotGacha = false;
		LorvariaWebManager.RequestGachaDelegate delegateGachaList = (GachaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GachaList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				Debug.Log ("Gacha id = " + response.data [0].gachaMasterData.id);
				// A null publicity array is replaced in the response object with an empty one, so
				// the next log prints 0 instead of dereferencing null. itemNum is read without
				// this check.
				if (response.data [0].gachaMasterData.publicity != null) {
					Debug.Log ("publicity length = " + response.data [0].gachaMasterData.publicity.Length);
				} else {
					response.data [0].gachaMasterData.publicity = new int[0];
					Debug.Log ("publicity is null length = " + response.data [0].gachaMasterData.publicity.Length);
				}
				Debug.Log ("itemNum length = " + response.data [0].gachaMasterData.itemNum.Length);
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGachaList (delegateGachaList, isDebugGotGacha);
	}

	/// <summary>
	/// Buys with five fixed arguments, the last of them false.
	/// </summary>
	public void RequestGachaBuy ()
	{
		Debug.Log ("RequestGachaBuy");
		LorvariaWebManager.RequestGachaDelegate delegateGachaBuy = (GachaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GachaBuy Success GachaBuy = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// Positional arguments: 1, 0, 1, 1 and false.
		mWebManager.RequestGachaBuy (delegateGachaBuy, 1, 0, 1, 1, false);
	}

	/// <summary>
	/// Requests details for id 1, the same first number the buy and reset requests use.
	/// </summary>
	public void RequestGachaDetail ()
	{
		Debug.Log ("RequestGachaDetail");
		LorvariaWebManager.RequestGachaDelegate delegateGachaDetail = (GachaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GachaBuy Success GachaDetail = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		mWebManager.RequestGachaDetail (delegateGachaDetail, 1);
	}

	/// <summary>
	/// Resets with id 1.
	/// </summary>
	public void RequestGachaReset ()
	{
		Debug.Log ("RequestGachaReset");
		LorvariaWebManager.RequestGachaDelegate delegateGachaReset = (GachaResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GachaBuy Success GachaReset = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		mWebManager.RequestGachaReset (delegateGachaReset, 1);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 4. Case 0 is the same request that a login with a response body
	/// runs.
	/// </summary>
	public void Home()
	{
		switch(m_Index)
		{
			case 0: RequestHomeInfo();break;
			case 1: RequestHomeBannerList();break;
			case 2: RequestHomeTelopList();break;
			case 3: RequestHomeBgList();break;
			case 4: RequestHomeBgListNoSession();break;
		}
	}
	/// <summary>
	/// Sends the home info request without arguments. Login also calls it from its callback.
	/// </summary>
	public void RequestHomeInfo ()
	{
		Debug.Log ("RequestHomeInfo");
		LorvariaWebManager.RequestHomeDelegate delegateHomeInfo = (HomeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HomeInfo Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestHomeInfo (delegateHomeInfo);
	}

	/// <summary>
	/// Lists home banners without arguments.
	/// </summary>
	public void RequestHomeBannerList ()
	{
		Debug.Log ("RequestHomeBannerList");
		LorvariaWebManager.RequestHomeDelegate delegateHomeBannerList = (HomeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HomeBannerList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestHomeBannerList (delegateHomeBannerList);
	}

	/// <summary>
	/// Requests the telop list with 1 and 0.
	/// </summary>
	public void RequestHomeTelopList ()
	{
		Debug.Log ("RequestHomeTelopList");
		LorvariaWebManager.RequestHomeDelegate delegateHomeTelopList = (HomeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HomeTelopList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestHomeTelopList (delegateHomeTelopList, 1, 0);
	}
	
	/// <summary>
	/// Lists home backgrounds without arguments.
	/// </summary>
	public void RequestHomeBgList ()
	{
		Debug.Log ("RequestHomeBgList");
		LorvariaWebManager.RequestHomeDelegate delegateHomeBgList = (HomeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HomeBgList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestHomeBgList (delegateHomeBgList);
	}
	
	/// <summary>
	/// Sends the no-session variant of the background list. It uses the same home callback type as
	/// the session one.
	/// </summary>
	public void RequestHomeBgListNoSession ()
	{
		Debug.Log ("RequestHomeBgListNoSession");
		LorvariaWebManager.RequestHomeDelegate delegateHomeBgListNoSession = (HomeResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager HomeBgListNoSession Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestHomeBgListNoSession (delegateHomeBgListNoSession);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 4. Case 0 has to succeed first, because every other case sends
	/// mRoomId.
	/// </summary>
	public void Room()
	{
		switch(m_Index)
		{
			case 0: RequestRoomCreate();break;
			case 1: RequestRoomLeave();break;
			case 2: RequestRoomChangeState();break;
			case 3: RequestRoomJoin();break;
			case 4: RequestRoomDeck();break;
		}
	}
	
	/// <summary>
	/// Creates a room for the inspector area and gate. On success, it saves response.roomData.id in
	/// mRoomId.
	/// </summary>
	public void RequestRoomCreate ()
	{
		Debug.Log ("RequestRoomCreate");
		LorvariaWebManager.RequestRoomDelegate delegateRoomCreate = (RoomResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager RoomCreate Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				// Set only on success. A failed create leaves the previous room id, so later room
				// and MH or MG calls target that older room.
				mRoomId = response.roomData.id;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestRoomCreate (delegateRoomCreate, mAreaId, mGateId);
	}

	/// <summary>
	/// Leaves mRoomId with the fixed number 4.
	/// </summary>
	public void RequestRoomLeave ()
	{
		Debug.Log ("RequestRoomLeave");
		LorvariaWebManager.RequestRoomDelegate delegateRoomLeave = (RoomResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager RoomLeave Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestRoomLeave (delegateRoomLeave, mRoomId, 4);
	}

	/// <summary>
	/// Changes the state of mRoomId to 0.
	/// </summary>
	public void RequestRoomChangeState ()
	{
		Debug.Log ("RequestRoomChangeState");
		LorvariaWebManager.RequestRoomDelegate delegateRoomChangeState = (RoomResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager RoomChangeState Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestRoomChangeState (delegateRoomChangeState, mRoomId, 0);
	}

	/// <summary>
	/// Joins mRoomId with two arrays of four elements each, sent side by side.
	/// </summary>
	public void RequestRoomJoin ()
	{
		Debug.Log ("RequestRoomJoin");
		LorvariaWebManager.RequestRoomDelegate delegateRoomJoin = (RoomResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager RoomJoin Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// Deck ids 1, 6, 7 and 8, each paired with a 1 in the array below.
		long[] userDeckIds = { 1, 6, 7, 8 };
		int[] decks = { 1, 1, 1, 1 };
		mWebManager.RequestRoomJoin (delegateRoomJoin, mRoomId, userDeckIds, decks);
	}

	/// <summary>
	/// Requests the deck data for mRoomId.
	/// </summary>
	public void RequestRoomDeck ()
	{
		Debug.Log ("RequestRoomDeck");
		LorvariaWebManager.RequestRoomDelegate delegateRoomDeck = (RoomResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager RoomDeck Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestRoomDeck (delegateRoomDeck, mRoomId);
	}

	/// <summary>
	/// Only m_Index 0 and 1 match a case.
	/// </summary>
	public void Option()
	{
		switch(m_Index)
		{
			case 0: RequestOptionInfo();break;
			case 1: RequestSetOption();break;
		}
	}
	
	/// <summary>
	/// Reads the options without arguments.
	/// </summary>
	public void RequestOptionInfo ()
	{
		Debug.Log ("RequestOptionInfo");
		LorvariaWebManager.RequestOptionDelegate delegateOptionInfo = (OptionResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager OptionInfo Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestOptionInfo (delegateOptionInfo);
	}
	
	/// <summary>
	/// Sends seven true flags followed by two int arrays. Its log label repeats the OptionInfo
	/// name, while the callback's line says SetOption.
	/// </summary>
	public void RequestSetOption ()
	{
		Debug.Log ("RequestOptionInfo");
		LorvariaWebManager.RequestOptionDelegate delegateSetOption = (OptionResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager SetOption Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		// A new int array holds zeros, so both speeds are sent as 0, next to mode ids 10 and 0.
		int[] gameSpeeds = new int[2];
		int[] gameSpeedsModeId = { 10, 0 };
		mWebManager.RequestSetOption (delegateSetOption, 
		                              true, 
		                              true, 
		                              true, 
		                              true, 
		                              true, 
		                              true, 
		                              true,
		                              gameSpeeds,
		                              gameSpeedsModeId);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 2. Start and receive send the same pair, 5 and 2.
	/// </summary>
	public void Work()
	{
		switch(m_Index)
		{
			case 0: RequestWorkList();break;
			case 1: RequestWorkStart();break;
			case 2: RequestWorkReceive();break;
		}
	}
	
	/// <summary>
	/// Lists work with the number 2, the same second value that start and receive send.
	/// </summary>
	public void RequestWorkList ()
	{
		Debug.Log ("RequestWorkList");
		LorvariaWebManager.RequestWorkDelegate delegateWorkList = (WorkResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager WorkList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestWorkList (delegateWorkList, 2);
	}

	/// <summary>
	/// Starts work with 5 and 2.
	/// </summary>
	public void RequestWorkStart ()
	{
		Debug.Log ("RequestWorkStart");
		LorvariaWebManager.RequestWorkDelegate delegateWorkStart = (WorkResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager WorkStart Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestWorkStart (delegateWorkStart, 5, 2);
	}

	/// <summary>
	/// Receives work with the same 5 and 2 as the start, so it acts on what that start began.
	/// </summary>
	public void RequestWorkReceive ()
	{
		Debug.Log ("RequestWorkReceive");
		LorvariaWebManager.RequestWorkDelegate delegateWorkReceive = (WorkResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager WorkReceive Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestWorkReceive (delegateWorkReceive, 5, 2);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 3.
	/// </summary>
	public void Purchase()
	{
		switch(m_Index)
		{
			case 0: RequestPurchaseList();break;
			case 1: RequestPurchaseAndroid();break;
			case 2: RequestPurchaseIOS();break;
			case 3: RequestPurchaseHistoryList();break;
		}
	}

	/// <summary>
	/// Lists purchasable entries without arguments.
	/// </summary>
	public void RequestPurchaseList ()
	{
		Debug.Log ("RequestPurchaseList");
		LorvariaWebManager.RequestPurchaseDelegate delegatePurchaseList = (PurchaseResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PurchaseList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestPurchaseList (delegatePurchaseList);
	}

	/// <summary>
	/// Builds the receipt text from a default LorvariaJsonText and sends it with the fixed string
	/// "test" and the number 1.
	/// </summary>
	public void RequestPurchaseAndroid ()
	{
		Debug.Log ("RequestPurchaseAndroid");
		LorvariaWebManager.RequestPurchaseDelegate delegatePurchaseAndroid = (PurchaseResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PurchaseAndroid Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		LorvariaJsonText jsonText = new LorvariaJsonText ();
		// Serializes a freshly built LorvariaJsonText and sends it as the receipt text.
		string message = JsonUtility.ToJson (jsonText);
		Debug.Log ("JsonText: " + message);

		// The developer payload is only written to the log. It is not part of the purchase
		// request.
		Debug.Log ("Develop: " + LorvariaHttp.GetDeveloperPayload ("userId"));
		mWebManager.RequestPurchaseAndroid (delegatePurchaseAndroid, 
		                                    message,
		                                    "test",
		                                    1);
	}

	/// <summary>
	/// Sends the iOS purchase with two fixed strings and 1. No receipt object is built, unlike the
	/// Android path.
	/// </summary>
	public void RequestPurchaseIOS ()
	{
		Debug.Log ("RequestPurchaseIOS");
		LorvariaWebManager.RequestPurchaseDelegate delegatePurchaseIOS = (PurchaseResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PurchaseIOS Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};

		mWebManager.RequestPurchaseIOS (delegatePurchaseIOS, "test", "test", 1);
	}

	/// <summary>
	/// Lists purchase history without arguments.
	/// </summary>
	public void RequestPurchaseHistoryList ()
	{
		Debug.Log ("RequestPurchaseHistoryList");
		LorvariaWebManager.RequestPurchaseDelegate delegatePurchaseHistoryList = (PurchaseResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager PurchaseHistoryList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestPurchaseHistoryList (delegatePurchaseHistoryList);
	}

	/// <summary>
	/// Dispatches on m_Index 0 to 3.
	/// </summary>
	public void Event()
	{
		switch(m_Index)
		{
			case 0: RequestEventList();break;
			case 1: RequestEventDetail();break;
			case 2: RequestEventRewardList();break;
			// Matches index 3 but runs nothing, the same as an index with no case.
			case 3: break;
		}
	}
	
	/// <summary>
	/// Lists events without arguments.
	/// </summary>
	public void RequestEventList ()
	{
		Debug.Log ("RequestEventList");
		LorvariaWebManager.RequestEventDelegate delegateEvetList = (EventResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager EvetList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestEventList (delegateEvetList);
	}

	/// <summary>
	/// Requests the detail for event id 1.
	/// </summary>
	public void RequestEventDetail ()
	{
		Debug.Log ("RequestEventDetail");
		LorvariaWebManager.RequestEventDelegate delegateEvetDetail = (EventResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager Evet Detail Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestEventDetail (delegateEvetDetail, 1);
	}
	/// <summary>
	/// Requests the reward list with 1, 0 and 0.
	/// </summary>
	public void RequestEventRewardList ()
	{
		Debug.Log ("RequestEventRewardList");
		LorvariaWebManager.RequestEventDelegate delegateEventRewardList = (EventResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager EventRewardList Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestEventRewardList (delegateEventRewardList, 1, 0, 0);
	}

	/// <summary>
	/// m_Index 0 to 2 pick the index, maintenance message and host URL requests. All three use the
	/// master data callback type.
	/// </summary>
	public void MasterIndex()
	{
		switch(m_Index)
		{
			case 0: RequestMasterDataIndex();break;
			case 1: RequestGetMaintenanceMessage();break;
			case 2: RequestGetHostUrl();break;
		}
	}

	/// <summary>
	/// Does not switch. RequestMasterData uses m_Index itself as the position in mMasterIndexList.
	/// </summary>
	public void MasterData()
	{
		RequestMasterData ();
	}

	/// <summary>
	/// Raises m_Index by one, capped at 100, and shows it. At 100, a further call leaves it at 100.
	/// </summary>
	public void AddIndex ()
	{
		m_Index++;
		// The ceiling is checked after the increment, so the value never rests above 100.
		if(m_Index > 100)
		{
			m_Index = 100;
		}
		// Concatenating with string.Empty turns the int into its decimal text, e.g. 7 shows as
		// "7".
		m_ButtonText.text = string.Empty + m_Index;
	}

	/// <summary>
	/// Lowers m_Index by one, with a floor of 0. At 0, a further call leaves it at 0.
	/// </summary>
	public void SubIndex ()
	{
		m_Index--;
		if(m_Index < 0)
		{
			m_Index = 0;
		}
		m_ButtonText.text = string.Empty + m_Index;
	}

	/// <summary>
	/// Runs Download as a coroutine on this component. Unity stops it if the object is destroyed or
	/// its GameObject is deactivated.
	/// </summary>
	public void DownloadBundle ()
	{
		StartCoroutine (Download ());
	}
	/// <summary>
	/// Fetches one fixed JSON file with the WWW class and waits across frames until it is done. It
	/// then logs the body or the error, reads the body as a MasterDataResponse, and logs its first
	/// entry.
	/// </summary>
	IEnumerator Download ()
	{
		string bundle_path = "https://storage.example/master/mst_god_1.json";
		using (WWW www = new WWW (bundle_path))
		{
			// Yields one frame per check until the download reports done.
			while (!www.isDone)
			{
				yield return null;
			}
			
			// Lets one more frame pass after isDone before the result is read.
			yield return null;
			
			// A null or empty error string means the download succeeded.
			if (string.IsNullOrEmpty (www.error))
			{
				Debug.Log ("download complete");
				Debug.Log(www.text);
			}
			else
			{
				Debug.Log("error Download:" + www.error);
			}

			// The JSON parse runs whatever error was logged above; an empty body parses to null and
			// logs nothing.
			MasterDataResponse indexResponse = JsonUtility.FromJson<MasterDataResponse>(www.text);
			if (indexResponse != null)
			{
				Debug.Log("IndexData:" + indexResponse.masterData[0].name);
				Debug.Log("IndexData:" + indexResponse.masterData[0].path);
				Debug.Log("IndexData:" + indexResponse.masterData[0].version);
			}

			
			www.Dispose ();
		}
	}


	/// <summary>
	/// On SUCCESS with at least one entry, stores the whole entry list for RequestMasterData. An
	/// empty list counts as failure and leaves any earlier list in place.
	/// </summary>
	public void RequestMasterDataIndex ()
	{
		Debug.Log ("RequestMasterDataIndex");
		LorvariaWebManager.RequestGetMasterDataDelegate delegateMasterDataIndex= (MasterDataResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager MasterDataIndex Success ResultCode = " + resultCode);
			// Both conditions have to hold. A successful but empty index falls into the fail
			// branch.
			if (resultCode == LorvariaWebResultCodeType.SUCCESS && response.masterData.Count > 0) {
				Debug.Log ("Response Success");
				Debug.Log ("name = " + response.masterData [0].name);
				mMasterIndexList = response.masterData;
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetMasterDataIndex (delegateMasterDataIndex);
	}

	public void RequestMasterData ()
	{
		Debug.Log ("RequestMasterGodData");
		LorvariaWebManager.RequestGetMasterDataDelegate delegateMasterData = (MasterDataResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager MasterDataIndex Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS ) {
				Debug.Log ("Response Success");
			} else {
				Debug.Log ("Response Fail");
			}
		};
		// Needs a successful RequestMasterDataIndex first, and m_Index must be below that list's
		// count; otherwise nothing is sent.
		if (mMasterIndexList == null || m_Index >= mMasterIndexList.Count) {
			Debug.Log ("Response Fail");
			return;
		}
		// For example, with three stored entries, m_Index 2 requests the third entry, while 3 is
		// stopped by the check above.
		mWebManager.RequestGetMasterData (delegateMasterData, mMasterIndexList [m_Index]);
	}

	/// <summary>
	/// On success, logs the response's message field. It uses the master data callback type, like
	/// the index request.
	/// </summary>
	public void RequestGetMaintenanceMessage ()
	{
		Debug.Log ("RequestGetMaintenanceMessage");
		LorvariaWebManager.RequestGetMasterDataDelegate delegateMasterData = (MasterDataResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager MaintenanceMessage Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				Debug.Log ("MaintenanceMessage = " + response.message);
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetMaintenanceMessage (delegateMasterData);
	}

	/// <summary>
	/// On success, logs the response's url field. The callback type is shared with the other master
	/// index requests.
	/// </summary>
	public void RequestGetHostUrl ()
	{
		Debug.Log ("RequestGetHostUrl");
		LorvariaWebManager.RequestGetMasterDataDelegate delegateGetUrl = (MasterDataResponse response, LorvariaWebResultCodeType resultCode) => {
			Debug.Log ("LorvariaWebManager GetUrl Success ResultCode = " + resultCode);
			if (resultCode == LorvariaWebResultCodeType.SUCCESS) {
				Debug.Log ("Response Success");
				Debug.Log ("Url = " + response.url);
			} else {
				Debug.Log ("Response Fail");
			}
		};
		mWebManager.RequestGetHostUrl (delegateGetUrl);
	}
}
