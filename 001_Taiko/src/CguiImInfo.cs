/*
 * Fills one row of the item list: the name and description text, an item icon child of type
 * CguiCoItemSet, and a use button. The button is greyed out and disabled when the item is usable
 * but not currently allowed.
 */
using UnityEngine;

public class CguiImInfo : CguiCoMnButton
{
	private enum eFont
	{
		name,
		explain1,
		explain2,
		quantity
	}

	private enum eLayer
	{
		use
	}

	private enum eChild
	{
		icon,
		btn
	}

	/// <summary>
	/// Reapplies the size and the middle-left anchor on every call. The call is skipped if the font
	/// object is missing.
	/// </summary>
	public void SetName(string name)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.name);
		if (fontObject != null)
		{
			fontObject.SetFontSize(18f);
			fontObject.SetAnchor(eFontAnchor.ml);
			fontObject.SetText(name);
		}
	}

	public void SetExplain(string explain)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.explain1);
		if (fontObject != null)
		{
			fontObject.SetText(explain);
		}
	}

	/// <summary>
	/// The icon is always set with the mat category.
	/// </summary>
	public void SetSprite(Sprite sp, int itemID)
	{
		CguiCoItemSet icon = this._childInfo[(int)eChild.icon].gui as CguiCoItemSet;
		icon.SetItem(sp, itemID, eItemCategory.mat);
	}

	public void SetQuantity(int quantity)
	{
		CguiCoItemSet icon = this._childInfo[(int)eChild.icon].gui as CguiCoItemSet;
		icon.SetValue(quantity);
	}

	public void SetType(int type)
	{
		CguiCoItemSet icon = this._childInfo[(int)eChild.icon].gui as CguiCoItemSet;
		icon.SetType(type);
	}

	/// <summary>
	/// The use layer follows use. The buttons are disabled and greyed only when use is true and
	/// enable is false; otherwise they are enabled, including when use is false.
	/// </summary>
	public void SetUseBtn(bool use, bool enable)
	{
		this._ae.SetLayerActive(this.ConvLayerIdx((int)eLayer.use), use);
		Color masterColor = Color.white;
		if (use && !enable)
		{
			masterColor = new Color(0.5f, 0.5f, 0.5f);
			this._menuCtrl.SetBtnEnableAll(false);
		}
		else
		{
			this._menuCtrl.SetBtnEnableAll(true);
		}
		this._childInfo[(int)eChild.btn].gui.SetMasterColor(masterColor);
	}

	/// <summary>
	/// Styles both description fonts, moving explain1 up by 13 and explain2 down by 5 from their
	/// current positions. SetExplain writes only explain1.
	/// </summary>
	protected override void Begin()
	{
		base.Begin();
		CfontObject fontObject = this._fontCtrl.GetFontObject((int)eFont.explain1);
		fontObject.SetFontSize(14f);
		fontObject.SetAnchor(eFontAnchor.ul);
		fontObject.SetLineSpacing(0.6f);
		Vector3 transPos = fontObject.transform.localPosition;
		transPos.y += 13f;
		fontObject.transform.localPosition = transPos;
		fontObject = this._fontCtrl.GetFontObject((int)eFont.explain2);
		fontObject.SetFontSize(14f);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject.SetLineSpacing(0.6f);
		transPos = fontObject.transform.localPosition;
		transPos.y -= 5f;
		fontObject.transform.localPosition = transPos;
	}
}
