/*
 * Drives a displayed number that keeps running through every value with a given digit count, e.g.
 * 100 to 999. It restarts at the smallest value each time a pass ends, until CountStop fixes it at
 * a final value.
 */
using UnityEngine;
using Calc = CmtCalculator;

/// <summary>増加補間クラス</summary>
/// <remarks>
/// 表示数字が増加していくパラメータに利用できます。
/// </remarks>
public class CcountUp
{
	Cvalue	_value;

	int		_minValue;
	float	_loopTime;
	bool	_stop;

	/// <summary>コンストラクタ</summary>
	/// <remarks></remarks>
	public CcountUp()
	{
		_value = new Cvalue();
	}

	/// <summary>取得</summary>
	/// <remarks></remarks>
	public int GetNow()
	{
		return _value.GetNow();
	}
	/// <summary>カウント中か</summary>
	/// <remarks></remarks>
	public bool IsCount()
	{
		return _value.IsCount();
	}

	/// <summary>加算スタート</summary>
	/// <remarks></remarks>
	public void CountStart( int digit, float loopTime )
	{
		int		i;

		// digit は 1 以上
		int		minVal = 1;
		// minVal is 10 to the power digit-1, so digit 3 gives 100 and maxVal 999; digit 1 or less
		// gives 1 to 9.
		for( i = 0; i < digit - 1; i++ ){
			minVal *= 10;
		}
		_value.SetNow( minVal );
		int		maxVal = minVal * 10 - 1;
		_value.SetMax( maxVal );

		_value.SetNext( maxVal, loopTime );

		_minValue	= minVal;
		_loopTime	= loopTime;

		_stop		= false;
	}
	/// <summary>加算を停止する</summary>
	/// <remarks></remarks>
	public void CountStop( int value )
	{
		_value.Stop();
		_value.SetNow( value );

		// _stop keeps Calc from restarting the count after the final value is set.
		_stop = true;
	}

	/// <summary>計算</summary>
	/// <remarks></remarks>
	public void Calc( float update )
	{
		_value.Calc( update );

		// When a pass ends and CountStop has not been called, the count starts again from the
		// smallest value with the same loop time.
		if( !_stop && !_value.IsCount() ){
			_value.SetNow( _minValue );
			_value.SetNext( _minValue * 10 - 1, _loopTime );
		}
	}
}
