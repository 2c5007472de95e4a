/// <summary>
/// 補間値: a number that moves to a target over a given time, one Calc at a time, and never goes
/// past its maximum.
/// </summary>
public class Cvalue
{
	int		_now;
	int		_start;
	int		_next;
	int		_max;
	float	_time;
	float	_totalTime;
	bool	_count;

	public Cvalue()
	{
		_max = int.MaxValue;
	}

	/// <summary>現在値</summary>
	public int GetNow()
	{
		return _now;
	}

	/// <summary>Whether it is still moving to its target.</summary>
	public bool IsCount()
	{
		return _count;
	}

	/// <summary>Sets the value at once.</summary>
	public void SetNow(int value)
	{
		_now = value;
	}

	/// <summary>Sets the maximum that a target cannot pass.</summary>
	public void SetMax(int max)
	{
		_max = max;
	}

	/// <summary>Starts moving from the value now to next over time seconds; no time jumps there.</summary>
	public void SetNext(int next, float time)
	{
		if (next > _max) {
			next = _max;
		}
		_start = _now;
		_next = next;
		_time = 0f;
		_totalTime = time;
		if (time <= 0f) {
			_now = _next;
			_count = false;
		} else {
			_count = true;
		}
	}

	/// <summary>Stops where it is.</summary>
	public void Stop()
	{
		_count = false;
	}

	/// <summary>Moves on by update seconds.</summary>
	public void Calc(float update)
	{
		if (!_count) {
			return;
		}
		_time += update;
		if (_time >= _totalTime) {
			_now = _next;
			_count = false;
		} else {
			_now = CmtCalculator.Lerp(_start, _next, _time / _totalTime);
		}
	}
}
