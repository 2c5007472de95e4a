/// <summary>
/// Base of the training screens that mix gods and materials (their flows are not part of this
/// build); it names the panels of their GUI parent.
/// </summary>
public class CtrainingMixtureBase : CflowBase
{
	/// <summary>
	/// Children of the training GUI parent.
	/// </summary>
	public enum eStateType
	{
		comp,
	}
}
