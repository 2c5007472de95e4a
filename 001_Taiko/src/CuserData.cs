/*
 * Holds one player's account values as a serializable set of fields behind get/set properties. The
 * fields are split into values set locally and values received from the server. Most properties
 * just store and return their field, with three exceptions: allDia sums three currencies,
 * currentAp reports each change to CuserStatus so the time to full AP stays in step, and progress
 * also raises tutorialID. The constructor calls Clear, which resets only the name, currencies,
 * experience, favourite and tutorial ID; every other field starts at its type default.
 */
using System;

[Serializable]
// ユーザーのデータ
public class CuserData
{
	// 初期値
	long					_userID;												// ユーザーID
	string					_name;													// 名前
	int						_payDia;												// 課金石
	int						_freeDia;												// 無償石
	uint					_money;													// お金
	uint					_exp;													// 経験値
	int						_favoriteID;											// お気に入りの仲間ID

	// サーバーのデータ
	int						_rank;													// ランク
	int						_maxAp;													// ap最大値
	/// <summary>
	/// In this class the field is written only through the currentAp setter, so CuserStatus sees
	/// every change made there.
	/// </summary>
	int						_currentAp;												// ap使用量
	long					_titleId;												// 称号ID
	int						_bonusDia;												// ダイヤボーナス

	int						_friendCount;											// 現在の仲間数
	int						_maxFriendCount;										// 最大の仲間数
	int						_receivedFriend;										// 受け取っていない仲間数
	DateTime				_birth;													// 誕生日登録日
	DateTime				_registDatetime;										// 登録日
	DateTime				_lastLoginDatetime;										// 最後に起動した日
	DateTime				_lastConsumeAp;											// 最後にapを消費した日
	string					_inheritCode;											// 引継ぎコード
	string					_inheritPassword;										// 引継ぎパスワード
	string					_friendCode;											// 指定の仲間選択されるコード
	string					_authority;												// 権限
	bool					_pushSend;												// プッシュしたかどうか？
	int						_friendPoint;											// 絆getまであと〇〇匹
	int						_progress;												// 進捗情報
	int						_nextRecoverApSec;										// 次のap回復時間
	int						_allRecoverApSec;										// apが全快になるまでの時間
	long					_tutorialID;											// チュートリアル
	string					_message;												// 一言メッセージ
	int						_tutorialVer;											// チュートリアルver.
	int						_mainDeck;												// メインデッキ
	/// <summary>
	/// Null until assigned, since neither the constructor nor Clear creates the array.
	/// </summary>
	bool[]					_tutorialFinishFlag;									// チュートリアルフラグ
	int						_orbCount;												// オーブの数
	int						_maxOrbCount;											// オーブの最大
	string					_multiMessage;											// マルチ用定型文
	int						_continueGemCount;										// コンティニューにかかる石の個数
	int						_maxIngameCurrency;										// MaxIngameCurrency

	public CuserData()
	{
		Clear();
	}

	public long userID{
		get{ return _userID; }
		set{ _userID = value; }
	}
	public string name{
		get{ return _name; }
		set{ _name = value; }
	}
	public int payDia{
		get{ return _payDia; }
		set{ _payDia = value; }
	}
	public int freeDia{
		get{ return _freeDia; }
		set{ _freeDia = value; }
	}
	public int allDia {
		// Sum of all three stone counts: 10 free, 5 paid and 2 bonus give 17.
		get{ return _freeDia + _payDia + _bonusDia; }
	}

	public uint money{
		get{ return _money; }
		set{ _money = value; }
	}
	public uint exp{
		get{ return _exp; }
		set{ _exp = value; }
	}
	public int favoriteID{
		get{ return _favoriteID; }
		set{ _favoriteID = value; }
	}
	public int rank{
		get{ return _rank; }
		set{ _rank = value; }
	}
	public int maxAp{
		get{ return _maxAp; }
		set{ _maxAp = value; }
	}
	public int currentAp{
		get{ return _currentAp; }
		set{
			// Reports the change before storing it: moving from 10 to 7 passes -3 to
			// CuserStatus.DifferenceAp, which adjusts the time to full recovery.
			CuserStatus.DifferenceAp(value - _currentAp);

			_currentAp = value;
		}
	}
	public long titleId{
		get{ return _titleId; }
		set{ _titleId = value; }
	}
	public int bonusDia{
		get{ return _bonusDia; }
		set{ _bonusDia = value; }
	}
	public int friendCount{
		get{ return _friendCount; }
		set{ _friendCount = value; }
	}
	public int maxFriendCount{
		get{ return _maxFriendCount; }
		set{ _maxFriendCount = value; }
	}
	public int receivedFriend{
		get{ return _receivedFriend; }
		set{ _receivedFriend = value; }
	}
	public DateTime birth{
		get{ return _birth; }
		set{ _birth = value; }
	}
	public DateTime registDatetime{
		get{ return _registDatetime; }
		set{ _registDatetime = value; }
	}
	public DateTime lastLoginDatetime{
		get{ return _lastLoginDatetime; }
		set{ _lastLoginDatetime = value; }
	}
	public DateTime lastConsumeAp{
		get{ return _lastConsumeAp; }
		set{ _lastConsumeAp = value; }
	}
	public string inheritCode{
		get{ return _inheritCode; }
		set{ _inheritCode = value; }
	}
	public string inheritPassword{
		get{ return _inheritPassword; }
		set{ _inheritPassword = value; }
	}
	public string friendCode{
		get{ return _friendCode; }
		set{ _friendCode = value; }
	}
	public string authority{
		get{ return _authority; }
		set{ _authority = value; }
	}
	public bool pushSend{
		get{ return _pushSend; }
		set{ _pushSend = value; }
	}
	public int friendPoint{
		get{ return _friendPoint; }
		set{ _friendPoint = value; }
	}
	public int progress{
		get{ return _progress; }
		set{ 
			_progress = value;
			
			// tutorialID only moves forward: with tutorialID 5, progress 3 leaves it at 5 and
			// progress 8 raises it to 8.
			if (_progress > _tutorialID) {
				_tutorialID = _progress;
			}
		}
	}
	public int nextRecoverApSec{
		get{ return _nextRecoverApSec; }
		set{ _nextRecoverApSec = value; }
	}
	public int allRecoverApSec{
		get{ return _allRecoverApSec; }
		set{ _allRecoverApSec = value; }
	}
	public long tutorialID{
		get{ return _tutorialID; }
		set{ _tutorialID = value; }
	}
	public string message{
		get{ return _message; }
		set{ _message = value; }
	}
	public int tutorialVer{
		get{ return _tutorialVer; }
		set{ _tutorialVer = value; }
	}
	public int mainDeck{
		get{ return _mainDeck; }
		set{ _mainDeck = value; }
	}
	public bool[] tutorialFinishFlag{
		get{ return _tutorialFinishFlag; }
		set{ _tutorialFinishFlag = value; }
	}
	public int orbCount{
		get{ return _orbCount; }
		set{ _orbCount = value; }
	}
	public int maxOrbCount{
		get{ return _maxOrbCount; }
		set{ _maxOrbCount = value; }
	}
	public string multiMessage{
		get{ return _multiMessage; }
		set{ _multiMessage = value; }
	}
	public int continueGemCount{
		get{ return _continueGemCount; }
		set{ _continueGemCount = value; }
	}
	public int maxIngameCurrency{
		get{ return _maxIngameCurrency; }
		set{ _maxIngameCurrency = value; }
	}

	public void AddMoney(uint money)
	{
		// 上限を超えないように
		_money += money;
		
		// Caps the balance at 999999: 999000 plus 5000 gives 999999.
		if (_money >= 999999) {
			_money = 999999;
		}
	}
	/// <summary>
	/// Leaves the server-side fields, the AP values and strings such as the inherit code untouched,
	/// so calling it on an object already in use keeps them.
	/// </summary>
	public void Clear(){
		_name					= string.Empty;										// プレイヤー名の保存
		_payDia					= 0;												// 課金石の個数
		_freeDia				= 0;												// フリー石の個数
		_money					= 0;												// 魂の保存
		_exp					= 0;												// 経験値
		// The favourite ID defaults to 1001. tutorialID starts from
		// CtutorialCtrl.c_startTutorialID rather than 0.
		_favoriteID				= 1001;												// お気に入りのキャラ
		 _tutorialID			= CtutorialCtrl.c_startTutorialID;					// チュートリアルID
	}
}
