/// <summary>
/// Covers of the training screens, by their index in _coverBase.
/// </summary>
public enum eBase
{
	god,
}
