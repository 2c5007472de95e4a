using UnityEngine;

/// <summary>
/// One consumable row with name, explanation and quantity text, an item icon (child 0) and a use
/// button (child 1).
/// </summary>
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

	public void SetName(string name)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(0);
		if (fontObject != null)
		{
			fontObject.SetFontSize(18f);
			fontObject.SetAnchor(eFontAnchor.ml);
			fontObject.SetText(name);
		}
	}

	public void SetExplain(string explain)
	{
		CfontObject fontObject = this._fontCtrl.GetFontObject(1);
		if (fontObject != null)
		{
			fontObject.SetText(explain);
		}
	}

	public void SetSprite(Sprite sp, int itemID)
	{
		CguiCoItemSet cguiCoItemSet = this._childInfo[0].gui as CguiCoItemSet;
		// Row icons are always drawn with the mat category, whatever the item type is.
		cguiCoItemSet.SetItem(sp, itemID, eItemCategory.mat);
	}

	public void SetQuantity(int quantity)
	{
		CguiCoItemSet cguiCoItemSet = this._childInfo[0].gui as CguiCoItemSet;
		cguiCoItemSet.SetValue(quantity);
	}

	public void SetType(int type)
	{
		CguiCoItemSet cguiCoItemSet = this._childInfo[0].gui as CguiCoItemSet;
		cguiCoItemSet.SetType(type);
	}

	public void SetUseBtn(bool use, bool enable)
	{
		this._ae.SetLayerActive(this.ConvLayerIdx(0), use);
		Color masterColor = Color.white;
		// An item that can be used but is currently unavailable shows a greyed button and disables
		// the row's buttons. Otherwise the buttons are enabled even when the use layer is hidden.
		if (use && !enable)
		{
			masterColor = new Color(0.5f, 0.5f, 0.5f);
			this._menuCtrl.SetBtnEnableAll(false);
		}
		else
		{
			this._menuCtrl.SetBtnEnableAll(true);
		}
		this._childInfo[1].gui.SetMasterColor(masterColor);
	}

	protected override void Begin()
	{
		base.Begin();
		CfontObject fontObject = this._fontCtrl.GetFontObject(1);
		fontObject.SetFontSize(14f);
		fontObject.SetAnchor(eFontAnchor.ul);
		fontObject.SetLineSpacing(0.6f);
		Vector3 transPos = fontObject.transform.localPosition;
		// The two explanation lines are shifted in opposite directions, up 13 and down 5, so that
		// they sit apart within the row.
		transPos.y += 13f;
		fontObject.transform.localPosition = transPos;
		fontObject = this._fontCtrl.GetFontObject(2);
		fontObject.SetFontSize(14f);
		fontObject.SetAnchor(eFontAnchor.ml);
		fontObject.SetLineSpacing(0.6f);
		transPos = fontObject.transform.localPosition;
		transPos.y -= 5f;
		fontObject.transform.localPosition = transPos;
	}
}
