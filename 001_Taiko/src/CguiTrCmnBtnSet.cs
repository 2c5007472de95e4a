using UnityEngine;

/// <summary>
/// Counter showing current and maximum values; the sell and fix buttons are always hidden on open.
/// </summary>
public class CguiTrCmnBtnSet : CguiCoMnButton
{
	public void SetBoxNum(int num, int max)
	{
		CguiChangeSprite cguiChangeSprite = this._childInfo[0].gui as CguiChangeSprite;
		CfontObject fontObject;
		string text = num.ToString();
		fontObject = cguiChangeSprite.GetFontObject(0);
		fontObject.SetText(text);
		// Values up to three digits use size 20; longer ones use 15, so 999 shows at 20 and 1000
		// at 15.
		if (text.Length <= 3)
		{
			fontObject.SetFontSize(20f);
		}
		else
		{
			fontObject.SetFontSize(15f);
		}
		string text2 = max.ToString();
		fontObject = cguiChangeSprite.GetFontObject(2);
		fontObject.SetText(max.ToString());
		// The maximum is sized by its own digit count, independent of the current value.
		if (text2.Length <= 3)
		{
			fontObject.SetFontSize(20f);
		}
		else
		{
			fontObject.SetFontSize(15f);
		}
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		this._childInfo[1].gui.Hide(true);
		this._childInfo[2].gui.Hide(true);
		// The counter is moved to y -85 every time it opens, which overrides any earlier position.
		this._childInfo[0].gui.SetPositionXY(new Vector3(0f, -85f));
	}

	protected override void Begin()
	{
		base.Begin();
		CguiChangeSprite cguiChangeSprite = this._childInfo[0].gui as CguiChangeSprite;
		CfontObject fontObject = cguiChangeSprite.GetFontObject(0);
		// The current value is right aligned and the maximum left aligned, so both sit against the
		// slash between them.
		fontObject.SetAnchor(eFontAnchor.mr);
		fontObject = cguiChangeSprite.GetFontObject(1);
		fontObject.SetFontSize(20f);
		fontObject.SetText(Cserver.GetMasterTextText(14L));
		fontObject = cguiChangeSprite.GetFontObject(2);
		fontObject.SetAnchor(eFontAnchor.ml);
	}

	private enum eChild
	{
		count,
		sell,
		fix
	}

	private enum eFont
	{
		num,
		slash,
		max
	}
}
