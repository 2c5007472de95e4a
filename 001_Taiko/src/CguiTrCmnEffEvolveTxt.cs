/// <summary>
/// The same limit-text effect, set up with the single animation state MIX_text_shinka when an
/// animator is present.
/// </summary>
public class CguiTrCmnEffEvolveTxt : CguiTrCmnEffLimitTxt
{
	protected override void InitSetAnimation()
	{
		if (this._animator != null)
		{
			this._animator.InitAnimation(CguiTrCmnEffEvolveTxt.c_evolveStateStr, null);
		}
	}

	private static string[] c_evolveStateStr = new string[]
	{
		"MIX_text_shinka"
	};
}
