/// <summary>
/// A stamp that, on Open, jumps its current animation to the last frame, and at Begin puts change
/// sprite 0 on layer 0.
/// </summary>
public class CguiTsStamp : CguiAe
{
	public override void Open(float time = 0f)
	{
		base.Open(time);
		this.Play(this.GetPlayNo(), false, (float)(this._ae.GetAnimFrame(this.GetPlayNo()) - 1), false);
	}

	protected override void Init()
	{
		base.Init();
	}

	protected override void Begin()
	{
		base.Begin();
		this._ae.SetLayerSprite(this.ConvLayerIdx(0), this._changeSprite[0]);
	}
}
