/// <summary>
/// How far the login has come: the answers of the last login, which the title's connect steps
/// fill again.
/// </summary>
public class CloginState
{
	/// <summary>
	/// Forgets the last login, so that the next connect logs in from the start.
	/// </summary>
	public static void Initialize()
	{
		Cserver.authResponse = null;
		Cserver.playerResponse = null;
	}
}
