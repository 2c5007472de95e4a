/// <summary>
/// The draw animation (flow gacha_anim). That flow is not part of this build; only what the gacha
/// screen hands it is kept here.
/// </summary>
public class CgachaAnim
{
	private static int _animResId;

	/// <summary>
	/// The animation resource of the gacha about to be drawn.
	/// </summary>
	public static void SetAnimResourceId( int animResId )
	{
		_animResId = animResId;
	}
}
