/// <summary>
/// Caption shown over a training effect: it opens by playing its one animation state and is not
/// open until that animation has ended. Subclasses name their own state.
/// </summary>
public class CguiTrCmnEffLimitTxt : CguiObject
{
	public override void Open(float time = 0f)
	{
		// The caption always starts at once and relies on its animation.
		base.Open(0f);
		if (this._animator != null)
		{
			this._animator.Play(0);
		}
	}

	protected override bool IsOpenEnd()
	{
		bool isEnd = base.IsOpenEnd();
		if (isEnd && this._animator != null)
		{
			isEnd = !this._animator.IsPlaying();
		}
		return isEnd;
	}

	protected override void Init()
	{
		base.Init();
		this.InitSetAnimation();
	}

	/// <summary>
	/// Gives the animator the caption's state names.
	/// </summary>
	protected virtual void InitSetAnimation()
	{
		if (this._animator != null)
		{
			this._animator.InitAnimation(CguiTrCmnEffLimitTxt.c_limitStateStr, null);
		}
	}

	private static string[] c_limitStateStr = new string[]
	{
		"MIX_text_limit"
	};
}
