/// <summary>
/// A limit-text effect that sets up its animator with a single state, the MIX_text_DAISEIKOU clip,
/// and does nothing when it has no animator.
/// </summary>
public class CguiTrCmnEffDaiseikouTxt : CguiTrCmnEffLimitTxt
{
	protected override void InitSetAnimation()
	{
		if (this._animator != null)
		{
			this._animator.InitAnimation(CguiTrCmnEffDaiseikouTxt.c_daiseikouStateStr, null);
		}
	}

	private static string[] c_daiseikouStateStr = new string[]
	{
		"MIX_text_DAISEIKOU"
	};
}
