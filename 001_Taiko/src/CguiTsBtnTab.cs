using UnityEngine;

/// <summary>
/// Tab button whose child 1 is a sprite changer with layers btn01, btn02 and txt; child 0 is the
/// update marker.
/// </summary>
public class CguiTsBtnTab : CguiAe
{
	public void SetTabType(CguiTsBtnTab.eTabType type)
	{
		CguiChangeSprite cguiChangeSprite = this._childInfo[1].gui as CguiChangeSprite;
		int num = 0;
		switch (type)
		{
		case CguiTsBtnTab.eTabType.money:
			num = 2;
			break;
		case CguiTsBtnTab.eTabType.item:
			num = 3;
			break;
		case CguiTsBtnTab.eTabType.other:
			num = 4;
			break;
		}
		// Layer 2 is the text layer; sprite patterns 2 to 4 follow eTabSprite, so money shows
		// txt_money. An unlisted type leaves pattern 0.
		cguiChangeSprite.SetSprite(2, num);
	}

	public void SetSelect(bool select)
	{
		this._select = select;
		CguiChangeSprite cguiChangeSprite = this._childInfo[1].gui as CguiChangeSprite;
		int pat = 0;
		// Pattern 0 is btn_select and 1 is btn_idle; both button layers get the same pattern.
		if (!this._select)
		{
			pat = 1;
		}
		cguiChangeSprite.SetSprite(0, pat);
		cguiChangeSprite.SetSprite(1, pat);
		cguiChangeSprite.SetLayerActive(1, this._select);
	}

	public void SetUpdateIcon(bool enable)
	{
		this._iconEnable = enable;
		this._childInfo[0].gui.Hide(!this._iconEnable);
	}

	public override void Open(float time = 0f)
	{
		// The stored flags are reapplied after the base open, so state set before opening is not
		// lost.
		base.Open(time);
		CguiChangeSprite cguiChangeSprite = this._childInfo[1].gui as CguiChangeSprite;
		cguiChangeSprite.SetLayerActive(1, this._select);
		this._childInfo[0].gui.Hide(!this._iconEnable);
	}

	private bool _select;

	private bool _iconEnable;

	private enum eChild
	{
		updIcn,
		tab,
		num
	}

	private enum eTabLayer
	{
		btn01,
		btn02,
		txt,
		num
	}

	private enum eTabSprite
	{
		btn_select,
		btn_idle,
		txt_money,
		txt_item,
		txt_other
	}

	public enum eTabType
	{
		money,
		item,
		other,
		num
	}
}
