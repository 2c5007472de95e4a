/*
 * A tab button whose tab child has three sprite layers: two button layers and a text layer.
 * SetTabType picks the label pattern. SetSelect switches both button layers between the selected
 * and idle patterns and shows the second layer only when selected. SetUpdateIcon shows or hides a
 * badge. The selection and badge state are kept in fields, so Open can reapply them after the base
 * open resets the children.
 */
using UnityEngine;

public class CguiTsBtnTab : CguiAe
{
	public void SetTabType(CguiTsBtnTab.eTabType type)
	{
		CguiChangeSprite tabSprite = this._childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		// A type outside the three cases, such as num, leaves pattern index 0 on the text layer.
		int textSprite = 0;
		switch (type)
		{
		case CguiTsBtnTab.eTabType.money:
			textSprite = (int)eTabSprite.txt_money;
			break;
		case CguiTsBtnTab.eTabType.item:
			textSprite = (int)eTabSprite.txt_item;
			break;
		case CguiTsBtnTab.eTabType.other:
			textSprite = (int)eTabSprite.txt_other;
			break;
		}
		tabSprite.SetSprite((int)eTabLayer.txt, textSprite);
	}

	public void SetSelect(bool select)
	{
		this._select = select;
		CguiChangeSprite tabSprite = this._childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		int pat = (int)eTabSprite.btn_select;
		if (!this._select)
		{
			pat = (int)eTabSprite.btn_idle;
		}
		tabSprite.SetSprite((int)eTabLayer.btn01, pat);
		tabSprite.SetSprite((int)eTabLayer.btn02, pat);
		// The second button layer is active only while selected, so an idle tab draws just the
		// first layer.
		tabSprite.SetLayerActive((int)eTabLayer.btn02, this._select);
	}

	public void SetUpdateIcon(bool enable)
	{
		this._iconEnable = enable;
		this._childInfo[(int)eChild.updIcn].gui.Hide(!this._iconEnable);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		CguiChangeSprite tabSprite = this._childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		tabSprite.SetLayerActive((int)eTabLayer.btn02, this._select);
		this._childInfo[(int)eChild.updIcn].gui.Hide(!this._iconEnable);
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
