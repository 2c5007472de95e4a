/// <summary>
/// The cover frame of a screen; its texture names the screen.
/// </summary>
public class CguiCoCont : CguiChangeSprite
{
	/// <summary>
	/// The screens, in the order of the change sprites.
	/// </summary>
	public enum eTexture
	{
		ikesu,
		schedule,
		item_help,
		item_mat,
		item_gift,
		item_orb,
		godMix,
		skill,
		evolve,
		limit,
		offering,
		virtue,
	}

	/// <summary>
	/// Shows the texture's change sprite on layer 0.
	/// </summary>
	public void SetTexture( eTexture texture )
	{
		SetSprite( 0, (int)texture );
	}
}
