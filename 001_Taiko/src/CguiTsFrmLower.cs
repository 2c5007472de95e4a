using UnityEngine;

public class CguiTsFrmLower : CguiMenuBase
{
	/// <summary>
	/// Pages are counted from 1; for example now 2 and max 5 shows "2", the master text 14
	/// separator, then "5".
	/// </summary>
	public void SetPageIdx(int now, int max)
	{
		string str = now.ToString() + Cserver.GetMasterTextText(14L) + max.ToString();
		this.SetFontText(0, str);
		this._now = now;
		this._max = max;
		this.UpdateArrow();
	}

	private void UpdateArrow()
	{
		bool enable = true;
		bool enable2 = true;
		bool flag = false;
		// With a single page both arrows are disabled and hidden; otherwise they stay visible and
		// only the one at an end is disabled.
		if (this._now == 1 && this._max == 1)
		{
			flag = true;
			enable = false;
			enable2 = false;
		}
		if (this._now == 1)
		{
			enable = false;
		}
		if (this._now == this._max)
		{
			enable2 = false;
		}
		// Child 1 is the left arrow, which goes back, so it is off on page 1; child 0 is the right
		// arrow, off on the last page.
		CbuttonCtrl buttonCtrl = this._childInfo[1].gui.GetButtonCtrl();
		if (buttonCtrl != null)
		{
			buttonCtrl.SetBtnEnable(enable);
		}
		buttonCtrl = this._childInfo[0].gui.GetButtonCtrl();
		if (buttonCtrl != null)
		{
			buttonCtrl.SetBtnEnable(enable2);
		}
		this._childInfo[1].gui.Hide(flag);
		this._childInfo[0].gui.Hide(flag);
	}

	private void SetFontText(int idx, string str)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(idx);
		fontObject.SetText(str);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		// Arrow state is reapplied after the base open so a page set earlier still shows
		// correctly.
		this.UpdateArrow();
		// The bulk button is always hidden and disabled when this frame opens.
		this._childInfo[2].gui.Hide(true);
		this._childInfo[2].gui.GetButtonCtrl().SetBtnEnable(false);
	}

	protected override void Begin()
	{
		base.Begin();
		CguiChangeSprite cguiChangeSprite = this._childInfo[2].gui as CguiChangeSprite;
		cguiChangeSprite.SetSprite(0, 1);
		cguiChangeSprite = (this._childInfo[3].gui as CguiChangeSprite);
		cguiChangeSprite.SetSprite(0, 0);
		CfontObject fontObject = this._fontCtrl.GetFontObject(0);
		fontObject.SetFontSize(16f);
		fontObject.SetColor(Color.white);
		fontObject.SetAnchor(eFontAnchor.mc);
	}

	private int _now;

	private int _max;

	public new enum eBtnIdx
	{
		arrow_r,
		arrow_l,
		bulk,
		end,
		num
	}

	private enum eChild
	{
		arrow_r,
		arrow_l,
		bulk,
		end,
		num
	}

	private enum eEndBtnLayer
	{
		btn,
		num
	}

	private enum eEndBtnSprite
	{
		end,
		bulk,
		num
	}

	private enum eFont
	{
		page,
		num
	}
}
