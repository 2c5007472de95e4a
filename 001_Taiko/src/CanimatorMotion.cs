/// <summary>
/// The state that a Canimator plays: its number, the seconds it has played and whether it still
/// plays.
/// </summary>
public class CanimatorMotion
{
	public int					state;
	public float				time;
	public bool					playing;
}
