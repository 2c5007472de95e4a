/// <summary>
/// A param that wraps one row of the server's data.
/// </summary>
public class CbaseParam<T>
{
	private T _data;

	/// <summary>
	/// The row this param stands for.
	/// </summary>
	public T data
	{
		get { return _data; }
		set { _data = value; }
	}
}
