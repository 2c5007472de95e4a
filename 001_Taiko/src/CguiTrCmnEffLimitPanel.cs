/// <summary>
/// A panel that plays its one animation state, MIX_text_panel, on Open. It reports the open as
/// finished only when the base open has ended and that animation has stopped playing.
/// </summary>
public class CguiTrCmnEffLimitPanel : CguiObject
{
	public override void Open(float time = 0f)
	{
		// The requested time is ignored, and the base always opens with 0.
		base.Open(0f);
		if (this._animator != null)
		{
			this._animator.Play((int)eAnimIdx.open);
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
		if (this._animator != null)
		{
			this._animator.InitAnimation(CguiTrCmnEffLimitPanel.c_animStateStr, null);
		}
	}

	private static string[] c_animStateStr = new string[]
	{
		"MIX_text_panel"
	};

	private enum eAnimIdx
	{
		open,
		num
	}
}
