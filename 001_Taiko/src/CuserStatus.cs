/*
 * Keeps a live AP estimate between server updates in static fields. Initialize must run first to
 * create the shared CuserData, SetAp stores the server's AP timing and recalculates, and Calc
 * recalculates again from the time elapsed since SetAp.
 */
using UnityEngine;
using System;

// リアルタイムで変動するユーザーステータス
public class CuserStatus
{
	static CuserData _userData;														// ユーザーデータ
	static int 		_apRecMilliSec;													// apの回復時間や
	static int		_apRestServer;													// apの次の回復時間
	
	static int 		_ap;															// 計算後のap
	static int		_apRest;														// 次の回復時間
	
	static int 		_allRecSec;														// 全回復にかかる必要な時間
	static int		_allRecRest;													// 全回復にかかる残りの時間

	static DateTime _reqServerApTime;												// サーバーからAPを受け取った時間
	

	public static int ApRecMilliSec{ get{ return _apRecMilliSec; } }				// apの回復時間や
	public static int ApRestServer{ get{ return _apRestServer; } }					// apの次の回復時間
	public static DateTime ReqServerApTime{ get{ return _reqServerApTime; } }		// サーバーからAPを受け取った時間
	public static int Ap{ get{ return _ap; } }										// 計算後のap
	public static int ApRest{ get{ return _apRest; } }								// 次の回復時間
	public static int AllRecRest{ get{ return _allRecRest; } }						// 全回復にかかる残りの時間
	
	// 初期化処理
	public static void Initialize()
	{
		_userData						= new CuserData();
	}

	// ユーザーデータを取得
	public static CuserData GetUserData()
	{
		return _userData;
	}

	// apの設定
	public static void SetAp(int ap, int nextRecSec, int allRecSec)
	{

		// 最後に通信した時間
		_reqServerApTime = DateTime.Now;
		
		// リアルタイムで変更する間隔の設定
		if (ap < _userData.maxAp) {
			// Sets the interval per AP point in milliseconds: with max 10, ap 7, next 60 s and
			// full 660 s it is (660 - 60) / 2 × 1000 = 300000. One point short of max uses the
			// full time, and at or above max the old interval stays.
			if( _userData.maxAp - ap - 1 == 0 )
			{
				_apRecMilliSec = allRecSec * 1000;
			}
			else
			{
				_apRecMilliSec	= (allRecSec - nextRecSec) / (_userData.maxAp - ap - 1) * 1000;
			}
		}
		
		// サーバーからの時間
		_apRestServer = nextRecSec * 1000;
		
		// 全回復時間
		_allRecSec = allRecSec;
		
		// apの計算
		UpdateAp();
	}
	
	// apの変化差による計算
	public static void DifferenceAp( int diff )
	{
		if( diff != 0)
		{
			// The recovery keeps its pace; only the time to full changes with the AP.
			if( diff > 0)
			{
				// 加算
				_allRecSec -= diff * _apRecMilliSec / 1000;
			}
			else
			{	
				// diff +2 with a 300000 ms interval takes 600 s off the time to full, while diff
				// -3 adds 900 s.
				_allRecSec -= diff * _apRecMilliSec / 1000;
			}
		}
	}
	
	// 計算実行
	public static void Calc()
	{
		// 静的なので精度が落ちる。随時計算してAPを回復させる
		UpdateAp();	
	}
	
	private static void UpdateAp()
	{
		int timespanMs		= 0;
		int recoverVal		= 0;
		
		// MAXを越えないように
		if( _userData.currentAp >= _userData.maxAp)
		{
			_ap				= _userData.currentAp;
			_apRest			= 0;
			_allRecRest		= 0;
		}
		else if( _apRecMilliSec != 0)
		{
			// 現在の時間
			TimeSpan elapsed = DateTime.Now - _reqServerApTime;
			
			_allRecRest		= _allRecSec - (int)elapsed.TotalSeconds;
			
			// Takes the part of the current interval that already passed on the server: 300000 -
			// 60000 gives 240000. After 70 s, recoverVal is then 310000 / 300000 = 1 and _apRest
			// is 300000 - 10000 + 1000 = 291000.
			int backupAPTimeSpan = _apRecMilliSec - _apRestServer;
			if( backupAPTimeSpan < 0)
			{
				backupAPTimeSpan = 0;
			}
			
			timespanMs		= (int)(elapsed.TotalSeconds * 1000) + backupAPTimeSpan;			// ミリ秒にして取得
			recoverVal		= timespanMs / _apRecMilliSec;								// 回復時間で何回回復しているか
			
			_apRest			= _apRecMilliSec - (timespanMs % _apRecMilliSec) + 1000;	// 次の回復時間
			
			_ap				= _userData.currentAp + recoverVal;
			
			// MAXを超えた場合
			if( _ap >= _userData.maxAp )
			{
				_ap = _userData.maxAp;
				_apRest = 0;
				_allRecRest = 0;
			}
		}
	}
}
