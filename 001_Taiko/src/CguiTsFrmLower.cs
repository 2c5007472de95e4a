/*
 * The lower frame of the list, showing a "now / max" page label, left and right arrow buttons, a
 * bulk button and an end button. SetPageIdx stores the page pair and calls UpdateArrow, which
 * enables each arrow only when a move in that direction is possible and hides both when there is a
 * single page. Open reapplies the arrows and also hides and disables the bulk button every time.
 */
using UnityEngine;

public class CguiTsFrmLower : CguiMenuBase
{
	public void SetPageIdx(int now, int max)
	{
		// The separator is master text 14, so pages 2 of 5 read as 2, the separator, then 5.
		string str = now.ToString() + Cserver.GetMasterTextText(14L) + max.ToString();
		this.SetFontText((int)eFont.page, str);
		this._now = now;
		this._max = max;
		this.UpdateArrow();
	}

	private void UpdateArrow()
	{
		bool left = true;
		bool right = true;
		bool hide = false;
		// Example: now 1 and max 1 hides and disables both arrows. Now 1 and max 3 enables only
		// right. Now 3 and max 3 enables only left.
		if (this._now == 1 && this._max == 1)
		{
			hide = true;
			left = false;
			right = false;
		}
		if (this._now == 1)
		{
			left = false;
		}
		if (this._now == this._max)
		{
			right = false;
		}
		CbuttonCtrl buttonCtrl = this._childInfo[(int)eChild.arrow_l].gui.GetButtonCtrl();
		// Either arrow child may lack a button control, so each one is checked before it is
		// enabled.
		if (buttonCtrl != null)
		{
			buttonCtrl.SetBtnEnable(left);
		}
		buttonCtrl = this._childInfo[(int)eChild.arrow_r].gui.GetButtonCtrl();
		if (buttonCtrl != null)
		{
			buttonCtrl.SetBtnEnable(right);
		}
		this._childInfo[(int)eChild.arrow_l].gui.Hide(hide);
		this._childInfo[(int)eChild.arrow_r].gui.Hide(hide);
	}

	private void SetFontText(int idx, string str)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(idx);
		fontObject.SetText(str);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		this.UpdateArrow();
		this._childInfo[(int)eChild.bulk].gui.Hide(true);
		this._childInfo[(int)eChild.bulk].gui.GetButtonCtrl().SetBtnEnable(false);
	}

	protected override void Begin()
	{
		base.Begin();
		CguiChangeSprite btnSprite = this._childInfo[(int)eChild.bulk].gui as CguiChangeSprite;
		// Both buttons share one layer layout and differ only in the sprite pattern chosen.
		btnSprite.SetSprite((int)eEndBtnLayer.btn, (int)eEndBtnSprite.bulk);
		btnSprite = (this._childInfo[(int)eChild.end].gui as CguiChangeSprite);
		btnSprite.SetSprite((int)eEndBtnLayer.btn, (int)eEndBtnSprite.end);
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.page);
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
