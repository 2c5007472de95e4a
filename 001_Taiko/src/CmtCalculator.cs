/// <summary>
/// Small calculations shared by the value helpers.
/// </summary>
public class CmtCalculator
{
	/// <summary>
	/// The value rate (0 to 1) of the way from start to end, e.g. 100 to 200 at 0.25 gives 125.
	/// </summary>
	public static int Lerp(int start, int end, float rate)
	{
		if (rate <= 0f) {
			return start;
		}
		if (rate >= 1f) {
			return end;
		}
		return start + (int)((end - start) * rate);
	}
}
