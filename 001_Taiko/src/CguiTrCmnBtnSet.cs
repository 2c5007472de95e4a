/*
 * Shows a count as "num / max" on the counter child of a common button and hides the sell and fix
 * children when the button opens. Begin sets up the three text slots once: num anchored right, a
 * separator from master text 14, and max anchored left, so both numbers meet at the separator.
 * SetBoxNum then fills in the two numbers and shrinks each one separately when it is too long.
 */
using UnityEngine;

public class CguiTrCmnBtnSet : CguiCoMnButton
{
	public void SetBoxNum(int num, int max)
	{
		CguiChangeSprite counter = this._childInfo[(int)eChild.count].gui as CguiChangeSprite;
		CfontObject fontObject;
		string numText = num.ToString();
		fontObject = counter.GetFontObject((int)eFont.num);
		fontObject.SetText(numText);
		// Example: 999 keeps size 20, while 1000 (four characters) drops to 15. A negative value
		// counts its minus sign, so -100 also drops to 15.
		if (numText.Length <= 3)
		{
			fontObject.SetFontSize(20f);
		}
		else
		{
			fontObject.SetFontSize(15f);
		}
		string maxText = max.ToString();
		fontObject = counter.GetFontObject((int)eFont.max);
		fontObject.SetText(max.ToString());
		if (maxText.Length <= 3)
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
		this._childInfo[(int)eChild.sell].gui.Hide(true);
		this._childInfo[(int)eChild.fix].gui.Hide(true);
		// The counter is moved every time the button opens, so any position set before Open is
		// replaced.
		this._childInfo[(int)eChild.count].gui.SetPositionXY(new Vector3(0f, -85f));
	}

	protected override void Begin()
	{
		base.Begin();
		CguiChangeSprite counter = this._childInfo[(int)eChild.count].gui as CguiChangeSprite;
		CfontObject fontObject = counter.GetFontObject((int)eFont.num);
		fontObject.SetAnchor(eFontAnchor.mr);
		fontObject = counter.GetFontObject((int)eFont.slash);
		fontObject.SetFontSize(20f);
		fontObject.SetText(Cserver.GetMasterTextText(14L));
		fontObject = counter.GetFontObject((int)eFont.max);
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
