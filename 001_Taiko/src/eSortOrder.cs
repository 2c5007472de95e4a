/// <summary>
/// Direction of CsortBox.Sort.
/// </summary>
public enum eSortOrder
{
	ascending,
	descending,
}
